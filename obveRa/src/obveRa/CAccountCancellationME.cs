/*
 * Wraps a native CAccountCancellation pointer for managed code. The public constructor hands the
 * pointer to the CObservableME base and keeps a typed copy plus an ownership flag. Disposal and
 * finalization both end in native_clean_up, which passes that flag to native_release and then
 * clears the pointer. IsError and ErrorMessage forward to native calls.
 */
namespace obveRa
{
	using System.Runtime.CompilerServices;
	using System.Runtime.ExceptionServices;
	using System.Security.Permissions;
	using Microsoft.VisualC;

	public partial class CAccountCancellationME : CObservableME
	{
		/// <summary>
		/// Set only by the public constructor and passed unchanged to native_release during
		/// cleanup.
		/// </summary>
		private bool m_bOwnerShipTransferred;

		/// <summary>
		/// Raw native pointer; its lifetime ends through native_clean_up from either dispose path.
		/// </summary>
		private unsafe HeadLineNative.CAccountCancellation* m_pCAccountCancellation;

		/// <summary>
		/// Assignment returns this and copies nothing from r.
		/// </summary>
		[SpecialName]
		private CAccountCancellationME op_Assign(CAccountCancellationME r)
		{
			return this;
		}

		/// <summary>
		/// Passes 0L to the base and leaves both fields at their defaults: false and a null
		/// pointer.
		/// </summary>
		private unsafe CAccountCancellationME(CAccountCancellationME r) : base(0L)
		{
		}

		private void CleanUpOnDispose()
		{
			native_clean_up();
		}

		private void CleanUpOnFinalize()
		{
			native_clean_up();
		}

		/// <summary>
		/// The finally blocks guarantee base.Dispose runs with the same flag even when
		/// native_clean_up throws.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					CleanUpOnDispose();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					CleanUpOnFinalize();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}

namespace obveRa
{
    public unsafe partial class CAccountCancellationME
    {
        /// <summary>
        /// The same address goes to the base as a CObservable pointer and is also kept here as the
        /// typed pointer.
        /// </summary>
        public CAccountCancellationME(HeadLineNative.CAccountCancellation* pCAccountCancellation, bool bOwnerShipTransferred)
            : base((HeadLineNative.CObservable*)pCAccountCancellation)
        {
            m_pCAccountCancellation = pCAccountCancellation;
            m_bOwnerShipTransferred = bOwnerShipTransferred;
        }

        private void native_clean_up()
        {
            native_release(m_bOwnerShipTransferred);
            // Cleared after release so the field no longer holds the released address.
            m_pCAccountCancellation = null;
        }

        /// <summary>
        /// Overrides the base query and defers to the native-side check.
        /// </summary>
        public override bool IsError() { return native_IsError(); }

        public override string ErrorMessage() { return native_ErrorMessage(); }
    }
}
