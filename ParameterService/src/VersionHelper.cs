using System.Reflection;
using System.Diagnostics;

namespace ParameterService
{
    /// <summary>
    /// Used to report the running build in the startup log entry.
    /// </summary>
    class VersionHelper
    {
        /// <summary>
        /// Returns the product version string of the executing assembly
        /// </summary>
        public static string GetVersion()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            // Reads the product version from the assembly file on disk.
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(asm.Location);

            return fvi.ProductVersion;
        }
    }
}
