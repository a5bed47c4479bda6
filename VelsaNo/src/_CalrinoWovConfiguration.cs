/*
 * Opaque 312-byte native structure; its single long field sets 8-byte alignment.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 312)]
[UnsafeValueType]
[NativeCppClass]
internal struct _CalrinoWovConfiguration
{
	private long alignmentMember;
}
