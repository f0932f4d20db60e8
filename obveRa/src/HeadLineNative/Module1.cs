// Module1: the native SDK's global functions that the wrappers call by name: native strings,
// address and authentication values, the GCHandle bridges and the news session.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using HeadLineNative;
using NativeBridgeHandle = HeadLineNative.CNative2ManagedEventBridge;
using NativeCxnBridgeHandle = HeadLineNative.CCxnStatusNative2ManagedEventBridge;

internal static unsafe partial class Module1
{
	/// <summary>
	/// Allocates a normal GCHandle with no target and stores its value as a 64-bit integer in the
	/// first 8 bytes of the caller's block. The target is set afterwards with
	/// SetCxnBridgeHandleTarget, as new_CCxnStatusNative2ManagedEventBridge does, and that call
	/// reads the handle value stored here. It returns the same pointer so calls can be chained.
	/// </summary>
	[SecuritySafeCritical, DebuggerStepThrough]
	internal unsafe static NativeCxnBridgeHandle* CreateCxnBridgeHandle(NativeCxnBridgeHandle* handle)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(long*)handle = (long)intPtr.ToPointer();
		return handle;
	}

	/// <summary>
	/// Frees the GCHandle held in the block and zeroes the slot. The block's own memory stays
	/// allocated, so delete_CCxnStatusNative2ManagedEventBridge frees it with Marshal.FreeHGlobal
	/// right after this call.
	/// </summary>
	[DebuggerStepThrough, SecurityCritical]
	internal unsafe static void FreeCxnBridgeHandle(NativeCxnBridgeHandle* handle)
	{
		IntPtr intPtr = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(long*)handle = 0L;
	}

	/// <summary>
	/// Retargets the handle that is already stored rather than allocating a new one. Because the
	/// handle is a normal one, it keeps the managed bridge alive until FreeCxnBridgeHandle frees
	/// it, even though native code holds only the handle value.
	/// </summary>
	[DebuggerStepThrough, SecurityCritical]
	internal unsafe static NativeCxnBridgeHandle* SetCxnBridgeHandleTarget(NativeCxnBridgeHandle* handle, obveRa.CCxnStatusCrossDomainBridge target)
	{
		IntPtr intPtr = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = target;
		return handle;
	}

	/// <summary>
	/// Returns null while no target has been set, because CreateCxnBridgeHandle allocates the
	/// handle with a null target.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static obveRa.CCxnStatusCrossDomainBridge GetCxnBridgeHandleTarget(NativeCxnBridgeHandle* handle)
	{
		IntPtr intPtr = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (obveRa.CCxnStatusCrossDomainBridge)gCHandle.Target;
	}

	/// <summary>
	/// Uses the same handle-in-a-block scheme for the per-observer bridges. attach in Native.cs
	/// calls it on a block of IntPtr.Size bytes and then calls SetBridgeHandleTarget.
	/// </summary>
	[SecuritySafeCritical, DebuggerStepThrough]
	internal unsafe static NativeBridgeHandle* CreateBridgeHandle(NativeBridgeHandle* handle)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(long*)handle = (long)intPtr.ToPointer();
		return handle;
	}

	/// <summary>
	/// detach in Native.cs calls this first and then frees the block itself.
	/// </summary>
	[DebuggerStepThrough, SecurityCritical]
	internal unsafe static void FreeBridgeHandle(NativeBridgeHandle* handle)
	{
		IntPtr intPtr = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(long*)handle = 0L;
	}

	[DebuggerStepThrough, SecurityCritical]
	internal unsafe static NativeBridgeHandle* SetBridgeHandleTarget(NativeBridgeHandle* handle, obveRa.CCrossDomainBridge target)
	{
		IntPtr intPtr = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = target;
		return handle;
	}

	/// <summary>
	/// Checks nothing beyond the cast: a null target comes back as null, which Notify and
	/// notifyDefault test before calling Handle, and a target of another type makes the cast throw.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static obveRa.CCrossDomainBridge GetBridgeHandleTargetChecked(NativeBridgeHandle* handle)
	{
		IntPtr intPtr = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (obveRa.CCrossDomainBridge)gCHandle.Target;
	}

	// Std.NativeString: data pointer at offset 0, byte length at offset 8.
	internal static void SetNativeString(Std.NativeString* s, string value)
	{
		// Frees any buffer the struct already owns, so setting a string again does not leak. This
		// needs the struct to be zeroed or previously set, as a fresh block from NativeObj.Str is.
		ReleaseNativeString(s);
		// A null value is stored as an empty string. The length counts UTF-8 bytes, not chars: "é"
		// gives a length of 2.
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(value ?? "");
		// One extra byte holds a terminating zero so the data can also be read as a C string; the
		// stored length does not count it.
		IntPtr data = Marshal.AllocHGlobal(bytes.Length + 1);
		Marshal.Copy(bytes, 0, data, bytes.Length);
		((byte*)data)[bytes.Length] = 0;
		((IntPtr*)s)[0] = data;
		((long*)s)[1] = bytes.Length;
	}

	/// <summary>
	/// A null pointer counts as empty and as length 0 (NativeStringByteLength), and
	/// NativeStringData returns null for it.
	/// </summary>
	internal static bool IsNativeStringEmpty(Std.NativeString* s) { return s == null || ((long*)s)[1] == 0; }
	internal static long NativeStringByteLength(Std.NativeString* s) { return s == null ? 0 : ((long*)s)[1]; }
	internal static sbyte* NativeStringData(Std.NativeString* s) { return s == null ? null : (sbyte*)((IntPtr*)s)[0]; }

	/// <summary>
	/// Leaves the struct zeroed, so a later SetNativeString or ReleaseNativeString finds nothing to
	/// free.
	/// </summary>
	internal static void ReleaseNativeString(Std.NativeString* s)
	{
		if (((IntPtr*)s)[0] != IntPtr.Zero) Marshal.FreeHGlobal(((IntPtr*)s)[0]);
		((IntPtr*)s)[0] = IntPtr.Zero;
		((long*)s)[1] = 0;
	}

	/// <summary>
	/// Copies r's bytes into a managed array before SetNativeString releases l's buffer. l then
	/// gets its own buffer and never shares memory with r.
	/// </summary>
	internal static void AssignNativeString(Std.NativeString* l, Std.NativeString* r)
	{
		if (l == r) return;
		byte[] bytes = new byte[NativeStringByteLength(r)];
		if (bytes.Length > 0) Marshal.Copy((IntPtr)NativeStringData(r), bytes, 0, bytes.Length);
		SetNativeString(l, System.Text.Encoding.UTF8.GetString(bytes));
	}

	// CInetAddr
	internal static void CInetAddr_op_Assign(CInetAddr* l, CInetAddr* r) { Native.Of<InetAddrObj>(l).CopyFrom(Native.Of<InetAddrObj>(r)); }
	/// <summary>
	/// Resolves the host to an IPv4 address and caches it on the address object (see
	/// InetAddrObj.AcquireIP).
	/// </summary>
	internal static bool CInetAddr_AcquireIP(CInetAddr* p) { return Native.Of<InetAddrObj>(p).AcquireIP(); }
	internal static bool CInetAddr_IsValidIP(CInetAddr* p) { return Native.Of<InetAddrObj>(p).IsValidIP(); }
	/// <summary>
	/// Host order as built by IPLocal, with the first octet in the top byte: octets 1,2,3,4 give
	/// 0x01020304. The result is 0 when no valid IPv4 address is known.
	/// </summary>
	internal static uint CInetAddr_GetIP_LocalEndian(CInetAddr* p) { return Native.Of<InetAddrObj>(p).IPLocal(); }
	/// <summary>
	/// On a little-endian machine HostToNetworkOrder swaps the bytes, so 0x01020304 becomes
	/// 0x04030201, whose bytes in memory read 1,2,3,4.
	/// </summary>
	internal static uint CInetAddr_GetIP_NetworkEndian(CInetAddr* p) { return (uint)System.Net.IPAddress.HostToNetworkOrder((int)CInetAddr_GetIP_LocalEndian(p)); }
	internal static ushort CInetAddr_GetPort_LocalEndian(CInetAddr* p) { return Native.Of<InetAddrObj>(p).PortLocal(); }
	/// <summary>
	/// The short cast keeps the bit pattern, so port 8080 (0x1F90) becomes 0x901F on a
	/// little-endian machine.
	/// </summary>
	internal static ushort CInetAddr_GetPort_NetworkEndian(CInetAddr* p) { return (ushort)System.Net.IPAddress.HostToNetworkOrder((short)CInetAddr_GetPort_LocalEndian(p)); }
	/// <summary>
	/// The returned string belongs to the address object under the key "host" and is rewritten in
	/// place when the host changes.
	/// </summary>
	internal static Std.NativeString* CInetAddr_GetHostNameString(CInetAddr* p) { InetAddrObj o = Native.Of<InetAddrObj>(p); return o.Str("host", o.Host); }
	internal static Std.NativeString* CInetAddr_GetPortString(CInetAddr* p) { InetAddrObj o = Native.Of<InetAddrObj>(p); return o.Str("port", o.Port); }
	/// <summary>
	/// Host and port are joined with a colon, so an empty port gives a string ending in ":".
	/// </summary>
	internal static Std.NativeString* CInetAddr_GetHostName_PortString(CInetAddr* p) { InetAddrObj o = Native.Of<InetAddrObj>(p); return o.Str("hostport", o.Host + ":" + o.Port); }

	// CAuthenticationInfo
	internal static void CAuthenticationInfo_op_Assign(CAuthenticationInfo* l, CAuthenticationInfo* r) { Native.Of<AuthObj>(l).CopyFrom(Native.Of<AuthObj>(r)); }
	/// <summary>
	/// The credentials are returned as native strings owned by the AuthObj under the keys "user"
	/// and "password".
	/// </summary>
	internal static Std.NativeString* CAuthenticationInfo_UserName(CAuthenticationInfo* p) { AuthObj o = Native.Of<AuthObj>(p); return o.Str("user", o.User); }
	internal static Std.NativeString* CAuthenticationInfo_Password(CAuthenticationInfo* p) { AuthObj o = Native.Of<AuthObj>(p); return o.Str("password", o.Password); }

	// CNewsTrade: the session (NewsTradeSession.cs)
	internal static CNewsTrade* new_CNewsTrade(CNewsTradeConnectionInfo* info, CCxnStatusNative2ManagedEventBridge* cxnBridge, CNative2ManagedEventBridge* defaultBridge, string logPath)
	{
		// Resolves the connection info to its managed object, passes the bridge pointers unchanged
		// and wraps the session in a new native block. Native.New takes a NativeObj, so
		// NewsTradeSession is one.
		return Native.New<CNewsTrade>(new NewsTradeSession(Native.Of<ConnectionInfoObj>(info), cxnBridge, defaultBridge, logPath));
	}

	internal static CCxnStatusNative2ManagedEventBridge* new_CCxnStatusNative2ManagedEventBridge(obveRa.CCxnStatusCrossDomainBridge bridge)
	{
		// IntPtr.Size bytes hold the single handle slot.
		CCxnStatusNative2ManagedEventBridge* b = (CCxnStatusNative2ManagedEventBridge*)Marshal.AllocHGlobal(IntPtr.Size);
		CreateCxnBridgeHandle((NativeCxnBridgeHandle*)b);
		SetCxnBridgeHandleTarget((NativeCxnBridgeHandle*)b, bridge);
		return b;
	}

	internal static void delete_CCxnStatusNative2ManagedEventBridge(CCxnStatusNative2ManagedEventBridge* b)
	{
		// A null pointer is ignored. The handle is freed before the block, because the block holds
		// the only copy of the handle value.
		if (b == null) return;
		FreeCxnBridgeHandle((NativeCxnBridgeHandle*)b);
		Marshal.FreeHGlobal((IntPtr)b);
	}

	/// <summary>
	/// Native.Of gives null for a null or deleted pointer, and the forwarding methods below then
	/// throw NullReferenceException.
	/// </summary>
	internal static NewsTradeSession Session(CNewsTrade* p) { return Native.Of<NewsTradeSession>(p); }
	internal static bool Start(CNewsTrade* p) { return Session(p).Start(); }
	internal static void Stop(CNewsTrade* p) { Session(p).Stop(); }
	internal static bool Resume(CNewsTrade* p) { return Session(p).Resume(); }
	/// <summary>
	/// Resolves the native settings block to its NetSettingObj before handing it to the session.
	/// </summary>
	internal static void SetNextNewsTradeNetworkSettingInfo(CNewsTrade* p, CNewsTradeNetworkSettingInfo* net) { Session(p).SetNextNetworkSettings(Native.Of<NetSettingObj>(net)); }
	internal static void EnableErrorAutoUpload(CNewsTrade* p, bool bEnable) { Session(p).ErrorAutoUpload = bEnable; }
	internal static void EnableLog(CNewsTrade* p, bool bEnable) { Session(p).EnableLog(bEnable); }
	internal static int DaysToExpire(CNewsTrade* p) { return Session(p).DaysToExpire; }
	internal static int AccessLevel(CNewsTrade* p) { return Session(p).AccessLevel; }
	internal static uint HistoricalDepth(CNewsTrade* p) { return Session(p).HistoricalDepth; }
	internal static bool IsServerInV8derMode(CNewsTrade* p) { return Session(p).V8derMode; }
	internal static uint GetFilterStringLengthLimit(CNewsTrade* p) { return Session(p).FilterLengthLimit; }
	/// <summary>
	/// Returns the pointer held by the session rather than allocating a new one.
	/// </summary>
	internal static CNetStat* GetNetStatistic(CNewsTrade* p) { return Session(p).NetStat; }

	// The session's observables; each is a native object that delivers updates on the session's thread.
	internal static T* MakeObservable<T>(CNewsTrade* p) where T : unmanaged { return Native.New<T>(new ObservableObj(Session(p))); }
	/// <summary>
	/// Returns the profile manager pointer held by the session, unlike the observables built by
	/// MakeObservable.
	/// </summary>
	internal static CProfileMgr* GetProfileMgrObject(CNewsTrade* p) { return Session(p).ProfileMgr; }
}
