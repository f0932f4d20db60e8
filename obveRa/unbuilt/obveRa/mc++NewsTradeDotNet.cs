/*
 * Connects managed code to a native library. Module1 stores GC handles in native 8-byte slots so
 * native code can hold delegates and message strings. It also keeps the load and unload
 * bookkeeping and sets up exit-callback lists. The obveRa classes wrap native daldatra pointers,
 * forward each call to a Module1 function and turn returned UTF-8 text into strings. A handle slot
 * goes through Create, then Set or Get, then Free. Each load raises a shared pending-module count,
 * each unload or failed load lowers it, and whichever call brings it to zero tears the native side
 * down.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using ModuleCleanup;

internal partial class Module1
{
	/// <summary>
	/// Allocates a normal GCHandle with no target and writes its IntPtr as a 64-bit value into the
	/// slot that handle points to. Set and Get rebuild the GCHandle from that value, so they need a
	/// slot this method has filled.
	/// </summary>
	[DebuggerStepThrough, SecuritySafeCritical]
	internal unsafe static NativeCxnStatusHandle* CreateCxnStatusHandle(NativeCxnStatusHandle* handle)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(long*)handle = (long)intPtr.ToPointer();
		return handle;
	}

	/// <summary>
	/// Frees the GCHandle held in the slot, then zeroes the slot so it no longer holds the freed
	/// handle's value.
	/// </summary>
	[SecurityCritical, DebuggerStepThrough]
	internal unsafe static void FreeCxnStatusHandle(NativeCxnStatusHandle* handle)
	{
		IntPtr intPtr = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(long*)handle = 0L;
	}

	/// <summary>
	/// Points the slot's existing handle at target and returns the same pointer, so the call can be
	/// chained after CreateCxnStatusHandle.
	/// </summary>
	[DebuggerStepThrough, SecurityCritical]
	internal unsafe static NativeCxnStatusHandle* SetCxnStatusHandleTarget(NativeCxnStatusHandle* handle, obveRa.NativeCxnStatusEventDelegate target)
	{
		IntPtr intPtr = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = target;
		return handle;
	}

	/// <summary>
	/// Reads the delegate back through the slot's handle. The cast yields null if no target was
	/// ever set.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static obveRa.NativeCxnStatusEventDelegate GetCxnStatusHandleTarget(NativeCxnStatusHandle* handle)
	{
		IntPtr intPtr = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (obveRa.NativeCxnStatusEventDelegate)gCHandle.Target;
	}

	internal unsafe static void ReleaseStreamAHandle(std.NativeStreamA* p)
	{
		// Stream A is released through DestroyStreamA rather than by deleting a stored pointer,
		// unlike streams B and C.
		DestroyStreamA(p);
	}

	internal unsafe static void ReleaseStreamBHandle(std.NativeStreamB* p)
	{
		// Reads the native pointer stored in the first 8 bytes at p and deletes that object, not p
		// itself.
		delete((void*)*(long*)p);
	}

	internal unsafe static void ReleaseStreamCHandle(std.NativeStreamC* p)
	{
		delete((void*)*(long*)p);
	}

	/// <summary>
	/// Uses the same slot scheme as the connection-status handle, here holding a
	/// NativeUpdateEventDelegate.
	/// </summary>
	[DebuggerStepThrough, SecuritySafeCritical]
	internal unsafe static NativeUpdateHandle* CreateUpdateHandle(NativeUpdateHandle* handle)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(long*)handle = (long)intPtr.ToPointer();
		return handle;
	}

	[SecurityCritical, DebuggerStepThrough]
	internal unsafe static void FreeUpdateHandle(NativeUpdateHandle* handle)
	{
		IntPtr intPtr = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(long*)handle = 0L;
	}

	[DebuggerStepThrough, SecurityCritical]
	internal unsafe static NativeUpdateHandle* SetUpdateHandleTarget(NativeUpdateHandle* handle, obveRa.NativeUpdateEventDelegate target)
	{
		IntPtr intPtr = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = target;
		return handle;
	}

	[SecuritySafeCritical]
	internal unsafe static obveRa.NativeUpdateEventDelegate GetUpdateHandleTarget(NativeUpdateHandle* handle)
	{
		IntPtr intPtr = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (obveRa.NativeUpdateEventDelegate)gCHandle.Target;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeShutdownPending()
	{
		// True when the DLL-main reason is uint.MaxValue, when the other reason is anything but
		// uint.MaxValue, or when the DLL-main reason is neither 0 nor 1. For example, reasons 1
		// and uint.MaxValue give false, while 2 and uint.MaxValue give true.
		return __native_dllmain_reason == uint.MaxValue || __native_vcclrit_reason != uint.MaxValue || (__native_dllmain_reason != 1 && __native_dllmain_reason != 0);
	}

	internal static void ThrowNestedLoadException(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowLoadException(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	internal static void RegisterUnloadHandler(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	[SecuritySafeCritical]
	internal unsafe static int NoOpCallback(void* cookie)
	{
		GC.KeepAlive(2147483647);
		// Returns 0 and never reads cookie.
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[SecuritySafeCritical]
	internal static bool NeedsNativeCleanup()
	{
		// True when a native initializer exists but has not run, or when a vtable initializer
		// exists, has not run, and the native startup state is still 0.
		return (HasNativeInitializer() && !NativeInitialized || HasVtableInitializer() && !VtablesInitialized && __native_startup_state == 0) ? true : false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInitialized()
	{
		return ModuleInitialized;
	}

	internal static void ResetPendingUnloadCount()
	{
		UnloadPending = 0;
	}

	internal static void ResetUnloadGuard()
	{
		UnloadGuard = 0;
	}

	internal static void ResetCallbackRegistered()
	{
		IsCallbackRegistered = false;
	}

	internal static void ResetStartupProgress()
	{
		StartupProgress = ModuleCleanup.Progress.State.Uninitialized;
	}

	internal static void ResetExitProgress()
	{
		ExitProgress = ModuleCleanup.Progress.State.Uninitialized;
	}

	internal static void ResetUnloadProgress()
	{
		UnloadProgress = ModuleCleanup.Progress.State.Uninitialized;
	}

	internal static void ResetShutdownProgress()
	{
		ShutdownProgress = ModuleCleanup.Progress.State.Uninitialized;
	}

	[SecurityCritical]
	internal unsafe static void ReportAppDomainInitFailure(LanguageSupport* languageSupport)
	{
		// The message is stored before InitializeDefaultDomain runs. If that call throws,
		// LoadNativeModule reads this text from the same slot, so the load error names this step.
		SetMessageHandleTarget((NativeMessageHandle*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultDomain();
	}

	[DebuggerStepThrough, SecurityCritical]
	internal unsafe static void ReportUnloadRegistrationFailure(LanguageSupport* languageSupport)
	{
		// Follows the same pattern: the text is set first, then OnUnloadEvent is registered.
		SetMessageHandleTarget((NativeMessageHandle*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
		RegisterUnloadHandler(new EventHandler(OnUnloadEvent));
	}

	[SecurityCritical]
	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	[SecurityCritical]
	internal unsafe static int ExitNativeRuntime(void* cookie)
	{
		// Runs the exit callback and clears both init flags. _cexit runs only when the native
		// runtime had been started; the startup state and the started flag are reset with it, so a
		// second call skips _cexit.
		_exit_callback();
		NativeInitialized = false;
		if (NativeRuntimeStarted)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.uninitialized;
			NativeRuntimeStarted = false;
		}
		VtablesInitialized = false;
		return 0;
	}

	[PrePrepareMethod, SecurityCritical, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void OnUnloadEvent(object source, EventArgs arguments)
	{
		// Acts only when an unload is pending and this call is the first to swap UnloadGuard from
		// 0 to 1, so repeated unload events run the body once. With PendingModuleCount at 2, the
		// decrement leaves 1 and only the app exit callback runs. At 1 the count reaches 0 and the
		// native side is uninitialized as well.
		if (UnloadPending != 0 && Interlocked.Exchange(ref UnloadGuard, 1) == 0)
		{
			bool lastModule = Interlocked.Decrement(ref PendingModuleCount) == 0;
			RunAppExitCallback();
			if (lastModule)
			{
				UninitializeNative();
			}
		}
	}

	[DebuggerStepThrough, SecurityCritical, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void CleanupAfterFailedLoad(LanguageSupport* languageSupport, Exception innerException)
	{
		try
		{
			// Undoes the count raised in LoadNativeModule with the same decrement-then-exit
			// sequence as OnUnloadEvent, but without the guard.
			bool lastModule = Interlocked.Decrement(ref PendingModuleCount) == 0;
			RunAppExitCallback();
			if (lastModule)
			{
				UninitializeNative();
			}
		}
		catch (Exception ex)
		{
			// An error during cleanup is thrown together with the original load error, so neither
			// is lost.
			ThrowNestedLoadException(innerException, ex);
		}
	}

	[SecurityCritical]
	internal unsafe static LanguageSupport* InitMessageHandle(LanguageSupport* languageSupport)
	{
		CreateMessageHandle((NativeMessageHandle*)languageSupport);
		return languageSupport;
	}

	[SecurityCritical]
	internal unsafe static void DisposeMessageHandle(LanguageSupport* languageSupport)
	{
		FreeMessageHandle((NativeMessageHandle*)languageSupport);
	}

	[DebuggerStepThrough, SecurityCritical, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void LoadNativeModule(LanguageSupport* languageSupport)
	{
		// Stays false until the increment below has run, so the catch block never lowers a count
		// that was not raised.
		bool countRaised = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			// Sets the default failure text. Steps that write their own text into the same slot
			// replace it, and the catch reads whatever text is there last.
			SetMessageHandleTarget((NativeMessageHandle*)languageSupport, "The C++ module failed to load.\n");
			// The increment sits in an empty try with a finally so it cannot be cut off by a
			// thread abort; countRaised then truly records whether the count was raised, and cleanup
			// undoes it only in that case.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref PendingModuleCount);
				countRaised = true;
			}
			InitializeModule(languageSupport);
		}
		catch (Exception ex)
		{
			if (countRaised)
			{
				CleanupAfterFailedLoad(languageSupport, ex);
			}
			// Turns any failure into a ModuleLoadException that carries the slot's current text,
			// with the caught exception as its inner exception.
			ThrowLoadException(GetMessageHandleTarget((NativeMessageHandle*)languageSupport), ex);
		}
	}

	[SecuritySafeCritical, DebuggerStepThrough]
	internal unsafe static NativeMessageHandle* CreateMessageHandle(NativeMessageHandle* handle)
	{
		// Message handles use the same slot scheme, holding a string target.
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(long*)handle = (long)intPtr.ToPointer();
		return handle;
	}

	[SecurityCritical, DebuggerStepThrough]
	internal unsafe static void FreeMessageHandle(NativeMessageHandle* handle)
	{
		IntPtr intPtr = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(long*)handle = 0L;
	}

	[DebuggerStepThrough, SecurityCritical]
	internal unsafe static NativeMessageHandle* SetMessageHandleTarget(NativeMessageHandle* handle, string target)
	{
		IntPtr intPtr = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = target;
		return handle;
	}

	[SecuritySafeCritical]
	internal unsafe static string GetMessageHandleTarget(NativeMessageHandle* handle)
	{
		IntPtr intPtr = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (string)gCHandle.Target;
	}

	[DebuggerStepThrough, SecurityCritical]
	internal unsafe static ValueType GetStoredValue()
	{
		// Returns the stored pointer as a boxed GCHandle, or null when none is stored. It does not
		// return the handle's target.
		return ((StoredHandle != null) ? ((ValueType)GCHandle.FromIntPtr(new IntPtr(StoredHandle))) : null);
	}

	[DebuggerStepThrough, SecurityCritical]
	internal unsafe static void SetStoredValue(object value)
	{
		// Clears the stored pointer before AllocateStoredHandle stores a handle for value.
		StoredHandle = null;
		AllocateStoredHandle(value);
	}

	[SecuritySafeCritical, DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasStoredValue()
	{
		return (GetStoredObject() != null) ? true : false;
	}

	[DebuggerStepThrough, SecurityCritical]
	internal static void IncrementInitDepth()
	{
		// A caller that finds no stored object stores a fresh one and restarts the depth at 0.
		// Each call then adds one, so nested calls reach 1, 2, 3.
		if (!HasStoredValue())
		{
			SetStoredValue(new object());
			InitDepth = 0;
		}
		InitDepth += 1;
	}

	[DebuggerStepThrough, SecurityCritical]
	internal static void DecrementInitDepth()
	{
		InitDepth--;
		// When the depth drops back to 0, the stored handle is released. This matches the
		// IncrementInitDepth call that created it.
		if (InitDepth == 0)
		{
			ReleaseStoredHandle();
		}
	}

	[SecurityCritical, DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AcquireInitLock()
	{
		IncrementInitDepth();
		// Reports whether a stored object exists after the increment.
		return HasStoredValue();
	}

	[DebuggerStepThrough, SecurityCritical]
	internal static void ReleaseInitLock()
	{
		DecrementInitDepth();
	}

	[DebuggerHidden, SecurityCritical, DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		int result = 0;
		if (AcquireInitLock())
		{
			// Allocates 256 bytes of unmanaged memory for the exit list. Begin and end both point
			// at its start, so the list begins empty. The size 32 matches 256 bytes at 8 bytes per
			// entry. The begin pointer is stored encoded.
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			OnExitBegin = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			OnExitEnd = OnExitBegin;
			ExitListSize = 32uL;
			// Returns 1 only when the lock was acquired and the list set up, and 0 otherwise.
			result = 1;
		}
		return result;
	}

	[DebuggerHidden, SecurityCritical, DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		if (AcquireInitLock())
		{
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32uL;
		}
		// Unlike _initatexit_m, this returns 1 even when the lock was not acquired.
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		// Uses ThisModule's type to tie the lookup to the module that contains this code.
		return typeof(ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough, SecurityCritical]
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		// Treats the pointer's numeric value as a metadata token of this module, resolves it to a
		// method handle and returns that method's native entry point.
		return (delegate*<void*>)GetThisModuleHandle().ResolveMethodHandle((int)(long)methodToken).GetFunctionPointer().ToPointer();
	}
}
namespace obveRa
{
	public partial class CInetAddrME : IDisposable
	{
		/// <summary>
		/// Native object that every member forwards to; NativeCInetAddr hands it out raw.
		/// </summary>
		private unsafe daldatra.CInetAddr* m_pCInetAddr;

		private CInetAddrME()
		{
		}

		/// <summary>
		/// Copies the native contents of _r into this object's native address. Self-assignment is
		/// skipped by a reference check, and the method returns this for chaining.
		/// </summary>
		public unsafe CInetAddrME op_Assign(CInetAddrME _r)
		{
			if (!object.ReferenceEquals(_r, this))
			{
				Module1.AssignInetAddr(m_pCInetAddr, _r.m_pCInetAddr);
			}
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CInetAddrME _a, CInetAddrME _b)
		{
			// Two null references compare equal and a single null compares unequal. Two objects
			// are equal when their host-name-and-port strings match, even if they wrap different
			// native addresses.
			if (object.ReferenceEquals(_a, null) && object.ReferenceEquals(_b, null))
			{
				return true;
			}
			if (!object.ReferenceEquals(_a, null) && !object.ReferenceEquals(_b, null))
			{
				return _a.GetHostName_PortString() == _b.GetHostName_PortString();
			}
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CInetAddrME _a, CInetAddrME _b)
		{
			// Simply negates ==, so all of its null rules carry over.
			return ((_a == _b) ? false : true) ? true : false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool AcquireIP()
		{
			return Module1.AcquireInetAddrIP(m_pCInetAddr);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsValidIP()
		{
			return Module1.IsValidInetAddrIP(m_pCInetAddr);
		}

		public unsafe uint GetIP_LocalEndian()
		{
			return Module1.GetInetAddrIPLocalEndian(m_pCInetAddr);
		}

		public unsafe uint GetIP_NetworkEndian()
		{
			return Module1.GetInetAddrIPNetworkEndian(m_pCInetAddr);
		}

		public unsafe ushort GetPort_LocalEndian()
		{
			return Module1.GetInetAddrPortLocalEndian(m_pCInetAddr);
		}

		public unsafe ushort GetPort_NetworkEndian()
		{
			return Module1.GetInetAddrPortNetworkEndian(m_pCInetAddr);
		}

		public unsafe string GetHostNameString()
		{
			// The native getter returns UTF-8 text, which CEncodingHelper converts to a managed
			// string on every call.
			return CEncodingHelper.UTF8ToString(Module1.GetInetAddrHostName(m_pCInetAddr));
		}

		public unsafe string GetPortString()
		{
			return CEncodingHelper.UTF8ToString(Module1.GetInetAddrPortString(m_pCInetAddr));
		}

		public unsafe daldatra.CInetAddr* NativeCInetAddr()
		{
			return m_pCInetAddr;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool _disposing)
		{
			// The explicit Dispose path runs the destructor routine, and the finalizer path runs
			// the finalizer routine.
			if (_disposing)
			{
				UnmgdDestructorC();
			}
			else
			{
				UnmgdFinalizerC();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Suppressing finalization after the explicit path stops Dispose(false) from running
			// later for the same object.
			System.GC.SuppressFinalize(this);
		}

		~CInetAddrME()
		{
			Dispose(false);
		}
	}
	public partial class CAuthenticationInfoME : IDisposable
	{
		private unsafe daldatra.CAuthenticationInfo* m_pCAuthenticationInfo;

		private CAuthenticationInfoME()
		{
		}

		public unsafe CAuthenticationInfoME op_Assign(CAuthenticationInfoME _r)
		{
			// Uses the overloaded != here, so the copy is skipped not only for the same object but
			// whenever both hold an equal user name and password.
			if (_r != this)
			{
				Module1.AssignAuthInfo(m_pCAuthenticationInfo, _r.m_pCAuthenticationInfo);
			}
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe static bool operator ==(CAuthenticationInfoME _a, CAuthenticationInfoME _b)
		{
			if (object.ReferenceEquals(_a, null) && object.ReferenceEquals(_b, null))
			{
				return true;
			}
			if (!object.ReferenceEquals(_a, null) && !object.ReferenceEquals(_b, null))
			{
				// Compares user names first and reads passwords only when the names match. Strings
				// are compared after UTF-8 conversion.
				string userName = CEncodingHelper.UTF8ToString(Module1.GetAuthUserName(_b.m_pCAuthenticationInfo));
				if (CEncodingHelper.UTF8ToString(Module1.GetAuthUserName(_a.m_pCAuthenticationInfo)) == userName)
				{
					string password = CEncodingHelper.UTF8ToString(Module1.GetAuthPassword(_b.m_pCAuthenticationInfo));
					return CEncodingHelper.UTF8ToString(Module1.GetAuthPassword(_a.m_pCAuthenticationInfo)) == password;
				}
				return false;
			}
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CAuthenticationInfoME _a, CAuthenticationInfoME _b)
		{
			return ((_a == _b) ? false : true) ? true : false;
		}

		public unsafe string UserName()
		{
			return CEncodingHelper.UTF8ToString(Module1.GetAuthUserName(m_pCAuthenticationInfo));
		}

		public unsafe string Password()
		{
			return CEncodingHelper.UTF8ToString(Module1.GetAuthPassword(m_pCAuthenticationInfo));
		}

		public unsafe daldatra.CAuthenticationInfo* NativeCAuthenticationInfo()
		{
			return m_pCAuthenticationInfo;
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
	public partial class CNewsTradeAuthInfoME : IDisposable
	{
		private unsafe daldatra.CNewsTradeAuthInfo* m_pCNewsTradeAuthInfo;

		private CNewsTradeAuthInfoME()
		{
		}

		public CNewsTradeAuthInfoME(string UserName, string Password, string NewPassword, string AppName, string AppVersion, string SessionData, string CompanyName)
		{
			// All public constructors route through ConstructorInit, which sets up the native
			// object.
			ConstructorInit(UserName, Password, NewPassword, AppName, AppVersion, SessionData, CompanyName);
		}

		public CNewsTradeAuthInfoME(string UserName, string Password, string NewPassword, string AppName, string AppVersion, string CompanyName)
		{
			// Passes an empty string for the session data.
			ConstructorInit(UserName, Password, NewPassword, AppName, AppVersion, "", CompanyName);
		}

		public CNewsTradeAuthInfoME(string UserName, string Password, string NewPassword, string AppName, string AppVersion)
		{
			// Calls a shorter ConstructorInit overload, with an empty string as its sixth
			// argument.
			ConstructorInit(UserName, Password, NewPassword, AppName, AppVersion, "");
		}

		public unsafe CNewsTradeAuthInfoME op_Assign(CNewsTradeAuthInfoME _r)
		{
			if (!object.ReferenceEquals(_r, this))
			{
				// Copies the native contents unless _r is this same object.
				Module1.AssignNewsTradeAuthInfo(m_pCNewsTradeAuthInfo, _r.m_pCNewsTradeAuthInfo);
			}
			return this;
		}

		public unsafe string UserName()
		{
			// Casts the pointer to CAuthenticationInfo* so the shared auth-info getters can read
			// the name; Password does the same.
			return CEncodingHelper.UTF8ToString(Module1.GetAuthUserName((daldatra.CAuthenticationInfo*)m_pCNewsTradeAuthInfo));
		}

		public unsafe string Password()
		{
			return CEncodingHelper.UTF8ToString(Module1.GetAuthPassword((daldatra.CAuthenticationInfo*)m_pCNewsTradeAuthInfo));
		}

		public unsafe string NewPassword()
		{
			// The remaining fields are read through getters that take the news-trade type
			// directly.
			return CEncodingHelper.UTF8ToString(Module1.GetNewPassword(m_pCNewsTradeAuthInfo));
		}

		public unsafe string AppName()
		{
			return CEncodingHelper.UTF8ToString(Module1.GetAppName(m_pCNewsTradeAuthInfo));
		}

		public unsafe string AppVersion()
		{
			return CEncodingHelper.UTF8ToString(Module1.GetAppVersion(m_pCNewsTradeAuthInfo));
		}

		public unsafe string CompanyName()
		{
			return CEncodingHelper.UTF8ToString(Module1.GetCompanyName(m_pCNewsTradeAuthInfo));
		}

		public unsafe daldatra.CNewsTradeAuthInfo* NativeCNewsTradeAuthInfo()
		{
			return m_pCNewsTradeAuthInfo;
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
	public partial class CNewsTradeNetworkSettingInfoME : IDisposable
	{
		private unsafe daldatra.CNewsTradeNetworkSettingInfo* m_pCNewsTradeNetworkSettingInfo;

		private CNewsTradeNetworkSettingInfoME()
		{
		}

		public unsafe CNewsTradeNetworkSettingInfoME op_Assign(CNewsTradeNetworkSettingInfoME _r)
		{
			if (!object.ReferenceEquals(_r, this))
			{
				// Copies the native settings unless _r is this same object.
				Module1.AssignNetworkSettingInfo(m_pCNewsTradeNetworkSettingInfo, _r.m_pCNewsTradeNetworkSettingInfo);
			}
			return this;
		}

		public unsafe void ProxyInetAddr(CInetAddrME addr)
		{
			// Casts the settings pointer to the proxy-connection type that the proxy functions
			// take, and passes addr's native address.
			Module1.ProxyConnectionInetAddr((daldatra.CProxyConnectionInfo*)m_pCNewsTradeNetworkSettingInfo, addr.NativeCInetAddr());
		}

		public unsafe CInetAddrME ProxyInetAddr([MarshalAs(UnmanagedType.U1)] bool bResolveDNS)
		{
			// Builds a new CInetAddrME around the native result on every call, passing bResolveDNS
			// through.
			return new CInetAddrME(Module1.ProxyConnectionInetAddr((daldatra.CProxyConnectionInfo*)m_pCNewsTradeNetworkSettingInfo, bResolveDNS));
		}

		public unsafe CAuthenticationInfoME ProxyAuthInfo
		{
			get
			{
				// Each get wraps the returned native pointer in a new object.
				return new CAuthenticationInfoME(Module1.ProxyConnectionAuthInfo((daldatra.CProxyConnectionInfo*)m_pCNewsTradeNetworkSettingInfo));
			}
			set
			{
				// Passes value's native pointer to the native setter.
				Module1.ProxyConnectionAuthInfo((daldatra.CProxyConnectionInfo*)m_pCNewsTradeNetworkSettingInfo, value.NativeCAuthenticationInfo());
			}
		}

		public unsafe string ProxyProtocolName
		{
			get
			{
				// The protocol name is read-only here and converted from UTF-8 on each read.
				return CEncodingHelper.UTF8ToString(Module1.GetProxyProtocolName((daldatra.CProxyConnectionInfo*)m_pCNewsTradeNetworkSettingInfo));
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsProxy()
		{
			// Unlike the proxy members, this passes the settings pointer without a cast.
			return Module1.IsProxyConnection(m_pCNewsTradeNetworkSettingInfo);
		}

		public unsafe daldatra.CNewsTradeNetworkSettingInfo* NativeCNewsTradeNetworkSettingInfo()
		{
			return m_pCNewsTradeNetworkSettingInfo;
		}

		public void Dispose()
		{
			Dispose(true);
			// Suppressing finalization after the explicit path means the native release runs
			// through one path only.
			System.GC.SuppressFinalize(this);
		}
	}
}
