/*
 * Holds its own native connection-status object, built from the one the native side passes in. It
 * exposes that object's connected and final flags, its UTF-8 status text and its network settings
 * as properties. CCxnStatusCrossDomainBridge creates one per status callback, runs the handlers on
 * it and then returns ReturnValue to the native caller, so handlers answer the callback by setting
 * that property. The native object is deleted on Dispose or finalization.
 */
using System;
using System.Runtime.ExceptionServices;
using HeadLineNative;


namespace obveRa
{
    public unsafe partial class CConnectionStatusInfoME : IDisposable 
    {
        /// <summary>
        /// The private parameterless constructor keeps outside callers from making a wrapper with
        /// no native object.
        /// </summary>
        private CConnectionStatusInfoME() {}

        /// <summary>
        /// Copies the native status, so the wrapper stays valid after the callback returns.
        /// </summary>
        public CConnectionStatusInfoME(CConnectionStatusInfo* rInfo)
        {
            m_pCConnectionStatusInfo = INativeMethods.new_CConnectionStatusInfo(rInfo);
        }

        private void native_clean_up()
        {
            INativeMethods.delete(m_pCConnectionStatusInfo, 0);
            // Clearing the field after the delete leaves no pointer to the freed status object.
            m_pCConnectionStatusInfo = null;
        }

        public CConnectionStatusInfoME  op_Assign(CConnectionStatusInfoME r)
        {
            // Skips the assign when r is this wrapper. Otherwise r's native status is copied into
            // this one's without changing either pointer.
            if (r != this)
                INativeMethods.assign_CConnectionStatusInfo(m_pCConnectionStatusInfo,r.m_pCConnectionStatusInfo);	
            return this;
        }

        ~CConnectionStatusInfoME()
        {
            // Calls native_clean_up directly instead of Dispose(false); the outcome is the same,
            // since both Dispose branches run it.
            native_clean_up();
        }
        //*****************************************
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                native_clean_up();
            }
            else
            {
                native_clean_up();
            }
        } //Dispose.

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        //Methods

        public bool Connected
        {
            get {
                return INativeMethods.isConnected(m_pCConnectionStatusInfo);
            }
        }	

        //********* property FINAL: ***********
        public  bool Final
        {
            get {
                return INativeMethods.isFinal(m_pCConnectionStatusInfo);
            }
        }

        //********* property StatusDescription ***********
        public string StatusDescription
        {
            get {
                IntPtr rI = INativeMethods.getStatusDescription(m_pCConnectionStatusInfo);
                // The native text is decoded from UTF-8 on every read, so each read yields a new
                // string.
                return  CEncodingHelper.UTF8ToString(rI);
            }
        }
        //********* property ReturnValue ***********
        public int ReturnValue
        {
            get {
                // Lives only in this managed field, never in the native object. It stays 0 until a
                // handler sets it, and CCxnStatusCrossDomainBridge.Handle returns it after all
                // handlers have run.
                return  m_nReturnValue; 
            }
            set {
                m_nReturnValue = value; 
            }
        }	


        public  CNewsTradeNetworkSettingInfoME NetworkSettingsInfo
        {
            get {
                // Each read builds a new settings wrapper, which deletes its own native object
                // when disposed, so callers should dispose what they read.
                return new CNewsTradeNetworkSettingInfoME(INativeMethods.getNetworkSettingsInfo(m_pCConnectionStatusInfo));	
            }
        }	

        public CConnectionStatusInfo* NativeCConnectionStatusInfo()
        {
            // The pointer stays owned by this wrapper and is null after Dispose.
            return m_pCConnectionStatusInfo;	
        }
        //Data
        private  CConnectionStatusInfo* m_pCConnectionStatusInfo;//CConnectionStatusInfo*
        private  int  m_nReturnValue;
    }
}
