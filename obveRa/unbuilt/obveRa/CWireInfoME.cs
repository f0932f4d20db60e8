/*
 * Gives a read-only view of a native wire record through a pointer taken at construction. It does
 * not copy or free that record. Flag queries go straight to the native record. Each text field is
 * decoded from UTF-8 into a new string on every call. The class has no Dispose or finalizer, so
 * the record's lifetime is managed elsewhere. NativeCWireInfo hands the pointer back, for example
 * to CBaseWireInfoListME.ToggleInclude.
 */
namespace obveRa
{
    unsafe public class CWireInfoME
    {
        private unsafe daldatra.CWireInfo* m_pCWireInfo = null;


        #region Constructors
        private CWireInfoME()
        {
        }

        unsafe public CWireInfoME(
            daldatra.CWireInfo* pCWireInfo 
            )
        {
            // Stored as is. The constructor accepts null, but every query method dereferences this
            // pointer.
            m_pCWireInfo = pCWireInfo;
        }
        #endregion


        unsafe public bool IsSubWire()
        {
            return m_pCWireInfo->IsSubWire();
        }

        unsafe public string BaseWireID()
        {
            // The same UTF-8 decoding applies to each string accessor, so repeated calls build
            // separate strings.
            return CEncodingHelper.UTF8ToString( m_pCWireInfo->BaseWireID() );
        }


        unsafe public string SubWireID()
        {
            return CEncodingHelper.UTF8ToString( m_pCWireInfo->SubWireID() );
        }

        unsafe public string DisplayWireID()
        {
            return CEncodingHelper.UTF8ToString( m_pCWireInfo->DisplayWireID() );
        }

        unsafe public string WireDescription()
        {
            return CEncodingHelper.UTF8ToString( m_pCWireInfo->WireDescription() );
        }

        unsafe public string ProviderSvc()
        {
            return CEncodingHelper.UTF8ToString( m_pCWireInfo->ProviderSvc() );
        }


        unsafe public bool Entitled()
        {
            return m_pCWireInfo->Entitled();
        }

        unsafe public string ExtDisplayWireID()
        {
            return CEncodingHelper.UTF8ToString( m_pCWireInfo->ExtDisplayWireID() );
        }

        unsafe public bool GetInclude()
        {
            return m_pCWireInfo->GetInclude();
        }



        /// <summary>
        /// Returns the stored pointer unchanged, so a native call made with it acts on the very
        /// record this wrapper reads.
        /// </summary>
        public unsafe daldatra.CWireInfo* NativeCWireInfo()
        {
            return m_pCWireInfo;
        }

    }
}
