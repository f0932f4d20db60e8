/*
 * Wraps a native CNLogWriter pointer, sharing it with the CObservableME base and remembering an
 * ownership flag. Explicit dispose and finalization both reach native_clean_up, which releases
 * with that flag and then nulls the pointer. Error state and message come from native calls.
 */
namespace obveRa
{
	using System.Runtime.CompilerServices;
	using System.Runtime.ExceptionServices;
	using System.Security.Permissions;
	using Microsoft.VisualC;

	public partial class CNLogWriterME : CObservableME
	{
		/// <summary>
		/// Captured at construction and later handed to native_release.
		/// </summary>
		private bool m_bOwnerShipTransferred;

		/// <summary>
		/// Native writer pointer owned through the cleanup paths below.
		/// </summary>
		private unsafe HeadLineNative.CNLogWriter* m_pCNLogWriter;

		/// <summary>
		/// Returns this without taking any state from r.
		/// </summary>
		[SpecialName]
		private CNLogWriterME op_Assign(CNLogWriterME r)
		{
			return this;
		}

		/// <summary>
		/// Gives the base 0L and sets no fields, so m_pCNLogWriter stays null.
		/// </summary>
		private unsafe CNLogWriterME(CNLogWriterME r) : base(0L)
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
		/// disposing is true for explicit Dispose and false for finalization; each path calls its own
		/// cleanup, then base.Dispose in finally.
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
    public unsafe partial class CNLogWriterME
    {
        /// <summary>
        /// Casts the writer pointer for the base while storing the typed pointer and flag here.
        /// </summary>
        public CNLogWriterME(HeadLineNative.CNLogWriter* pCNLogWriter, bool bOwnerShipTransferred)
            : base((HeadLineNative.CObservable*)pCNLogWriter)
        {
            m_pCNLogWriter = pCNLogWriter;
            m_bOwnerShipTransferred = bOwnerShipTransferred;
        }

        private void native_clean_up()
        {
            native_release(m_bOwnerShipTransferred);
            // Nulling after release leaves no stale address in the field.
            m_pCNLogWriter = null;
        }

        public override bool IsError() { return native_IsError(); }

        public override string ErrorMessage() { return native_ErrorMessage(); }
    }
}
