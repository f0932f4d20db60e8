/*
 * Wraps a native authentication record holding a user name, password, new password, application
 * name and version, session data and company name. The public constructors either build a new
 * native record from an existing one or fill a new one from strings. Any field a constructor omits
 * is passed as an empty string through the private ConstructorInit overloads. Each getter decodes
 * one UTF-8 field from the native record per call, and Dispose or the finalizer deletes the
 * record.
 */
using System;
using System.Runtime.ExceptionServices;
using HeadLineNative;

namespace obveRa
{
    public unsafe partial class CNewsTradeAuthInfoME : IDisposable 
    {
        //Constructors and Destructor
        //*****************************************
        private CNewsTradeAuthInfoME()
        {
        }
        //*****************************************
        public CNewsTradeAuthInfoME(CNewsTradeAuthInfo* r)
        {
            // Builds this wrapper's own native record from r, so r stays with its caller and this
            // wrapper deletes only its own.
            m_pCNewsTradeAuthInfo = INativeMethods.new_CNewsTradeAuthInfo(r);
        }
        //*****************************************
        private void ConstructorInit(string UserName, string Password, string NewPassword,
                                     string AppName, string AppVersion, string SessionData, string CompanyName)
        {
            // All seven strings go to the native constructor in this order. Every string-based
            // constructor ends up here.
            m_pCNewsTradeAuthInfo = INativeMethods.new_CNewsTradeAuthInfo(UserName, Password, NewPassword, AppName, AppVersion, SessionData, CompanyName);
        }
        //*****************************************
        private void ConstructorInit(string UserName, string Password, string NewPassword,
                                     string AppName, string AppVersion, string SessionData)
        {
            // CompanyName is passed as an empty string.
            ConstructorInit(UserName, Password, NewPassword, AppName, AppVersion, SessionData, "");
        }
        //*****************************************
        private void native_clean_up()
        {
            INativeMethods.delete(m_pCNewsTradeAuthInfo, 0);
            // Clearing the field after the delete leaves no pointer to the freed record.
            m_pCNewsTradeAuthInfo = null;
        }
        //*****************************************
        public CNewsTradeAuthInfoME(string UserName, string  Password, string NewPassword, 
                                    string AppName, string AppVersion, string SessionData, string CompanyName)
        {
            // Passes every field through unchanged.
            ConstructorInit(UserName,Password,NewPassword,AppName,AppVersion,SessionData,CompanyName);	
        }
        //*****************************************
        public CNewsTradeAuthInfoME(string UserName, string  Password, string NewPassword, 
                                    string AppName, string AppVersion, string CompanyName)
        {
            // With six strings, the sixth is taken as CompanyName and SessionData is passed empty.
            // No public six-string form sets SessionData instead.
            ConstructorInit(UserName,Password,NewPassword,AppName,AppVersion,"",CompanyName);	
        }
        //*****************************************
        public CNewsTradeAuthInfoME(string UserName, string  Password, string NewPassword, 
            string AppName, string AppVersion)
        {
            // Goes through the six-argument ConstructorInit, so both SessionData and CompanyName
            // end up as empty strings.
            ConstructorInit(UserName,Password,NewPassword,AppName,AppVersion,"");	
        }
        //*****************************************
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both branches run the same cleanup, so the record is deleted by Dispose or by the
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
            // Keeps the finalizer from deleting the record again after Dispose.
            GC.SuppressFinalize(this);
        }
        //*****************************************
        ~CNewsTradeAuthInfoME()
        {
            Dispose(false);
        }
        //*****************************************
        public CNewsTradeAuthInfoME  op_Assign(CNewsTradeAuthInfoME r)
        {
            // Skips the assign when r is this wrapper. Otherwise r's native record is copied into
            // this one's, and both pointers stay as they were.
            if (r != this)
                INativeMethods.assign_CNewsTradeAuthInfo(m_pCNewsTradeAuthInfo,r.m_pCNewsTradeAuthInfo);	
            return this;
        }
        //*****************************************
        public  string UserName()
        {
            // Each call reads the native field afresh and decodes it into a new string. The
            // getters below work the same way, each on its own field.
            IntPtr rI = INativeMethods.get_username(m_pCNewsTradeAuthInfo);	
            string S = CEncodingHelper.UTF8ToString((rI !=IntPtr.Zero) ? rI : IntPtr.Zero); 
            return S;

        }
        //*****************************************
        public  string Password()
        {
            IntPtr rI = INativeMethods.get_password(m_pCNewsTradeAuthInfo);	
            string S = CEncodingHelper.UTF8ToString((rI !=IntPtr.Zero) ? rI : IntPtr.Zero); 
            return S;

        }
        //*****************************************
        public string NewPassword()
        {
            IntPtr rI = INativeMethods.get_newpassword(m_pCNewsTradeAuthInfo);	
            string S = CEncodingHelper.UTF8ToString((rI !=IntPtr.Zero) ? rI : IntPtr.Zero);

            return S;

        }
        //*****************************************
        public string AppName()
        {
            IntPtr  rI  = INativeMethods.get_appname(m_pCNewsTradeAuthInfo);	
            string S= CEncodingHelper.UTF8ToString((rI !=IntPtr.Zero) ? rI : IntPtr.Zero); 
            return S;
        }
        //*****************************************
        public string AppVersion()
        {
            IntPtr rI = INativeMethods.get_appversion(m_pCNewsTradeAuthInfo);	
            string S= CEncodingHelper.UTF8ToString((rI !=IntPtr.Zero) ? rI : IntPtr.Zero); 
            return S;	
        }
        //*****************************************
        public  string CompanyName()
        {
            IntPtr rI = INativeMethods.get_companyName(m_pCNewsTradeAuthInfo);	
            string S = CEncodingHelper.UTF8ToString((rI !=IntPtr.Zero) ? rI : IntPtr.Zero); 
            return S;	
        }
        //*****************************************
        public CNewsTradeAuthInfo* NativeCNewsTradeAuthInfo()
        {
            // The pointer stays owned by this wrapper and is null after Dispose.
            return m_pCNewsTradeAuthInfo;	
        }
        //Data
        //*********** members: ***********
        private  CNewsTradeAuthInfo* m_pCNewsTradeAuthInfo;
    }
}
