/*
 * Owns a native CNewsTradeConnectionInfo held in unmanaged memory from Marshal.AllocHGlobal. Each
 * public constructor builds a native value from a pointer, from another wrapper, or from auth plus
 * network settings, then copies it into a fresh block. Properties read and write the auth and
 * network parts of that block. Every release path calls Destroy, frees the block and nulls the
 * pointer, so a second release does nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace obveRa
{
    public class CNewsTradeConnectionInfoME : IDisposable
    {
        /// <summary>
        /// Null until a public constructor sets it. The private default constructor leaves it null.
        /// </summary>
        unsafe daldatra.CNewsTradeConnectionInfo* m_pCNewsTradeConnectionInfo = null;

        #region Constructor and Destructor
        private CNewsTradeConnectionInfoME()
        {
        }
        
        /// <summary>
        /// The native value built from the given pointer goes into a new block that this wrapper
        /// owns.
        /// </summary>
        public unsafe CNewsTradeConnectionInfoME(daldatra.CNewsTradeConnectionInfo* rCNewsTradeConnectionInfo)
        {
            m_pCNewsTradeConnectionInfo = AllocateNative(new daldatra.CNewsTradeConnectionInfo( rCNewsTradeConnectionInfo ));
        }
        /// <summary>
        /// Builds from r's native object, so r must be non-null and not yet disposed.
        /// </summary>
        public unsafe CNewsTradeConnectionInfoME(CNewsTradeConnectionInfoME r)
        {
            m_pCNewsTradeConnectionInfo = AllocateNative(new daldatra.CNewsTradeConnectionInfo( r.m_pCNewsTradeConnectionInfo ));
        }
        /// <summary>
        /// Both arguments must be non-null, because their native pointers are read to build the
        /// native connection info.
        /// </summary>
        public unsafe CNewsTradeConnectionInfoME(
               CNewsTradeAuthInfoME             NewsTradeAuthInfo,
               CNewsTradeNetworkSettingInfoME   NetworkSettingInfo
            )
        {
            m_pCNewsTradeConnectionInfo = AllocateNative(new daldatra.CNewsTradeConnectionInfo(
                    NewsTradeAuthInfo.NativeCNewsTradeAuthInfo(),
                    NetworkSettingInfo.NativeCNewsTradeNetworkSettingInfo()
                ));
        }

        /// <summary>
        /// Allocates exactly sizeof(CNewsTradeConnectionInfo) bytes and copies the struct into the
        /// block bit for bit. AllocHGlobal throws OutOfMemoryException if the allocation fails.
        /// </summary>
        private static unsafe daldatra.CNewsTradeConnectionInfo* AllocateNative(daldatra.CNewsTradeConnectionInfo info)
        {
            daldatra.CNewsTradeConnectionInfo* pCNewsTradeConnectionInfo = (daldatra.CNewsTradeConnectionInfo*)Marshal.AllocHGlobal(sizeof(daldatra.CNewsTradeConnectionInfo));
            *pCNewsTradeConnectionInfo = info;
            return pCNewsTradeConnectionInfo;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Copies r's native struct over this one bit for bit, skipping self-assignment, and
        /// returns this.
        /// </summary>
        public unsafe CNewsTradeConnectionInfoME op_Assign(CNewsTradeConnectionInfoME r)
        {
            if( r != this )
            {
                *m_pCNewsTradeConnectionInfo = *r.m_pCNewsTradeConnectionInfo;
            }
            return this;
        }
        #endregion

        #region Cleanup
        private unsafe void ReleaseOnDispose()
        {
            // The pointer is copied to a local and then cleared after the free. This way a second
            // call sees null and skips both Destroy and FreeHGlobal.
            daldatra.CNewsTradeConnectionInfo* pCNewsTradeConnectionInfo = m_pCNewsTradeConnectionInfo;
            if (pCNewsTradeConnectionInfo != null)
            {
                pCNewsTradeConnectionInfo->Destroy();
                Marshal.FreeHGlobal((IntPtr)pCNewsTradeConnectionInfo);
            }
            m_pCNewsTradeConnectionInfo = null;
        }

        /// <summary>
        /// Carries out the same steps as ReleaseOnDispose, in the same order, with Destroy before
        /// the memory is freed.
        /// </summary>
        private unsafe void ReleaseOnFinalize()
        {
            daldatra.CNewsTradeConnectionInfo* pCNewsTradeConnectionInfo = m_pCNewsTradeConnectionInfo;
            if (pCNewsTradeConnectionInfo != null)
            {
                pCNewsTradeConnectionInfo->Destroy();
                Marshal.FreeHGlobal((IntPtr)pCNewsTradeConnectionInfo);
            }
            m_pCNewsTradeConnectionInfo = null;
        }
        #endregion

        #region User code
        public unsafe CNewsTradeAuthInfoME NewsTradeAuthInfo
        {
            // Casts the native auth pointer and wraps it in a new object on every read.
            get { return new CNewsTradeAuthInfoME((daldatra.CNewsTradeAuthInfo*)m_pCNewsTradeConnectionInfo->GetNewsTradeAuthInfo()); }
            // Hands the native pointer of value to the native setter, so value must be non-null.
            set { m_pCNewsTradeConnectionInfo->SetNewsTradeAuthInfo((daldatra.CNewsTradeAuthInfo*)value.NativeCNewsTradeAuthInfo());}
        }

        public unsafe CNewsTradeNetworkSettingInfoME NewsTradeNetworkSettingInfo
        {
            get { return new CNewsTradeNetworkSettingInfoME( (daldatra.CNewsTradeNetworkSettingInfo*) m_pCNewsTradeConnectionInfo->GetNetworkSettingInfo()); }
            // Overwrites the native network-settings struct in place by bitwise copy, instead of
            // calling a native setter as the auth property does.
            set { *(daldatra.CNewsTradeNetworkSettingInfo*)m_pCNewsTradeConnectionInfo->GetNetworkSettingInfo() = *(daldatra.CNewsTradeNetworkSettingInfo*)(value.NativeCNewsTradeNetworkSettingInfo());}
        }

        public unsafe daldatra.CNewsTradeConnectionInfo* NativeCNewsTradeConnectionInfo()
        {
            return m_pCNewsTradeConnectionInfo;
        }

        private unsafe void native_clean_up()
        {
            daldatra.CNewsTradeConnectionInfo* pCNewsTradeConnectionInfo = m_pCNewsTradeConnectionInfo;
            if (pCNewsTradeConnectionInfo != null)
            {
                pCNewsTradeConnectionInfo->Destroy();
                Marshal.FreeHGlobal((IntPtr)pCNewsTradeConnectionInfo);
            }
            m_pCNewsTradeConnectionInfo = null;
        }
        #endregion



        #region IDisposable Members
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        unsafe protected virtual void Dispose(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing
            )
        {
            // The disposing branch repeats the release steps inline. The finalizer branch uses
            // ReleaseOnFinalize, and both leave the pointer null.
            if (disposing)
            {
                daldatra.CNewsTradeConnectionInfo* pCNewsTradeConnectionInfo = m_pCNewsTradeConnectionInfo;
                if (null != pCNewsTradeConnectionInfo)
                {
                    pCNewsTradeConnectionInfo->Destroy();
                    Marshal.FreeHGlobal((IntPtr)pCNewsTradeConnectionInfo);
                }
                m_pCNewsTradeConnectionInfo = null;
            }
            else
            {
                ReleaseOnFinalize();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Prevents a later Dispose(false). Even if it ran, the null pointer would make it a
            // no-op.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the native block if Dispose was never called.
        /// </summary>
        ~CNewsTradeConnectionInfoME()
        {
            Dispose(false);
        }
        #endregion
    }
}
