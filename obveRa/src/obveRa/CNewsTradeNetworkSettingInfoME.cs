/*
 * Wraps a native network-settings record holding the server address, a proxy address, proxy
 * credentials and a proxy type. The record is built either from those four parts or from another
 * native record. Its getters return new CInetAddrME and CAuthenticationInfoME wrappers. Its
 * setters and op_Assign write into the one native record that this wrapper deletes on Dispose or
 * finalization.
 */
using System;
using System.Runtime.ExceptionServices;
using HeadLineNative;

namespace obveRa
{
    public unsafe partial class CNewsTradeNetworkSettingInfoME : IDisposable 
    {
        //Constructors and Destructor
        //*****************************************
        private CNewsTradeNetworkSettingInfoME()
        {
        }
        //*****************************************
        /// <summary>
        /// The server to connect to and, when proxyType is not empty, the proxy to go through.
        /// </summary>
        public CNewsTradeNetworkSettingInfoME(CInetAddrME serverAddr, CInetAddrME proxyAddr, CAuthenticationInfoME proxyAuthInfo, string proxyType)
        {
            // None of the three wrappers may be null, since each one's native pointer is read. The
            // proxy address and credentials are required here even alongside an empty proxyType.
            m_pCNewsTradeNetworkSettingInfo = INativeMethods.new_CNewsTradeNetworkSettingInfo(serverAddr.NativeCInetAddr(),
                proxyAddr.NativeCInetAddr(), proxyAuthInfo.NativeCAuthenticationInfo(), proxyType);
        }
        //*****************************************
        public CNewsTradeNetworkSettingInfoME(CNewsTradeNetworkSettingInfo* r)
        {
            // Builds this wrapper's own native record from r; r itself is not deleted by this
            // wrapper.
            m_pCNewsTradeNetworkSettingInfo = INativeMethods.new_CNewsTradeNetworkSettingInfo(r);
        }
        //*****************************************
        public CInetAddrME ServerInetAddr()
        {
            // Each call returns a new CInetAddrME over the native server address.
            return new CInetAddrME(INativeMethods.getServerInetAddr(m_pCNewsTradeNetworkSettingInfo));
        }
        //*****************************************
        private void native_clean_up()
        {
            INativeMethods.delete(m_pCNewsTradeNetworkSettingInfo, 0);
            // Clearing the field after the delete leaves no pointer to the freed record.
            m_pCNewsTradeNetworkSettingInfo = null;
        }
        //*****************************************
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
        //*****************************************
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        //*****************************************
        ~CNewsTradeNetworkSettingInfoME()
        {
            Dispose(false);
        }
        //*****************************************
        public  CNewsTradeNetworkSettingInfoME  op_Assign(CNewsTradeNetworkSettingInfoME r)
        {
            // Skips the assign when r is this wrapper. Otherwise r's native record is copied into
            // this one's.
            if (r != this)
                INativeMethods.assign_CNewsTradeNetworkSettingInfo(m_pCNewsTradeNetworkSettingInfo,r.m_pCNewsTradeNetworkSettingInfo);	
            return this;
        }
        //*****************************************
        public void ProxyInetAddr(CInetAddrME addr)
        {
            // This overload sets the proxy address, and the bool overload below reads it. addr
            // must not be null.
            INativeMethods.setProxyInetAddr(m_pCNewsTradeNetworkSettingInfo,addr.NativeCInetAddr());	
        }

        //*****************************************
        public CInetAddrME ProxyInetAddr(bool bResolveDNS)
        {
            // bResolveDNS goes to the native getter unchanged, and each call builds a new address
            // wrapper.
            CInetAddrME addr = new CInetAddrME((INativeMethods.getProxyInetAddr(m_pCNewsTradeNetworkSettingInfo,bResolveDNS)));
            return addr;
        }

        //*****************************************
        public CAuthenticationInfoME ProxyAuthInfo
        { 
            get {
                // Each read gives a new wrapper. The setter reads value's native pointer, so value
                // must not be null.
                return new CAuthenticationInfoME(INativeMethods.getProxyAuthInfo(m_pCNewsTradeNetworkSettingInfo));
            }
            set {
                INativeMethods.setProxyAuthInfo(m_pCNewsTradeNetworkSettingInfo,value.NativeCAuthenticationInfo());
            }
        }
        //*****************************************
        public  string ProxyProtocolName
        {
            get {
                IntPtr rI = INativeMethods.get_ProxyProtocolName(m_pCNewsTradeNetworkSettingInfo);	
                // Decodes the UTF-8 name on every read into a new string.
                return CEncodingHelper.UTF8ToString((rI != IntPtr.Zero) ? rI : IntPtr.Zero);
            }
        }
        public bool IsProxy()
        {
            return (INativeMethods.IsProxy(m_pCNewsTradeNetworkSettingInfo));
        }

        public CNewsTradeNetworkSettingInfo* NativeCNewsTradeNetworkSettingInfo()
        {
            // The pointer stays owned by this wrapper and is null after Dispose.
            return m_pCNewsTradeNetworkSettingInfo;	
        }
        //Data
        //*********** members: ***********
        private  CNewsTradeNetworkSettingInfo* m_pCNewsTradeNetworkSettingInfo;
    }
}
