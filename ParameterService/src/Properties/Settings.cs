/*
 * Gives strongly typed access to the service's application settings. Each property reads its value
 * by name from ApplicationSettingsBase, which falls back to the declared default when the config
 * file has no entry.
 */
using System.Configuration;

namespace ParameterService.Properties
{
    /// <summary>
    /// The service's application settings, read from the applicationSettings section of
    /// ParameterService.exe.config (App.config).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// One shared instance, wrapped by Synchronized so several threads can read it.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Application-scoped and getter-only, so the value cannot be changed at run time.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("ParameterFrameworkConfiguration.xml")]
        public string PfwConfigurationFile
        {
            get { return (string)this["PfwConfigurationFile"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("SOFTWARE\\ParameterService")]
        public string IsPfwConfiguratorNeededRegistryKeyPath
        {
            get { return (string)this["IsPfwConfiguratorNeededRegistryKeyPath"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("Verbose")]
        public string LogVerbosity
        {
            get { return (string)this["LogVerbosity"]; }
        }
    }
}
