/*
 * Wraps a native wire-information list that the caller hands over by pointer, and deletes that
 * list when the wrapper is disposed or finalized. Every query and change is one INativeMethods
 * call on that single pointer, so the wrapper keeps no managed copy of the list. This covers the
 * wire count, indexed items and which wires are included. Items come back as new CBaseWireInfoME
 * wrappers. The include and exclude calls all act on the one native list that every method here
 * shares.
 */
using System;
using System.Runtime.ExceptionServices;
using HeadLineNative;

namespace obveRa
{
    public unsafe partial class CBaseWireInfoListME : IDisposable 
    {
        //Constructors and Destructor
        private CBaseWireInfoListME() {}

        /// <summary>
        /// Stores the pointer as is, without copying it. native_clean_up later deletes it, so the
        /// caller gives up ownership and must not delete it or wrap it a second time.
        /// </summary>
        public CBaseWireInfoListME(CBaseWireInfoList* pCBaseWireInfoList)
        {
            m_pCBaseWireInfoList = pCBaseWireInfoList;
        }

        private void native_clean_up()
        {
            // Clearing the field after the delete leaves this wrapper holding no pointer to the
            // freed list.
            INativeMethods.delete(m_pCBaseWireInfoList, 0);
            m_pCBaseWireInfoList = null;
        }

        //*****************************************
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both branches run the same cleanup, so the list is deleted by an explicit Dispose or
            // by the finalizer, whichever comes first.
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
            // Keeps the finalizer from running the cleanup a second time after an explicit
            // Dispose.
            GC.SuppressFinalize(this);
        }
        //*****************************************
        ~CBaseWireInfoListME()
        {
            Dispose(false);
        }
        //*****************************************
        public CBaseWireInfoListME  op_Assign(CBaseWireInfoListME r)
        {
            // Skips the native assign when r is this same wrapper. Otherwise r's native list is
            // assigned into this one's, and both wrappers keep their own pointers.
            if (r != this)
                INativeMethods.assign_CBaseWireInfoList( m_pCBaseWireInfoList,r.m_pCBaseWireInfoList);	
            return this;
        }
        //*****************************************
        public int GetBaseWireInfoCount()
        {
            return (INativeMethods.GetBaseWireInfoCount(m_pCBaseWireInfoList));	
        }
        //*****************************************
        public CBaseWireInfoME GetBaseWireInfoByIndex(int nIndex)
        {
            // Each call builds a fresh CBaseWireInfoME around the native item. The valid range of
            // nIndex is set by the native list, and GetBaseWireInfoCount gives the count to loop
            // to.
            return new CBaseWireInfoME(INativeMethods.GetBaseWireInfoByIndex(
                m_pCBaseWireInfoList,
                nIndex
                ));	
        }

        //*****************************************
        public void SetAllWires(bool bInclusive)
        {
            // bInclusive is handed to the native list unchanged.
            INativeMethods.SetAllWires(m_pCBaseWireInfoList , bInclusive);	
        }
        //*****************************************
        public bool IsAllWiresIncluded()
        {
            return (INativeMethods.IsAllWiresIncluded(m_pCBaseWireInfoList));
        }
        public void ToggleInclude(CWireInfoME WireInfo)
        {
            // WireInfo must not be null, since its native pointer is read before the call.
            INativeMethods.ToggleInclude(m_pCBaseWireInfoList,WireInfo.NativeCWireInfo());	
        }

        /// <summary>Includes exactly the wires of the comma-separated codes ("DJ" a base wire, "DJ/EQ" a sub-wire).</summary>
        public void SetInclusiveWires(string codes) { INativeMethods.SetWires(m_pCBaseWireInfoList, codes, true); }
        /// <summary>Includes every wire but those of the comma-separated codes.</summary>
        public void SetExclusiveWires(string codes) { INativeMethods.SetWires(m_pCBaseWireInfoList, codes, false); }
        /// <summary>The included wires' codes, comma-separated: a base wire's own code when all of it is included.</summary>
        public string GetInclusiveWires() { return INativeMethods.GetWires(m_pCBaseWireInfoList, true); }
        /// <summary>The excluded wires' codes, comma-separated: a base wire's own code when all of it is excluded.</summary>
        public string GetExclusiveWires() { return INativeMethods.GetWires(m_pCBaseWireInfoList, false); }

        //Data
        //*********** members: ***********
        private  CBaseWireInfoList* m_pCBaseWireInfoList;// CBaseWireInfoList*
    }
}
