// Stand-in for the parameter framework's managed facade (ParameterFrameworkFacade), the outside
// library that loads the framework configuration file and applies criterion values. This one reads
// the configuration file (root element ParameterFrameworkConfiguration; attribute TuningAllowed,
// which needs the tuning plugin remote-processor.dll beside the file), keeps the criteria with
// their values and logs each value it applies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace ParameterFrameworkFacade
{
    /// <summary>
    /// Loads and checks the configuration before any criterion is touched, so a bad file throws
    /// PfwException before anything is registered. Each criterion must bring at least one literal
    /// and a name not already added. Its initial value then passes the same range check that
    /// SetCriterionValue uses: an index from 0 to Count-1, so three literals allow 0 to 2. A null
    /// logger silences all logging. After Dispose, SetCriterionValue throws
    /// ObjectDisposedException.
    /// </summary>
    public interface ILogger
    {
        void Log(bool isWarning, string entry);
    }

    [Serializable]
    public class PfwException : Exception
    {
        public PfwException(string message) : base(message) { }
        public PfwException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// A selection criterion: its name, its value literals (value i is the i-th added) and its
    /// initial value.
    /// </summary>
    public class CriterionDescription
    {
        public CriterionDescription(string name, uint currentValue)
        {
            Name = name;
            CurrentValue = currentValue;
        }

        public void AddValue(string literal)
        {
            Values.Add(literal);
        }

        public string Name { get; }
        public uint CurrentValue { get; }
        public List<string> Values { get; } = new List<string>();
    }

    public class ParameterManager : IDisposable
    {
        const string mTuningPlugin = "remote-processor.dll";

        readonly Dictionary<string, CriterionDescription> mCriteria = new Dictionary<string, CriterionDescription>();
        readonly Dictionary<string, uint> mValues = new Dictionary<string, uint>();
        readonly ILogger mLogger;
        bool mDisposed;

        public ParameterManager(string configFile, List<CriterionDescription> criteria, ILogger logger)
        {
            mLogger = logger;
            loadConfiguration(configFile);
            foreach (var criterion in criteria)
            {
                if (criterion.Values.Count == 0)
                    throw new PfwException("Criterion \"" + criterion.Name + "\" has no value");
                if (mCriteria.ContainsKey(criterion.Name))
                    throw new PfwException("Criterion \"" + criterion.Name + "\" already exists");
                mCriteria.Add(criterion.Name, criterion);
                mValues[criterion.Name] = 0;
                apply(criterion.Name, criterion.CurrentValue);
            }
            log(false, "Parameter manager started with " + mCriteria.Count + " criteria");
        }

        public void SetCriterionValue(string name, uint value)
        {
            if (mDisposed)
                throw new ObjectDisposedException(GetType().Name);
            if (!mCriteria.ContainsKey(name))
                throw new PfwException("Unknown criterion \"" + name + "\"");
            apply(name, value);
        }

        public void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
            log(false, "Parameter manager stopped");
        }

        void apply(string name, uint value)
        {
            var literals = mCriteria[name].Values;
            if (value >= literals.Count)
                throw new PfwException("Value " + value + " of criterion \"" + name + "\" is out of range [0.." + (literals.Count - 1) + "]");
            mValues[name] = value;
            log(false, "Criterion " + name + " = " + literals[(int)value] + "(" + value + ")");
        }

        void loadConfiguration(string configFile)
        {
            XDocument document;
            try
            {
                document = XDocument.Load(configFile);
            }
            catch (Exception e) when (e is IOException || e is XmlException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                throw new PfwException("Cannot load configuration file \"" + configFile + "\": " + e.Message, e);
            }
            if (document.Root.Name.LocalName != "ParameterFrameworkConfiguration")
                throw new PfwException("Configuration file \"" + configFile + "\": root element is not ParameterFrameworkConfiguration");

            bool tuningAllowed = false;
            var tuning = document.Root.Attribute("TuningAllowed");
            if (tuning != null && !bool.TryParse(tuning.Value, out tuningAllowed))
                throw new PfwException("Configuration file \"" + configFile + "\": invalid TuningAllowed value '" + tuning.Value + "'");
            if (tuningAllowed)
            {
                var folder = Path.GetDirectoryName(Path.GetFullPath(configFile));
                if (!File.Exists(Path.Combine(folder, mTuningPlugin)))
                    throw new PfwException("Failed to load plugin \"" + mTuningPlugin + "\" from " + folder);
                log(true, "Tuning allowed");
            }
            log(false, "Loaded configuration file " + configFile);
        }

        void log(bool isWarning, string entry)
        {
            if (mLogger != null)
                mLogger.Log(isWarning, entry);
        }
    }
}
