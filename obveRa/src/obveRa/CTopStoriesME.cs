/*
 * Wraps a native top-stories pointer as a CObservableME and shares CPrivateResourceME's lifecycle.
 * The constructor stores the pointer and an ownership flag. Dispose, on either path, runs
 * native_clean_up and then base disposal. Headlines come from a native call that fills a managed
 * list.
 */
namespace obveRa
{
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using System.Runtime.ExceptionServices;
	using System.Security.Permissions;
	using Microsoft.VisualC;

	public partial class CTopStoriesME : CObservableME
	{
		private bool m_bOwnerShipTransferred;

		/// <summary>
		/// Passed to native_GetHeadLines, so headline reads must happen before cleanup sets it to
		/// null.
		/// </summary>
		private unsafe HeadLineNative.CTopStories* m_pCTopStories;

		[SpecialName]
		private CTopStoriesME op_Assign(CTopStoriesME r)
		{
			return this;
		}

		private unsafe CTopStoriesME(CTopStoriesME r) : base(0L)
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

		/// <summary>
		/// Builds a new list and has the native-backed overload fill it, so each call returns a
		/// separate list.
		/// </summary>
		public List<CHeadLineME> GetHeadLines()
		{
			List<CHeadLineME> list;
			list = new List<CHeadLineME>();
			GetHeadLines(list);
			return list;
		}
	}
}

namespace obveRa
{
    public unsafe partial class CTopStoriesME
    {
        public CTopStoriesME(HeadLineNative.CTopStories* pCTopStories, bool bOwnerShipTransferred)
            : base((HeadLineNative.CObservable*)pCTopStories)
        {
            m_pCTopStories = pCTopStories;
            m_bOwnerShipTransferred = bOwnerShipTransferred;
        }

        private void native_clean_up()
        {
            // Releases according to the ownership flag given at construction, then clears the
            // pointer.
            native_release(m_bOwnerShipTransferred);
            m_pCTopStories = null;
        }

        public override bool IsError() { return native_IsError(); }

        public override string ErrorMessage() { return native_ErrorMessage(); }

        /// <summary>
        /// Fills the caller's list through the native call using the stored pointer; nothing is
        /// added on the managed side.
        /// </summary>
        public void GetHeadLines(System.Collections.Generic.List<CHeadLineME> vHeadLines)
        {
            HeadLineNative.CTopStories.native_GetHeadLines(m_pCTopStories, vHeadLines);
        }
    }
}
