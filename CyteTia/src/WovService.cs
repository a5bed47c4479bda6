/*
 * Runs the wake-on-voice Windows service. The constructor sets process-wide COM security. OnStart
 * makes sure the event log source exists, then initializes the COM server and the Control object.
 * OnStop shuts down the COM server, the stream reader and Control, in that order. On a user logoff
 * only that session's streams are closed, and a failed start is logged when possible, given a
 * service-specific exit code, stopped and rethrown.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Diagnostics;

namespace CyteTia
{
    public class WovService : ServiceBase
    {
        #region Constants
        public const String ApplicationId = "14A45F54-5C3D-495E-80DD-6D67DFCC1903";

        internal const string TheServiceName = "CyteTia";

        /// <summary>
        /// Win32 error code that tells the service control manager the failure is specific to this
        /// service.
        /// </summary>
        private const int ERROR_SERVICE_SPECIFIC_ERROR = 1066;
        #endregion

        #region Members

        private System.ComponentModel.IContainer components = null;

        private System.Diagnostics.EventLog m_eventLog;

        #endregion

        #region Constructor

        public WovService()
        {
            InitializeComponent();

            //The service wants to handle power change requests
            CanHandlePowerEvent = true;
            CanHandleSessionChangeEvent = true;

            // CoInitializeSecurity can run only once per process and must come before any
            // marshaling, so it runs here, before OnStart starts the COM server. It asks for
            // packet privacy on calls and identify-level impersonation, so servers can identify
            // this process but not impersonate it. It also sets secure references, turns off
            // activate-as-activator and disallows custom marshaling.
            int result = ComNativeMethods.CoInitializeSecurity(IntPtr.Zero, -1, IntPtr.Zero, IntPtr.Zero,
                RPC_C_AUTHN_LEVEL.PKT_PRIVACY, RPC_C_IMP_LEVEL.IDENTIFY, IntPtr.Zero,
                (EOLE_AUTHENTICATION_CAPABILITIES.EOAC_SECURE_REFS | EOLE_AUTHENTICATION_CAPABILITIES.EOAC_DISABLE_AAA | EOLE_AUTHENTICATION_CAPABILITIES.EOAC_NO_CUSTOM_MARSHAL),
                IntPtr.Zero);

            if (result != 0)
            {
                String errMsg = "CoIntializeSecurity failed with error code 0x" + result.ToString("X");

                // At this point the log has no Source assigned; the Source is only set in OnStart,
                // so this write may fail; that failure must not hide the exception below.
                try
                {
                    m_eventLog.WriteEntry(errMsg);
                }
                catch (Exception)
                {
                }

                // Throwing from the constructor means Program never reaches ServiceBase.Run, so
                // the service does not run without this COM security.
                throw new ApplicationException(errMsg);
            }

        }

        #endregion

        #region OnStart

        protected override void OnStart(string[] args)
        {
            // The event source is created only when it doesn't exist yet; later starts reuse it.
            if (!EventLog.SourceExists(TheServiceName))
            {
                System.Diagnostics.EventLog.CreateEventSource(
                    TheServiceName, "CyteTiaLog");
            }
            // InitializeComponent sets ServiceName to TheServiceName, so entries go to the source
            // ensured just above.
            m_eventLog.Source = this.ServiceName;

            try
            {
                // The COM server is initialized before Control, and an exception from either one
                // lands in the catch below.
                ComServer.Instance.Init(m_eventLog);

                //Control manages the sensory communication
                if (Control.Instance.Init(m_eventLog))
                {
                    m_eventLog.WriteEntry("CyteTia has been successfully initialized.", EventLogEntryType.Information);
                }
                else
                {
                    m_eventLog.WriteEntry("CyteTia has been initialized, but the device sensory is not active.", EventLogEntryType.Warning);
                }
            }
            catch (Exception e)
            {
                try
                {
                    m_eventLog.WriteEntry("An error occurred during service start! " + e.Message, EventLogEntryType.Error);
                }
                catch (Exception)
                {

                }

                // Set before Stop, so the service control manager records a failure instead of a
                // clean exit.
                ExitCode = ERROR_SERVICE_SPECIFIC_ERROR;

                this.Stop();

                // Rethrown so that ServiceBase also treats the start as failed.
                throw;
            }
        }
        #endregion

        #region OnStop
        protected override void OnStop()
        {
            // Shutdown the COM server.
            if (ComServer.Instance.IsStarted)
            {
                ComServer.Instance.Close();
            }

            // Each part is shut down only if its created flag is set, and the reader's file
            // handles are closed before it is disposed.
            if (StreamAndNotificationReader.IsCreated)
            {
                StreamAndNotificationReader.Instance.CloseFileHandles();
                StreamAndNotificationReader.Instance.Dispose();
            }

            // Shutdown the control object.
            if (Control.IsCreated)
            {
                Control.Instance.Dispose();
            }

            m_eventLog.WriteEntry("CyteTia will now be stopped.", EventLogEntryType.SuccessAudit);
        }
        #endregion

        #region OnPowerEvent
        protected override bool OnPowerEvent(PowerBroadcastStatus _powerStatus)
        {
            return base.OnPowerEvent(_powerStatus);
        }
        #endregion

        #region OnSessionChange
        protected override void OnSessionChange(SessionChangeDescription _changeDescription)
        {
            //close the wov sessions on logoff
            if (_changeDescription.Reason == SessionChangeReason.SessionLogoff)
            {
                if (StreamAndNotificationReader.IsCreated)
                {
                    // Only the streams of the session being logged off are closed; streams of
                    // other sessions stay open.
                    StreamAndNotificationReader.Instance.CloseFileHandlesByUser(_changeDescription.SessionId);
                    m_eventLog.WriteEntry("Handling user log off. All streams are now closed.", EventLogEntryType.SuccessAudit);
                }
            }

            // The base call runs for every change reason, not only for logoff.
            base.OnSessionChange(_changeDescription);
        }
        #endregion

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            m_eventLog = new EventLog();
            ((System.ComponentModel.ISupportInitialize)(m_eventLog)).BeginInit();

            this.ServiceName = TheServiceName;

            ((System.ComponentModel.ISupportInitialize)(m_eventLog)).EndInit();
        }
        #endregion

    }

    /// <summary>
    /// The service's installer, run by InstallUtil: registers CyteTia with the service control
    /// manager as a LocalSystem service (Mono has no service control manager, so there this
    /// registration does nothing).
    /// </summary>
    [RunInstaller(true)]
    public class WovServiceInstaller : Installer
    {
        public WovServiceInstaller()
        {
            Installers.Add(new ServiceProcessInstaller { Account = ServiceAccount.LocalSystem });
            Installers.Add(new ServiceInstaller { ServiceName = WovService.TheServiceName });
        }
    }
}
