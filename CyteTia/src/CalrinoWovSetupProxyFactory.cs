/*
 * Class factory the COM runtime calls to create CalrinoWovSetupProxy objects. It refuses
 * aggregation, hands out the proxy's interface pointer for the accepted IIDs and raises
 * E_NOINTERFACE for any other IID.
 */
using System;
using System.Runtime.InteropServices;

namespace CyteTia
{
    internal class CalrinoWovSetupProxyFactory : IClassFactory
    {
        public int CreateInstance([In] IntPtr _pUnkOuter, [In] ref System.Guid _riid, [Out] out IntPtr _ppvObject)
        {
            int hResult = -1;
            _ppvObject = IntPtr.Zero;

            if (_pUnkOuter != IntPtr.Zero)
                Marshal.ThrowExceptionForHR(ComNativeMethods.CLASS_E_NOAGGREGATION);

            if (_riid == new Guid(CalrinoWovSetupProxy.ClassId) || _riid == ComNativeMethods.IID_IUnknown)
            {
                // Every call creates a new proxy, so each one adds to ComServer's proxy count.
                _ppvObject = Marshal.GetComInterfaceForObject(new CalrinoWovSetupProxy(), typeof(ICalrinoWovSetupProxy));
            }
            else
            {
                Marshal.ThrowExceptionForHR(ComNativeMethods.E_NOINTERFACE);
            }

            // Returns 0 (S_OK) only when a pointer came back; otherwise the -1 set above is
            // returned.
            if (_ppvObject != IntPtr.Zero)
                hResult = 0;

            return hResult;
        }

        public int LockServer(bool _fLock)
        {
            return 0;
        }
    }
}
