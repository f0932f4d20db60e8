/*
 * Holds a CNetStat pointer handed to the public constructor; unlike the observable wrappers it has
 * no base class, no Dispose and no member that reads the pointer.
 */
#pragma warning disable 1591

namespace obveRa {
using HeadLineNative;
//--------------------
using System.Runtime.ConstrainedExecution;
//--------------------

public unsafe class CNetStatME
{

        private CNetStat* m_pCNetStat;

        //--------------------
        private CNetStatME(CNetStatME r)
        {
        }

        public CNetStatME(CNetStat*  pCNetStat)
        {
                m_pCNetStat = pCNetStat;
        }

        private CNetStatME Assign(CNetStatME r)
        {
            return this;
        }
}
}
#pragma warning restore 1591
