/*
 * Wraps a native internet address object held through a raw pointer and exposes its host, port and
 * IP values to managed code. The public constructors allocate the native object. Each accessor
 * passes the pointer to a native function, and text results are converted from UTF-8 to a string.
 * Dispose deletes the native object and sets the pointer to null.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;



namespace obveRa
{
	public partial class CInetAddrME : System.IDisposable
	{
		private unsafe HeadLineNative.CInetAddr* m_pCInetAddr;
		[SpecialName] //operator is reserved
		public unsafe CInetAddrME op_Assign(CInetAddrME r)
		{
			// Self-assignment is skipped, so when r is this the native object is left untouched.
			if (ReferenceEquals(r, this) == false)
			{
				Module1.CInetAddr_op_Assign(this.m_pCInetAddr, r.m_pCInetAddr);
			}
			return this;
		}

		/// <summary>
		/// The private constructor leaves the native pointer unset; the public ones create the
		/// native address.
		/// </summary>
		private CInetAddrME()
		{ }

		public unsafe CInetAddrME(string hostName, string port)
		{
			m_pCInetAddr = HeadLineNative.INativeMethods.new_CInetAddr(hostName, port);
		}

		/// <summary>
		/// Copies the native address, so the wrapper owns what it releases.
		/// </summary>
		public unsafe CInetAddrME(HeadLineNative.CInetAddr* r)
		{
			m_pCInetAddr = HeadLineNative.INativeMethods.new_CInetAddr(r);
		}

		public unsafe string GetHostName_PortString()
		{
			return CEncodingHelper.UTF8ToString(Module1.CInetAddr_GetHostName_PortString(this.m_pCInetAddr));
		}

		private unsafe void native_clean_up()
		{
			HeadLineNative.INativeMethods.delete(m_pCInetAddr, 0);
			// Clearing the pointer means any later cleanup passes null to delete rather than the
			// already freed address.
			m_pCInetAddr = null;
		}

		/// Clean up managed code data.
		private void Dispose_Managed()
		{
			native_clean_up();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator == (CInetAddrME a, CInetAddrME b)
		{
			bool r;
			// Two null references are equal and one null is unequal. Otherwise the wrappers are
			// compared by value rather than by pointer.
			if (ReferenceEquals(a, null) && ReferenceEquals(b, null))
			{
				r = true;
			}
			else if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
			{
				r = false;
			}
			else
			{
				// Two separate wrappers for the same host and port compare equal, because their
				// host-and-port strings match even though their native pointers differ.
				r = a.GetHostName_PortString() == b.GetHostName_PortString();
			}

			return r;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator != (CInetAddrME a, CInetAddrME b)
		{
			return !(a == b);
		}

		/// Clean up unmanaged code data.
		private void Dispose_Unmanaged()
		{
			native_clean_up();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool AcquireIP()
		{
			return Module1.CInetAddr_AcquireIP(this.m_pCInetAddr);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsValidIP()
		{
			return Module1.CInetAddr_IsValidIP(this.m_pCInetAddr);
		}

		public unsafe System.UInt32 GetIP_LocalEndian()
		{
			return Module1.CInetAddr_GetIP_LocalEndian(this.m_pCInetAddr);
		}

		public unsafe System.UInt32 GetIP_NetworkEndian()
		{
			return Module1.CInetAddr_GetIP_NetworkEndian(this.m_pCInetAddr);
		}

		public unsafe System.UInt16 GetPort_LocalEndian()
		{
			return Module1.CInetAddr_GetPort_LocalEndian(this.m_pCInetAddr);
		}

		public unsafe System.UInt16 GetPort_NetworkEndian()
		{
			return Module1.CInetAddr_GetPort_NetworkEndian(this.m_pCInetAddr);
		}

		public unsafe string GetHostNameString()
		{
			return CEncodingHelper.UTF8ToString(Module1.CInetAddr_GetHostNameString(this.m_pCInetAddr));
		}

		public unsafe string GetPortString()
		{
			return CEncodingHelper.UTF8ToString(Module1.CInetAddr_GetPortString(this.m_pCInetAddr));
		}

		/// <summary>
		/// Returns the owned pointer itself, not a copy, so it stops being usable once this wrapper
		/// is disposed.
		/// </summary>
		public unsafe HeadLineNative.CInetAddr* NativeCInetAddr()
		{
			return this.m_pCInetAddr;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
		{
			// Both branches run the same native cleanup, so the native object is freed whichever
			// value disposing has.
			if (disposing)
			{
				Dispose_Managed();
			}
			else
			{
				Dispose_Unmanaged();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Removes the object from finalization because the native cleanup has already run.
			System.GC.SuppressFinalize(this);
		} //Dispose
	}//class CInetAddrME
}
