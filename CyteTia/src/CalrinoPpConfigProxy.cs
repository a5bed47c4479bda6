/*
 * COM object that lets a client point the service at a registry path holding PP DLL configuration.
 * It is registered for activation through the CyteTia service in the same way as the client proxy,
 * and ComServer counts each live instance. Its single method forwards the path to
 * WOVRegistryControler and reports success as a bool.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using System.Runtime.InteropServices;
using System.Reflection;
using Microsoft.Win32;

namespace CyteTia
{
    /// <summary>
    /// ClassInterfaceType.None means clients reach this object only through ICalrinoPpConfigProxy;
    /// ClassId is matched by CalrinoPpConfigProxyFactory and registered by ComServer.Init.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [ComVisible(true), Guid(ClassId)]
    public class CalrinoPpConfigProxy : ICalrinoPpConfigProxy
    {
        // -------------------- Implementation

        internal const string ClassId = "A68F8E1F-D0A0-40BE-992F-AB82814DDD25";
        internal const string InterfaceId = "5859A905-D9D3-414E-807B-AEAEE8E2864F";

        #region ComRegFuncs

        [ComRegisterFunction]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Register(Type _type)
        {
            try
            {
                var guid = new Guid(WovService.ApplicationId).ToString("B");
                // The CLSID key must already exist; OpenSubKey returns null otherwise, and the
                // failure ends in the catch.
                using (var classesRoot = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + _type.GUID.ToString("B"), true))
                {
                    using (var serverPathRoot = classesRoot.CreateSubKey("LocalServer32"))
                    {
                        serverPathRoot.SetValue("", Assembly.GetExecutingAssembly().Location, RegistryValueKind.String);
                    }
                    classesRoot.SetValue("AppID", guid, RegistryValueKind.String);
                    // Leaves LocalServer32 as the only activation path; this overload throws if
                    // InprocServer32 is absent.
                    classesRoot.DeleteSubKeyTree("InprocServer32");
                }
                using (var appIdRoot = Registry.ClassesRoot.CreateSubKey(@"AppID\" + guid))
                {
                    appIdRoot.SetValue("LocalService", "CyteTia", RegistryValueKind.String);
                    appIdRoot.SetValue("", "CyteTia", RegistryValueKind.String);
                }
            }
            catch (Exception)
            {
                Control.Instance.LogMessage("Registration of the Intel PP config proxy module has failed!", EventLogEntryType.Error);
                throw new ApplicationException("Registration of the Intel PP config proxy module has failed!");
            }
        }

        [ComUnregisterFunction]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Unregister(Type _type)
        {
            try
            {
                // The AppID is shared with the client proxy, so a missing key is tolerated here as
                // well.
                Registry.ClassesRoot.DeleteSubKeyTree(@"AppID\" + (new Guid(WovService.ApplicationId).ToString("B")), false);
                Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\" + _type.GUID.ToString("B"));
                Registry.ClassesRoot.DeleteSubKeyTree(@"Interface\" + (new Guid(InterfaceId).ToString("B")));
            }
            catch (Exception)
            {
                Control.Instance.LogMessage("Deregistration of the Intel PP config proxy module has failed!", EventLogEntryType.Error);
                throw new ApplicationException("Deregistration of the Intel PP config proxy module has failed!");
            }
        }

        #endregion ComRegFuncs

        /// <summary>
        /// Requires ComServer.Init to have stored the event log, since the counter methods write to
        /// it; the finalizer undoes the increment.
        /// </summary>
        public CalrinoPpConfigProxy()
        {
            ComServer.Instance.IncrementPpConfigProxyCount();
        }

        ~CalrinoPpConfigProxy()
        {
            ComServer.Instance.DecrementPpConfigProxyCount();
        }

        /// <summary>
        /// Any exception from storing the path is logged by its message and reported as false
        /// instead of propagating to the COM caller.
        /// </summary>
        public bool PPSetConfigRegPath(string _ppConfigRegPath)
        {
            var result = true;
            try
            {
                WOVRegistryControler.SetPpDllConfigNodePath(_ppConfigRegPath);
            }
            catch (Exception eCatch)
            {
                Control.Instance.LogMessage(eCatch.Message, EventLogEntryType.Error);
                result = false;
            }

            return result;
        }
    }
}
