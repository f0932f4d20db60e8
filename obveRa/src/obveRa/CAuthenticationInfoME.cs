/*
 * Wraps one native CAuthenticationInfo holding a user name and password: the constructors create
 * and own that object, the accessors read its strings as UTF-8, op_Assign copies into it, and both
 * Dispose paths delete it and clear the pointer.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;



namespace obveRa
{
	public partial class CAuthenticationInfoME : System.IDisposable
	{
		private unsafe HeadLineNative.CAuthenticationInfo* m_pCAuthenticationInfo;

		private CAuthenticationInfoME()
		{ }

		public unsafe CAuthenticationInfoME(string userName, string password)
		{
			m_pCAuthenticationInfo = HeadLineNative.INativeMethods.new_CAuthenticationInfo(userName, password);
		}

		/// <summary>
		/// Gets its pointer from new_CAuthenticationInfo(r) rather than storing r, so the pointer
		/// it deletes on Dispose is the one returned here.
		/// </summary>
		public unsafe CAuthenticationInfoME(HeadLineNative.CAuthenticationInfo* r)
		{
			m_pCAuthenticationInfo = HeadLineNative.INativeMethods.new_CAuthenticationInfo(r);
		}

		private unsafe void native_clean_up()
		{
			HeadLineNative.INativeMethods.delete(m_pCAuthenticationInfo, 0);
			m_pCAuthenticationInfo = null;
		}

		/// Clean up managed code data.
		private void Dispose_Managed()
		{
			native_clean_up();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public unsafe CAuthenticationInfoME op_Assign(CAuthenticationInfoME r)
		{
			// Assigning an instance to itself is skipped.
			if (r != this)
			{
				Module1.CAuthenticationInfo_op_Assign(this.m_pCAuthenticationInfo, r.m_pCAuthenticationInfo);
			}

			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator == (CAuthenticationInfoME a, CAuthenticationInfoME b)
		{
			bool r;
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
				// Equality is by value: two distinct instances with the same user name and
				// password compare equal.
				r = a.UserName() == b.UserName() && a.Password() == b.Password();
			}

			return r;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator != (CAuthenticationInfoME a, CAuthenticationInfoME b)
		{
			return !(a == b);
		}

		/// Clean up unmanaged code data.
		private void Dispose_Unmanaged()
		{
			native_clean_up();
		}

		public unsafe string UserName()
		{
			return CEncodingHelper.UTF8ToString(Module1.CAuthenticationInfo_UserName(this.m_pCAuthenticationInfo));
		}

		public unsafe string Password()
		{
			return CEncodingHelper.UTF8ToString(Module1.CAuthenticationInfo_Password(this.m_pCAuthenticationInfo));
		}

		public unsafe HeadLineNative.CAuthenticationInfo* NativeCAuthenticationInfo()
		{
			return this.m_pCAuthenticationInfo;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
		{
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
			// Dispose(true) has already deleted the native object, so the finalizer is told not to
			// run for this instance.
			System.GC.SuppressFinalize(this);
		} //Dispose
	}//class CAuthenticationInfoME
}
