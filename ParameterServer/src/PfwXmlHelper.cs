/*
 * Decides from a registry flag whether to run the parameter framework XML configurator, runs it
 * when needed, and then clears the flag. It reads the value "NeedConfigure" under the given path
 * in HKEY_LOCAL_MACHINE. An empty path, a missing key, a missing value or a value that cannot be
 * converted to a boolean each produce a warning and a return without an exception. Only a true
 * value invokes ConfigurePfwXmls, and the value is then written back as false so that later runs
 * skip the step until it is set again.
 */
using Log;
using Microsoft.Win32;
using System;
using System.Diagnostics.CodeAnalysis;
using PfwXmlWrapper;
using LoggerWrapper = PfwXmlWrapper.PfwXmlWrapper.ILogger;

namespace ParameterServer
{
	class PfwXmlHelper
	{
	    private const string mIsPfwConfiguratorNeededRegistryKeyValueName = "NeedConfigure";
	
		public static void setupConfigurator(string isPfwConfiguratorNeededRegistryKeyPath, Log.ILogger logger)
		{
			if (isPfwConfiguratorNeededRegistryKeyPath == null || isPfwConfiguratorNeededRegistryKeyPath.Length == 0)
			{
				log(logger, Log.Level.WARNING, "No registry key path for PFW Configurator");
				return;
			}
			// The key is opened writable because the flag is reset after the configurator runs;
			// the using block closes the key on every return path.
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(isPfwConfiguratorNeededRegistryKeyPath, true))
			{
				if (key == null)
				{
					log(logger, Log.Level.WARNING, "Registry key '" + isPfwConfiguratorNeededRegistryKeyPath + "' does not exist");
					return;
				}
				object isPfwConfiguratorNeededRegistryKeyValue = key.GetValue(mIsPfwConfiguratorNeededRegistryKeyValueName);
				if (isPfwConfiguratorNeededRegistryKeyValue == null)
				{
					log(logger, Log.Level.WARNING, "Missing value 'NeedConfigure' in registry key '" + isPfwConfiguratorNeededRegistryKeyPath + "'");
					return;
				}
				bool isPfwConfiguratorNeeded;
				try
				{
					// Convert.ToBoolean accepts a numeric value (non-zero means true, so a DWORD
					// of 1 gives true) or the strings "true" and "false" in any case. Other
					// strings, such as "1", throw and end up in the warning branch.
					isPfwConfiguratorNeeded = Convert.ToBoolean(isPfwConfiguratorNeededRegistryKeyValue);
				}
				catch (Exception)
				{
					log(logger, Log.Level.WARNING, "Invalid value for NeedConfigure' in registry key '" + isPfwConfiguratorNeededRegistryKeyPath + "': '" + isPfwConfiguratorNeededRegistryKeyValue + "' instead of 'true' or 'false'");
					return;
				}
				if (isPfwConfiguratorNeeded)
				{
					log(logger, Log.Level.INFO, "PFW Configurator will be invoked according to 'NeedConfigure' value (true)");
					PfwXmlWrapper.PfwXmlWrapper.ConfigurePfwXmls(new PfwXmlWrapperLogger(logger));
					// The flag is reset only after ConfigurePfwXmls returns; if the configurator
					// throws, the value remains true and the exception leaves this method.
					key.SetValue(mIsPfwConfiguratorNeededRegistryKeyValueName, false);
				}
				else
				{
					log(logger, Log.Level.INFO, "PFW Configurator has not been invoked according to 'NeedConfigure' value (false)");
				}
			}
		}

		private static void log(Log.ILogger logger, Log.Level level, string entry)
		{
			if (logger != null)
			{
				logger.Log("PfwXmlHelper", level, entry);
			}
		}

		/// <summary>
		/// Forwards the configurator's log output to the server logger under the "PfwXmlWrapper"
		/// source, using WARNING or INFO level. Output is dropped when no logger was given.
		/// </summary>
		private class PfwXmlWrapperLogger : LoggerWrapper
		{
			Log.ILogger mLogger;

			public PfwXmlWrapperLogger(Log.ILogger logger)
			{
				mLogger = logger;
			}

			public virtual void Log(bool bIsWarning, string strLog)
			{
				if(mLogger!=null)
				{
				    mLogger.Log("PfwXmlWrapper", bIsWarning?global::Log.Level.WARNING : global::Log.Level.INFO, strLog);
				}
			}
		}
	}
}
