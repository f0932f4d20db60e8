/*
 * Wraps a native private-resource pointer as a CObservableME, keeping the pointer and a flag
 * saying whether ownership was handed over. Explicit disposal and finalization both go through
 * native_clean_up. That method calls native_release with the flag and then clears the pointer.
 * Error queries are forwarded to native calls.
 */
namespace obveRa
{
	using System.Runtime.CompilerServices;
	using System.Runtime.ExceptionServices;
	using System.Security.Permissions;
	using Microsoft.VisualC;

	public partial class CPrivateResourceME : CObservableME
	{
		/// <summary>
		/// Passed to native_release during cleanup, so the native side can decide what to free.
		/// </summary>
		private bool m_bOwnerShipTransferred;

		private unsafe HeadLineNative.CPrivateResource* m_pCPrivateResource;

		/// <summary>
		/// Private and returns this unchanged; no fields are copied.
		/// </summary>
		[SpecialName]
		private CPrivateResourceME op_Assign(CPrivateResourceME r)
		{
			return this;
		}

		/// <summary>
		/// Passes 0L to the base and sets no fields, so both fields stay at their defaults.
		/// </summary>
		private unsafe CPrivateResourceME(CPrivateResourceME r) : base(0L)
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
					// In finally so that base disposal still runs if native cleanup throws.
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
    public unsafe partial class CPrivateResourceME
    {
        public CPrivateResourceME(HeadLineNative.CPrivateResource* pCPrivateResource, bool bOwnerShipTransferred)
            : base((HeadLineNative.CObservable*)pCPrivateResource)
        {
            m_pCPrivateResource = pCPrivateResource;
            m_bOwnerShipTransferred = bOwnerShipTransferred;
        }

        private void native_clean_up()
        {
            native_release(m_bOwnerShipTransferred);
            // Cleared after release so this wrapper keeps no pointer to freed memory.
            m_pCPrivateResource = null;
        }

        public override bool IsError() { return native_IsError(); }

        public override string ErrorMessage() { return native_ErrorMessage(); }
    }
}
