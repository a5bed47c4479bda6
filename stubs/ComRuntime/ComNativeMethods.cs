/*
 * Stand-in for the COM runtime (ole32: CoInitializeSecurity, CoRegisterClassObject,
 * CoRevokeClassObject, CoResumeClassObjects, CoCreateInstance), which Mono lacks. It keeps an
 * in-process class table: a server registers a class factory under a CLSID, and a client of the
 * same process activates an object by CLSID through that factory's IClassFactory::CreateInstance,
 * called through the factory's COM interface pointer as the real runtime does.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CyteTia
{
    public enum RPC_C_AUTHN_LEVEL : uint
    {
        DEFAULT = 0, NONE = 1, CONNECT = 2, CALL = 3, PKT = 4, PKT_INTEGRITY = 5, PKT_PRIVACY = 6
    }

    public enum RPC_C_IMP_LEVEL : uint
    {
        DEFAULT = 0, ANONYMOUS = 1, IDENTIFY = 2, IMPERSONATE = 3, DELEGATE = 4
    }

    [Flags]
    public enum EOLE_AUTHENTICATION_CAPABILITIES : uint
    {
        EOAC_NONE = 0, EOAC_MUTUAL_AUTH = 0x1, EOAC_SECURE_REFS = 0x2, EOAC_ACCESS_CONTROL = 0x4,
        EOAC_APPID = 0x8, EOAC_DYNAMIC = 0x10, EOAC_STATIC_CLOAKING = 0x20, EOAC_DYNAMIC_CLOAKING = 0x40,
        EOAC_ANY_AUTHORITY = 0x80, EOAC_MAKE_FULLSIC = 0x100, EOAC_REQUIRE_FULLSIC = 0x200,
        EOAC_AUTO_IMPERSONATE = 0x400, EOAC_DEFAULT = 0x800, EOAC_DISABLE_AAA = 0x1000, EOAC_NO_CUSTOM_MARSHAL = 0x2000
    }

    [Flags]
    public enum CLSCTX : uint
    {
        INPROC_SERVER = 0x1, INPROC_HANDLER = 0x2, LOCAL_SERVER = 0x4, REMOTE_SERVER = 0x10,
        ALL = INPROC_SERVER | INPROC_HANDLER | LOCAL_SERVER | REMOTE_SERVER
    }

    [Flags]
    public enum REGCLS : uint
    {
        SINGLEUSE = 0, MULTIPLEUSE = 1, MULTI_SEPARATE = 2, SUSPENDED = 4, SURROGATE = 8
    }

    public static class ComNativeMethods
    {
        public const int S_OK = 0;
        public const int E_INVALIDARG = unchecked((int)0x80070057);
        public const int E_NOINTERFACE = unchecked((int)0x80004002);
        public const int CLASS_E_NOAGGREGATION = unchecked((int)0x80040110);
        public const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);
        public const int CO_E_OBJNOTREG = unchecked((int)0x800401FB);
        public const int RPC_E_TOO_LATE = unchecked((int)0x80010119);

        public static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
        public static readonly Guid IID_IClassFactory = new Guid("00000001-0000-0000-C000-000000000046");

        private delegate int CreateInstanceFn(IntPtr _this, IntPtr _pUnkOuter, ref Guid _riid, out IntPtr _ppvObject);

        private class ClassEntry
        {
            public Guid Clsid;
            public IntPtr ClassFactory;   // IClassFactory*, one reference held by the table
            public CLSCTX Context;
            public REGCLS Flags;
            public bool Suspended;
        }

        private static readonly object s_sync = new object();
        private static readonly Dictionary<uint, ClassEntry> s_classTable = new Dictionary<uint, ClassEntry>();
        private static uint s_lastCookie;
        private static bool s_securityInitialized;

        /// <summary>Process-wide security defaults; like the real call it succeeds only once per process.</summary>
        public static RPC_C_AUTHN_LEVEL AuthenticationLevel { get; private set; }
        public static RPC_C_IMP_LEVEL ImpersonationLevel { get; private set; }
        public static EOLE_AUTHENTICATION_CAPABILITIES Capabilities { get; private set; }

        /// <summary>
        /// The security descriptor, the authentication services and the authentication list are
        /// ignored. The stub only records the levels and capabilities, while ole32 applies them to
        /// later calls.
        /// </summary>
        public static int CoInitializeSecurity(IntPtr _pSecDesc, int _cAuthSvc, IntPtr _asAuthSvc, IntPtr _pReserved1,
            RPC_C_AUTHN_LEVEL _dwAuthnLevel, RPC_C_IMP_LEVEL _dwImpLevel, IntPtr _pAuthList,
            EOLE_AUTHENTICATION_CAPABILITIES _dwCapabilities, IntPtr _pReserved3)
        {
            lock (s_sync)
            {
                if (s_securityInitialized)
                    return RPC_E_TOO_LATE;
                if (_cAuthSvc < -1 || _pReserved1 != IntPtr.Zero || _pReserved3 != IntPtr.Zero)
                    return E_INVALIDARG;
                AuthenticationLevel = _dwAuthnLevel;
                ImpersonationLevel = _dwImpLevel;
                Capabilities = _dwCapabilities;
                s_securityInitialized = true;
                return S_OK;
            }
        }

        public static int CoRegisterClassObject(ref Guid _rclsid, [MarshalAs(UnmanagedType.IUnknown)] object _pUnk,
            CLSCTX _dwClsContext, REGCLS _flags, out uint _lpdwRegister)
        {
            _lpdwRegister = 0;
            if (_pUnk == null)
                return E_INVALIDARG;

            IntPtr unknown = Marshal.GetIUnknownForObject(_pUnk);
            IntPtr classFactory;
            Guid iid = IID_IClassFactory;
            int hr = Marshal.QueryInterface(unknown, ref iid, out classFactory);
            Marshal.Release(unknown);
            if (hr != S_OK)
                return hr;

            lock (s_sync)
            {
                _lpdwRegister = ++s_lastCookie;
                s_classTable[_lpdwRegister] = new ClassEntry
                {
                    Clsid = _rclsid,
                    ClassFactory = classFactory,
                    Context = _dwClsContext,
                    Flags = _flags,
                    Suspended = (_flags & REGCLS.SUSPENDED) != 0
                };
            }
            return S_OK;
        }

        public static int CoRevokeClassObject(uint _dwRegister)
        {
            ClassEntry entry;
            lock (s_sync)
            {
                if (!s_classTable.TryGetValue(_dwRegister, out entry))
                    return CO_E_OBJNOTREG;
                s_classTable.Remove(_dwRegister);
            }
            Marshal.Release(entry.ClassFactory);
            return S_OK;
        }

        /// <summary>Makes every class object registered with REGCLS.SUSPENDED available to clients.</summary>
        public static int CoResumeClassObjects()
        {
            lock (s_sync)
            {
                // Every entry is resumed here, including a single-use registration already
                // withdrawn by an activation. In ole32, a single-use class object that has served
                // a client stays unavailable.
                foreach (var entry in s_classTable.Values)
                    entry.Suspended = false;
            }
            return S_OK;
        }

        /// <summary>
        /// Client side: finds the available class object registered for the CLSID in a matching
        /// context and asks its factory for the object. A single-use registration is withdrawn once
        /// it has served one activation.
        /// </summary>
        public static int CoCreateInstance(ref Guid _rclsid, IntPtr _pUnkOuter, CLSCTX _dwClsContext, ref Guid _riid, out IntPtr _ppv)
        {
            _ppv = IntPtr.Zero;
            IntPtr classFactory = IntPtr.Zero;
            lock (s_sync)
            {
                foreach (var pair in s_classTable)
                {
                    var entry = pair.Value;
                    if (entry.Clsid == _rclsid && !entry.Suspended && (entry.Context & _dwClsContext) != 0)
                    {
                        classFactory = entry.ClassFactory;
                        Marshal.AddRef(classFactory);
                        if ((entry.Flags & (REGCLS.MULTIPLEUSE | REGCLS.MULTI_SEPARATE)) == 0)
                            entry.Suspended = true;
                        break;
                    }
                }
            }
            // When no class object is registered, ole32 looks up the class in the registry and
            // starts its local server. This stub only reports the class as not registered.
            if (classFactory == IntPtr.Zero)
                return REGDB_E_CLASSNOTREG;

            try
            {
                // IClassFactory's vtable: IUnknown's three methods, then CreateInstance, LockServer.
                IntPtr vtable = Marshal.ReadIntPtr(classFactory);
                var createInstance = (CreateInstanceFn)Marshal.GetDelegateForFunctionPointer(
                    Marshal.ReadIntPtr(vtable, 3 * IntPtr.Size), typeof(CreateInstanceFn));
                // The factory is called directly in this process, whereas ole32 gives a
                // local-server client a proxy that marshals the call to the server.
                return createInstance(classFactory, _pUnkOuter, ref _riid, out _ppv);
            }
            catch (Exception ex)
            {
                _ppv = IntPtr.Zero;
                return ex.HResult != 0 ? ex.HResult : unchecked((int)0x80004005);
            }
            finally
            {
                Marshal.Release(classFactory);
            }
        }
    }
}
