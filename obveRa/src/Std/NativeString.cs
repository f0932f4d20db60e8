/*
 * Declares an opaque 40-byte native string whose assignment and release are forwarded to Module1
 * routines.
 */
namespace Std;

[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 40)]
[System.Runtime.CompilerServices.UnsafeValueType]
public struct NativeString
{
	/// <summary>
	/// Only eight bytes are named; the StructLayout size reserves the rest.
	/// </summary>
	private long m_firstWord;

	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe void Assign(NativeString* l, NativeString* r)
	{
		Module1.AssignNativeString(l, r);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe void Release(NativeString* s)
	{
		Module1.ReleaseNativeString(s);
	}
}
