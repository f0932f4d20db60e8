/*
 * Wraps a native daldatra.CBaseWireInfoList pointer and forwards each count, lookup and
 * include-flag call to it. Elements come back as new CBaseWireInfoME wrappers. Dispose and the
 * finalizer both route through Dispose(bool), which picks the release routine for that path.
 */
using obveRa;
using System;

namespace obveRa
{
	public partial class CBaseWireInfoListME : IDisposable
	{
		/// <summary>
		/// Stays null until it is set. Every forwarding method dereferences it, so it must point at
		/// a live native list first.
		/// </summary>
		unsafe daldatra.CBaseWireInfoList* m_pCBaseWireInfoList = null;
		#region Constructor and Destructor
		private CBaseWireInfoListME()
		{
		}

		/// <summary>
		/// Copies the native list value from r into this wrapper's own native object, so both
		/// pointers must be valid. Self-assignment is skipped, and the method returns this so calls
		/// can be chained.
		/// </summary>
		public unsafe CBaseWireInfoListME op_Assign(CBaseWireInfoListME r)
		{
			if ( r != this )
			{
				*m_pCBaseWireInfoList = *r.m_pCBaseWireInfoList;
			}
			return this;
		}
		#endregion
		#region Properties
		public unsafe int GetBaseWireInfoCount()
		{
			return m_pCBaseWireInfoList->GetBaseWireInfoCount();
		}


		public unsafe CBaseWireInfoME GetBaseWireInfoByIndex( int nIndex )
		{
			// Each call builds a new wrapper around the native element for nIndex.
			return new CBaseWireInfoME( m_pCBaseWireInfoList->GetBaseWireInfoByIndex( nIndex ) );
		}

		public unsafe void SetAllWires( bool bInclusive )
                {
                        m_pCBaseWireInfoList->SetAllWires(bInclusive);
                }

                public unsafe bool IsAllWiresIncluded()
                {
                        return m_pCBaseWireInfoList->IsAllWiresIncluded();
     		}

                public unsafe void ToggleInclude(CWireInfoME WireInfo)
                {
                        // Passes the native pointer held by WireInfo, so WireInfo must not be
                        // null.
                        m_pCBaseWireInfoList->ToggleInclude(WireInfo.NativeCWireInfo());
                }
		#endregion
		#region IDisposable
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing
			)
		{
			// True comes from Dispose() and false from the finalizer, which selects
			// ReleaseOnDispose or ReleaseOnFinalize.
			if (disposing)
			{
				ReleaseOnDispose();
			}
			else
			{
				ReleaseOnFinalize();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Stops the finalizer from running Dispose(false) after the release has already
			// happened.
			GC.SuppressFinalize(this);
		}

		~CBaseWireInfoListME()
		{
			Dispose(false);
		}
		#endregion
	}
}
