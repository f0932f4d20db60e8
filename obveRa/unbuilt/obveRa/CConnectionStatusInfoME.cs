/*
 * Wraps a native connection-status record and exposes its connected and final flags, its
 * description as a managed string, and its network settings. ReturnValue lives only on the managed
 * side. A status handler sets it, and CCxnStatusCrossDomainBridge.Handle passes it back to the
 * native caller.
 */
using obveRa;
using System;

namespace obveRa
{
	public partial class CConnectionStatusInfoME : IDisposable
	{
		/// <summary>
		/// Every property getter dereferences this pointer, so it must point at a live native
		/// status record.
		/// </summary>
		unsafe daldatra.CConnectionStatusInfo* m_pCConnectionStatusInfo = null;
		/// <summary>
		/// Starts at 0 and changes only through the ReturnValue setter. It is never written into
		/// the native record.
		/// </summary>
		int m_nReturnValue = 0;
		#region Constructor and Destructor
		private CConnectionStatusInfoME()
		{
		}

		/// <summary>
		/// Copies the native status value from r into this wrapper's native object, skipping
		/// self-assignment, and returns this.
		/// </summary>
		public unsafe CConnectionStatusInfoME op_Assign(CConnectionStatusInfoME r)
                {
                        if (r != this)
                        {
                                *m_pCConnectionStatusInfo = *r.m_pCConnectionStatusInfo;
                        }
                        return this;
                }
		#endregion
		#region Properties
		public unsafe bool Connected
                {
                        get
                        {
                                return m_pCConnectionStatusInfo->Connected();
                        }
                }

                public unsafe bool Final
                {
                        get
                        {
                                return m_pCConnectionStatusInfo->Final();
                        }
                }

                public unsafe string StatusDescription
                {
                        get
                        {
                                // Decodes the native UTF-8 text on every read, so each get
                                // produces a new string.
                                return CEncodingHelper.UTF8ToString(m_pCConnectionStatusInfo->StatusDescription());
                        }
                }

                public int ReturnValue
                {
                        get
                        {
                                return m_nReturnValue;
                        }
                        set
                        {
                                m_nReturnValue = value;
                        }
                }

                public unsafe CNewsTradeNetworkSettingInfoME NetworkSettingsInfo
                {
                        get
                        {
                                // Casts the pointer returned by NetworkSettingInfo to the settings
                                // type and wraps it in a new object on each read.
                                return new CNewsTradeNetworkSettingInfoME((daldatra.CNewsTradeNetworkSettingInfo*)m_pCConnectionStatusInfo->NetworkSettingInfo());
                        }
                }



		/// <summary>
		/// Returns the stored pointer itself, so changes made through it show up in this wrapper's
		/// native record.
		/// </summary>
		public unsafe daldatra.CConnectionStatusInfo* NativeCConnectionStatusInfo()
                {
                        return m_pCConnectionStatusInfo;
                }
		#endregion
		#region IDisposable
		public void Dispose()
		{
			Dispose(true);
			// Suppresses finalization once Dispose(true) has released the object.
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
