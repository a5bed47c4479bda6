// Stand-in for the parameter framework's XML configurator (PfwXmlWrapper), which sets up the
// framework's XML files once after installation. This one checks that every XML file in the
// current folder (the service's folder) loads, and logs each file it checked.
using System;
using System.IO;
using System.Xml.Linq;

namespace PfwXmlWrapper
{
    public static class PfwXmlWrapper
    {
        public interface ILogger
        {
            void Log(bool isWarning, string entry);
        }

        public static void ConfigurePfwXmls(ILogger logger)
        {
            var folder = Directory.GetCurrentDirectory();
            int count = 0;
            foreach (var file in Directory.GetFiles(folder, "*.xml"))
            {
                try
                {
                    XDocument.Load(file);
                    logger.Log(false, "Checked " + Path.GetFileName(file));
                    count++;
                }
                catch (Exception e)
                {
                    logger.Log(true, "Cannot load " + Path.GetFileName(file) + ": " + e.Message);
                }
            }
            logger.Log(false, "Configured " + count + " XML file(s) in " + folder);
        }
    }
}
