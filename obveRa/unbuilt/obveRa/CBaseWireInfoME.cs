/*
 * Extends CWireInfoME with access to a base wire's sub-wires, which it reads through a native
 * daldatra.CBaseWireInfo pointer.
 */
namespace obveRa
{
    unsafe public class CBaseWireInfoME : CWireInfoME
    {
        private unsafe daldatra.CBaseWireInfo* m_pCBaseWireInfo = null;


        #region Constructors
        private CBaseWireInfoME()
            : base ( null )
        {
        }
        #endregion

        public unsafe int GetSubWireCount()
        {
            return m_pCBaseWireInfo->GetSubWireCount();
        }


        public unsafe CWireInfoME GetSubWireByIndex(int nIndex)
        {
            // Each sub-wire comes back as a plain CWireInfoME that stores the native pointer as
            // given, without copying the record.
            return new CWireInfoME(m_pCBaseWireInfo->GetSubWireByIndex(nIndex));
        }
    }
}
