/*
 * Wraps native memory so it can be released through Dispose. One class releases a raw pointer by
 * passing it to Module1.operator_delete. The other copies a managed string into unmanaged UTF-16 memory and
 * writes its address into a pointer the caller supplies. In both classes, explicit and
 * non-explicit disposal reach the same release step.
 */
namespace msclr.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.ExceptionServices;
    using VelsaNo;


    internal unsafe class NativeBuffer : context_node_base, IDisposable
    {
        private sbyte* _ptr;

        private void free_context_node () 
        {
            free_native_resource();
        }

        private void free_native_resource() 
        {
            Module1.operator_delete(_ptr);
        }

        /* Destructor */
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if(disposing)
            {
                this.free_context_node();
            }
            else
            {
                this.free_native_resource();
            }
        }
        public void Dispose() //IDisposable:Dispose
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal unsafe class NativeUnicodeString : context_node_base, IDisposable
    {
        private IntPtr _ip;
        /// <summary>
        /// StringToHGlobalUni gives a null-terminated copy, and a null _from_object gives
        /// IntPtr.Zero, which the release step checks for.
        /// </summary>
        public NativeUnicodeString(char** _to_object, String _from_object)
        {
            IntPtr ip =
                Marshal.StringToHGlobalUni(_from_object);

            // The slot is written as 64 bits, so _to_object must point to at least eight writable
            // bytes.
            _ip = ip;
            *((Int64*)_to_object) = (Int64)_ip.ToPointer();
        }

        private void free_context_node () //throw()
        {
            free_native_resource();
        }

        private void free_native_resource () //throw()
        {
            // Skips the free when nothing was allocated or the block is already freed.
            if (_ip != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_ip);
                _ip = IntPtr.Zero;
            }
        }
        /// Destructor
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.free_context_node();
            }
            else
            {
                this.free_native_resource();
            }
        }

        public void Dispose() //IDisposable:Dispose
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
