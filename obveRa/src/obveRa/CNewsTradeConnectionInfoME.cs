/*
 * Wraps a native connection record made of an authentication record and network settings. Every
 * constructor makes a new native record of its own: from an existing record, from another wrapper,
 * or from an auth wrapper and a settings wrapper. Dispose or the finalizer deletes that record.
 * The two properties hand out new wrappers on read and write into the native record on set.
 */
using System;
using System.Runtime.ExceptionServices;
using HeadLineNative;

namespace obveRa
{
    public unsafe class CNewsTradeConnectionInfoME : IDisposable 
    {
        //Constructors and Destructor
        private CNewsTradeConnectionInfoME()
        {
        }
        public CNewsTradeConnectionInfoME(CNewsTradeConnectionInfo* rCNewsTradeConnectionInfo)
        {
            // Copies the caller's native object, so this wrapper never shares or frees the
            // caller's memory.
            m_pCNewsTradeConnectionInfo = INativeMethods.new_CNewsTradeConnectionInfo(rCNewsTradeConnectionInfo);
        }
        /// <summary>
        /// r must not be null; its native record is the source for a new one owned by this wrapper.
        /// </summary>
        public CNewsTradeConnectionInfoME(CNewsTradeConnectionInfoME r)
        {
            m_pCNewsTradeConnectionInfo = INativeMethods.new_CNewsTradeConnectionInfo(r.m_pCNewsTradeConnectionInfo);
        }
        public CNewsTradeConnectionInfoME(
               CNewsTradeAuthInfoME             NewsTradeAuthInfo,
               CNewsTradeNetworkSettingInfoME   NetworkSettingInfo
            )
        {
            // Both arguments must be non-null, because their native pointers are read here.
            m_pCNewsTradeConnectionInfo = INativeMethods.new_CNewsTradeConnectionInfo(
                    NewsTradeAuthInfo.NativeCNewsTradeAuthInfo(),
                    NetworkSettingInfo.NativeCNewsTradeNetworkSettingInfo()
                );
        }
        //*****************************************
        public CNewsTradeAuthInfoME NewsTradeAuthInfo
        {
            get {
            
                // Each read wraps the native auth record in a new CNewsTradeAuthInfoME, which
                // creates its own native record from it and deletes only that one when disposed.
                // Set the property to write changes back.
                return   new CNewsTradeAuthInfoME(INativeMethods.getNewsTradeAuthInfo(m_pCNewsTradeConnectionInfo));
            }
            set {
                // value must not be null, since its native pointer is read.
                INativeMethods.setNewsTradeAuthInfo(m_pCNewsTradeConnectionInfo, value.NativeCNewsTradeAuthInfo());
            }
        }
        //*****************************************
        public CNewsTradeNetworkSettingInfoME NewsTradeNetworkSettingInfo
        {
            get {
                return  new CNewsTradeNetworkSettingInfoME(INativeMethods.getNewsTradeNetworkSettingInfo(m_pCNewsTradeConnectionInfo));
            }
            set {
                // Assigns the new settings into the connection's existing settings object, fetched
                // through the native getter, rather than replacing any pointer.
                INativeMethods.assign_CNewsTradeNetworkSettingInfo(
                    INativeMethods.getNewsTradeNetworkSettingInfo(m_pCNewsTradeConnectionInfo)
                    ,value.NativeCNewsTradeNetworkSettingInfo());
            }
        }

        public CNewsTradeConnectionInfo* NativeCNewsTradeConnectionInfo()
        {
            return m_pCNewsTradeConnectionInfo;	
        }
        //*****************************************
        public CNewsTradeConnectionInfoME  op_Assign(CNewsTradeConnectionInfoME r)
        {
            // Skips the assign when r is this wrapper. Otherwise r's native record is copied into
            // this one's.
            if (r != this)
                INativeMethods.assign_CNewsTradeConnectionInfo(m_pCNewsTradeConnectionInfo,r.m_pCNewsTradeConnectionInfo);	
            return this;
        }
        private void native_clean_up()
        {

            if (m_pCNewsTradeConnectionInfo != null)
            {
                // The null check lets a second Dispose pass without calling delete again.
                INativeMethods.delete(m_pCNewsTradeConnectionInfo,1);
            }
            m_pCNewsTradeConnectionInfo = null;
        }


        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both branches run the same cleanup, so the record is freed by Dispose or by the
            // finalizer.
            if (disposing)
            {
                native_clean_up();
            }
            else
            {
                native_clean_up();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Keeps the finalizer from running the cleanup again after Dispose.
            GC.SuppressFinalize(this);
        }

        ~CNewsTradeConnectionInfoME()
        {
            Dispose(false);
        }

        //Data
        private CNewsTradeConnectionInfo* m_pCNewsTradeConnectionInfo;
    }
}
