/*
 * Holds a list of objects and disposes each IDisposable one when the context itself is disposed.
 * Nothing in this class adds to the list, so callers fill it, and items that are not IDisposable
 * are skipped.
 */
namespace msclr.interop
{
    using System;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;

    internal class marshal_context : IDisposable
    {
        public marshal_context() {}

        /// <summary>
        /// Items are disposed in list order, and the list is never cleared, so a second Dispose
        /// disposes them again.
        /// </summary>
        internal readonly LinkedList<Object> _clean_up_list = new LinkedList<Object>();

        private void cleanup () //throw()
        {
            IDisposable disp;

            Object o = null;
            foreach (Object o_loopVariable in _clean_up_list)
            {
                o = o_loopVariable;
                disp = o as IDisposable;
                if (disp != null)
                {
                    disp.Dispose();
                }
            }
        }

        /// <summary>
        /// Only a true argument runs cleanup; false does nothing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.cleanup();
            }
        }

        public void Dispose() //IDisposable:Dispose
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
