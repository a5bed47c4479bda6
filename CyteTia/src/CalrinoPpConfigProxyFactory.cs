/*
 * Class factory that ComServer registers for CalrinoPpConfigProxy: each CreateInstance refuses
 * aggregation, builds a new proxy and returns its ICalrinoPpConfigProxy pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace CyteTia
{
    internal class CalrinoPpConfigProxyFactory : IClassFactory
    {
        public int CreateInstance([In] IntPtr _pUnkOuter, [In] ref System.Guid _riid, [Out] out IntPtr _ppvObject)
        {
            int hResult = -1;
            _ppvObject = IntPtr.Zero;

            // http://msdn.microsoft.com/en-us/library/windows/desktop/ms686615(v=vs.85).aspx
            if (_pUnkOuter != IntPtr.Zero)
                Marshal.ThrowExceptionForHR(ComNativeMethods.CLASS_E_NOAGGREGATION);

            // Create the instance of the .NET object
            if (_riid == new Guid(CalrinoPpConfigProxy.ClassId) || _riid == ComNativeMethods.IID_IUnknown)
            {
                // Reached only when riid is the class's ClassId or IUnknown; either way, the
                // pointer handed back is for ICalrinoPpConfigProxy.
                _ppvObject = Marshal.GetComInterfaceForObject(new CalrinoPpConfigProxy(), typeof(ICalrinoPpConfigProxy));
            }
            else // The object that ppvObject points to does not support the interface identified by riid. 
            {
                Marshal.ThrowExceptionForHR(ComNativeMethods.E_NOINTERFACE);
            }

            // The result stays -1 unless a pointer was produced.
            if (_ppvObject != IntPtr.Zero)
                hResult = 0; // success == S_OK (http://msdn.microsoft.com/en-us/library/windows/desktop/ms693733(v=vs.85).aspx)

            return hResult;
        }

        public int LockServer(bool _fLock)
        {
            return 0;
        }
    }
}
