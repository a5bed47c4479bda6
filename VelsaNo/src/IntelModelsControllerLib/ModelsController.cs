/*
 * The setup tool's management of the wake-on-voice model files, per microphone.
 * Language packages are installed as <ProgramData>\models\<language>\lpe_package... (with a
 * .threshold file); the first language folder holding a package is used. Each microphone that gets
 * a profile has a folder in the save folder <ProgramData>\save\<microphone>\ with its own copy of the
 * language package, and one folder per registered key phrase (user) holding the user's models
 * recog.raw and search.raw. <ProgramData> is CommonApplicationData\Intel\Intel(R) Wake on Voice Setup.
 */
using System;
using System.IO;
using System.Linq;

namespace IntelModelsControllerLib
{
    public class ModelsController
    {
        public const int MaxKeyPhrases = 5;
        private const string LpePackagePrefix = "lpe_package";
        private const string RecogFileName = "recog.raw";
        private const string SearchFileName = "search.raw";

        private readonly string m_modelsDir;
        private readonly string m_saveDir;
        private string m_microphone;

        public ModelsController()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "Intel", "Intel(R) Wake on Voice Setup"))
        {
        }

        public ModelsController(string programDataDir)
        {
            m_modelsDir = Path.Combine(programDataDir, "models");
            m_saveDir = Path.Combine(programDataDir, "save");
        }

        /// <summary>True when the microphone's folder holds its copy of a language package.</summary>
        public bool LpePackageExists(string microphone)
        {
            if (String.IsNullOrEmpty(microphone))
                return false;
            string dir = Path.Combine(m_saveDir, microphone);
            return Directory.Exists(dir) && Directory.GetFiles(dir, LpePackagePrefix + "*").Length > 0;
        }

        /// <summary>The microphones that have a profile folder, in name order.</summary>
        public string[] GetMicsList()
        {
            if (!Directory.Exists(m_saveDir))
                return new string[0];
            return Directory.GetDirectories(m_saveDir).Select(Path.GetFileName)
                .OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        /// <summary>Makes the microphone the one the other calls work on; a microphone without a
        /// language package gets a copy of the installed one.</summary>
        public void SelectMicrophone(string microphone)
        {
            if (!LpePackageExists(microphone))
            {
                string[] package = InstalledLanguagePackage();
                string dir = Path.Combine(m_saveDir, microphone);
                Directory.CreateDirectory(dir);
                foreach (string file in package)
                    File.Copy(file, Path.Combine(dir, Path.GetFileName(file)), true);
            }
            m_microphone = microphone;
        }

        // The package and threshold files of the first language folder under models that holds a package.
        private string[] InstalledLanguagePackage()
        {
            if (Directory.Exists(m_modelsDir))
            {
                foreach (string language in Directory.GetDirectories(m_modelsDir).OrderBy(n => n, StringComparer.Ordinal))
                {
                    string[] files = Directory.GetFiles(language);
                    if (files.Any(f => Path.GetFileName(f).StartsWith(LpePackagePrefix, StringComparison.OrdinalIgnoreCase)))
                        return files.Where(f => Path.GetFileName(f).StartsWith(LpePackagePrefix, StringComparison.OrdinalIgnoreCase)
                            || Path.GetExtension(f) == ".threshold").ToArray();
                }
            }
            throw new FileNotFoundException("No language package (" + LpePackagePrefix + "...) is installed under " + m_modelsDir);
        }

        private string MicrophoneDir()
        {
            if (String.IsNullOrEmpty(m_microphone))
                throw new InvalidOperationException("No microphone is selected.");
            return Path.Combine(m_saveDir, m_microphone);
        }

        /// <summary>The key phrases (users) registered for the selected microphone, in name order.</summary>
        public string[] GetKeyPhrasesList()
        {
            string dir = MicrophoneDir();
            if (!Directory.Exists(dir))
                return new string[0];
            return Directory.GetDirectories(dir).Select(Path.GetFileName)
                .OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        public bool IsKeyPhraseRegistered(string keyPhrase)
        {
            return Directory.Exists(Path.Combine(MicrophoneDir(), keyPhrase));
        }

        /// <summary>Creates the key phrase's model folder; at most MaxKeyPhrases per microphone.</summary>
        public void RegisterKeyPhrase(string keyPhrase)
        {
            if (String.IsNullOrWhiteSpace(keyPhrase) || keyPhrase.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                throw new ArgumentException("Invalid key phrase name: " + keyPhrase);
            if (IsKeyPhraseRegistered(keyPhrase))
                throw new InvalidOperationException("The key phrase " + keyPhrase + " is already registered.");
            if (GetKeyPhrasesList().Length >= MaxKeyPhrases)
                throw new InvalidOperationException("At most " + MaxKeyPhrases + " key phrases can be registered for a microphone.");
            Directory.CreateDirectory(Path.Combine(MicrophoneDir(), keyPhrase));
        }

        /// <summary>The key phrase's model folder and model files; all empty when it is not registered.</summary>
        public void GetUserModelsPaths(string keyPhrase, ref string modelsDir, ref string recogPath, ref string searchPath)
        {
            if (!IsKeyPhraseRegistered(keyPhrase))
            {
                modelsDir = recogPath = searchPath = "";
                return;
            }
            modelsDir = Path.Combine(MicrophoneDir(), keyPhrase);
            recogPath = Path.Combine(modelsDir, RecogFileName);
            searchPath = Path.Combine(modelsDir, SearchFileName);
        }

        /// <summary>Deletes the key phrase's folder with its models (nothing when it is not there).</summary>
        public void DeleteKeyPhraseModels(string keyPhrase)
        {
            string dir = Path.Combine(MicrophoneDir(), keyPhrase);
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
        }

        /// <summary>The key phrases that have their models, with files[i, 0] the recognition model and
        /// files[i, 1] the search file of keyPhrases[i]; returns their count.</summary>
        public int GetKeyPhrasesFiles(ref string[] keyPhrases, ref string[,] files)
        {
            string[] all = GetKeyPhrasesList();
            keyPhrases = all.Where(k => File.Exists(Path.Combine(MicrophoneDir(), k, RecogFileName))
                && File.Exists(Path.Combine(MicrophoneDir(), k, SearchFileName))).ToArray();
            files = new string[Math.Max(keyPhrases.Length, MaxKeyPhrases), 2];
            for (int i = 0; i < keyPhrases.Length; i++)
            {
                files[i, 0] = Path.Combine(MicrophoneDir(), keyPhrases[i], RecogFileName);
                files[i, 1] = Path.Combine(MicrophoneDir(), keyPhrases[i], SearchFileName);
            }
            return keyPhrases.Length;
        }

        /// <summary>Deletes every profile of the microphone: its language package copy and all its key phrases.</summary>
        public void DeleteModelsForMicrophone(string microphone)
        {
            string dir = Path.Combine(m_saveDir, microphone);
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
        }
    }
}
