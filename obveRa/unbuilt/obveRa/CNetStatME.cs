/*
 * Holds the daldatra.CNetStat pointer given to its public constructor and blocks copying through
 * private members. Nothing in this class frees that pointer.
 */
namespace obveRa
{
    //--------------------------------------------------------------------
    public class CNetStatME
    {
        private CNetStatME(CNetStatME r) {}
        unsafe public CNetStatME(daldatra.CNetStat *pCNetStat)
        { 
            m_pCNetStat = pCNetStat; 
        }

        [System.Runtime.CompilerServices.SpecialName]
        private CNetStatME op_Assign(CNetStatME r) {return this;}

        unsafe daldatra.CNetStat *m_pCNetStat = null;
    };
}
