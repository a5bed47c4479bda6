/*
 * Runs the out-of-process COM server for three proxy classes. Init, given a named event log,
 * registers a class factory for each class in suspended state and then resumes them together, so
 * activation only starts once all three are registered. Any failure during Init revokes the
 * earlier registrations and throws. The proxies call the counter methods from their constructors
 * and finalizers, and those methods need the event log Init stores. Close revokes each
 * registration that has a cookie.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace CyteTia
{
    public class ComServer
    {
        // Have to keep a reference of COM objects that are registered as COM server.
        private uint m_registeredClientProxyComObject = 0;
        /// <summary>
        /// Cookies from CoRegisterClassObject; zero means not registered, which is how the cleanup
        /// paths decide what to revoke.
        /// </summary>
        private uint m_registeredWovSetupProxyComObject = 0;
        private uint m_registeredPpConfigProxyComObject = 0;

        /// <summary>
        /// volatile makes the unlocked null test in Instance see a fully published object.
        /// </summary>
        private static volatile ComServer m_instance;
        /// <summary>
        /// Static and null until Init sets it; every counter method writes to it.
        /// </summary>
        private static EventLog m_eventLog = null;
        private static object m_syncObj = new object();

        /// <summary>
        /// Double-checked locking: the lock is taken only while no instance exists, and the second
        /// test stops two racing threads from each creating one.
        /// </summary>
        public static ComServer Instance
        {
            get
            {
                if (m_instance == null)
                    lock (m_syncObj)
                    {
                        if (m_instance == null)
                            m_instance = new ComServer();
                    }
                return m_instance;
            }
        }

        /// <summary>
        /// Live object counts per proxy type, changed through Interlocked so concurrent
        /// constructors and finalizers don't lose updates; Init resets them to zero.
        /// </summary>
        private int m_clientProxyCounter;
        private int m_wovSetupProxyCounter;
        private int m_ppConfigProxyCounter;
        private bool m_isStarted;

        /// <summary>
        /// Returns the count after the change; each counter call also writes an event log entry.
        /// </summary>
        public int IncrementClientProxyCount()
        {
            m_eventLog.WriteEntry("Incrementing COM client proxy objects count.");
            return System.Threading.Interlocked.Increment(ref m_clientProxyCounter);
        }

        public int DecrementClientProxyCount()
        {
            m_eventLog.WriteEntry("Decrementing COM client proxy objects count.");
            return System.Threading.Interlocked.Decrement(ref m_clientProxyCounter);
        }

        public int IncrementWovSetupProxyCount()
        {
            m_eventLog.WriteEntry("Incrementing COM WOV Setup proxy objects count.");
            return System.Threading.Interlocked.Increment(ref m_wovSetupProxyCounter);
        }

        public int DecrementWovSetupProxyCount()
        {
            m_eventLog.WriteEntry("Decrementing COM WOV Setup proxy objects count.");
            return System.Threading.Interlocked.Decrement(ref m_wovSetupProxyCounter);
        }

        public int IncrementPpConfigProxyCount()
        {
            m_eventLog.WriteEntry("Incrementing COM PP Config proxy objects count.");
            return System.Threading.Interlocked.Increment(ref m_ppConfigProxyCounter);
        }

        public int DecrementPpConfigProxyCount()
        {
            m_eventLog.WriteEntry("Decrementing COM PP Config proxy objects count.");
            return System.Threading.Interlocked.Decrement(ref m_ppConfigProxyCounter);
        }

        /// <summary>
        /// True once Init has completed and false again after Close.
        /// </summary>
        public bool IsStarted
        {
            get { return m_isStarted; }
            protected set { }
        }

        public ComServer()
        {
        }

        /// <summary>
        /// A log without a Source is rejected because EventLog.WriteEntry needs a source to write
        /// under.
        /// </summary>
        public void Init(EventLog _log)
        {
            if (_log == null || _log.Source == null || _log.Source == "")
            {
                throw new ArgumentException("No access to event log or the source hasn't been specified.");
            }
            m_eventLog = _log;

            Guid gClientProxyCLSID = new Guid(CalrinoClientProxy.ClassId);
            Guid gWovSetupProxyCLSID = new Guid(CalrinoWovSetupProxy.ClassId);
            Guid gPpConfigProxyCLSID = new Guid(CalrinoPpConfigProxy.ClassId);

            var factory = new CalrinoClientProxyFactory();
            var wovSetupFactory = new CalrinoWovSetupProxyFactory();
            var ppConfigFactory = new CalrinoPpConfigProxyFactory();

            // Register the class object
            // http://msdn.microsoft.com/en-in/library/windows/desktop/ms678899(v=vs.85).aspx
            // CLSCTX.LOCAL_SERVER: Specifies that code that creates and manages objects of this class is a separate executable file. When this context is defined, the interface identifier (IID) requested by the client of IClassFactory::CreateInstance may be for an interface supported by an in-process handler, not for an interface supported by the class itself.
            // REGCLS.SUSPENDED:Registers the class object as being temporarily unavailable.
            int hResult = ComNativeMethods.CoRegisterClassObject(
                ref gClientProxyCLSID,
                factory,
                CLSCTX.LOCAL_SERVER,
                REGCLS.MULTIPLEUSE | REGCLS.SUSPENDED,
                out m_registeredClientProxyComObject);

            // Each registration is checked at once, and on failure the ones before it are revoked,
            // so a failed Init leaves none of these class objects registered.
            if (hResult != 0)
            {
                var errorMsg = "CoRegisterClassObject for client proxy failed with error code 0x" + hResult.ToString("X");
                m_eventLog.WriteEntry(errorMsg);
                throw new ApplicationException(errorMsg);
            }

            hResult = ComNativeMethods.CoRegisterClassObject(
                ref gWovSetupProxyCLSID,
                wovSetupFactory,
                CLSCTX.LOCAL_SERVER,
                REGCLS.MULTIPLEUSE | REGCLS.SUSPENDED,
                out m_registeredWovSetupProxyComObject);

            if (hResult != 0)
            {
                ComNativeMethods.CoRevokeClassObject(m_registeredClientProxyComObject);
                var errorMsg = "CoRegisterClassObject for WOV Setup proxy failed with error code 0x" + hResult.ToString("X");
                m_eventLog.WriteEntry(errorMsg);
                throw new ApplicationException(errorMsg);
            }

            hResult = ComNativeMethods.CoRegisterClassObject(
                ref gPpConfigProxyCLSID,
                ppConfigFactory,
                CLSCTX.LOCAL_SERVER,
                REGCLS.MULTIPLEUSE | REGCLS.SUSPENDED,
                out m_registeredPpConfigProxyComObject);

            if (hResult != 0)
            {
                ComNativeMethods.CoRevokeClassObject(m_registeredClientProxyComObject);
                ComNativeMethods.CoRevokeClassObject(m_registeredWovSetupProxyComObject);
                var errorMsg = "CoRegisterClassObject for PP Config proxy failed with error code 0x" + hResult.ToString("X");
                m_eventLog.WriteEntry(errorMsg);
                throw new ApplicationException(errorMsg);
            }

            // http://msdn.microsoft.com/en-in/library/windows/desktop/ms686324(v=vs.85).aspx
            hResult = ComNativeMethods.CoResumeClassObjects();
            // CoResumeClassObjects lifts the SUSPENDED flag for all registrations together; if it
            // fails, every non-zero cookie is revoked before throwing.
            if (hResult != 0)
            {
                if (m_registeredClientProxyComObject != 0)
                    ComNativeMethods.CoRevokeClassObject(m_registeredClientProxyComObject);

                if (m_registeredWovSetupProxyComObject != 0)
                    ComNativeMethods.CoRevokeClassObject(m_registeredWovSetupProxyComObject);

                if (m_registeredPpConfigProxyComObject != 0)
                    ComNativeMethods.CoRevokeClassObject(m_registeredPpConfigProxyComObject);

                var errorMsg = "CoResumeClassObjects failed with error code 0x" + hResult.ToString("X");
                m_eventLog.WriteEntry(errorMsg);
                throw new ApplicationException(errorMsg);
            }

            m_eventLog.WriteEntry("COM server initialization successful.");
            m_clientProxyCounter = 0;
            m_wovSetupProxyCounter = 0;
            m_ppConfigProxyCounter = 0;
            // IsStarted turns true only here, after every step above succeeded.
            m_isStarted = true;
        }

        /// <summary>
        /// Revokes each registration that has a cookie so COM stops handing out new objects; the
        /// final log entry needs the event log from Init.
        /// </summary>
        public void Close()
        {
            if (m_registeredClientProxyComObject != 0)
                ComNativeMethods.CoRevokeClassObject(m_registeredClientProxyComObject);

            if (m_registeredWovSetupProxyComObject != 0)
                ComNativeMethods.CoRevokeClassObject(m_registeredWovSetupProxyComObject);

            if (m_registeredPpConfigProxyComObject != 0)
                ComNativeMethods.CoRevokeClassObject(m_registeredPpConfigProxyComObject);

            m_eventLog.WriteEntry("COM server is now closing.");
            m_isStarted = false;
        }
    }

}
