/*
 * Empty base shared by the native holders; its static flag starts true.
 */
namespace msclr.interop
{
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;

    internal class context_node_base
    {
        public context_node_base() {}
        public static bool _Needs_Context = true;
    }
}
