/*
 * Wraps native wire-info pointers in managed objects, with each accessor passing the stored
 * pointer to a Module1 routine and decoding any returned native string through CEncodingHelper.
 * CBaseWireInfoME keeps its typed pointer alongside the cast one in the base class and hands out
 * sub-wires by index as new CWireInfoME wrappers. The wrappers only hold raw pointers, so the
 * native objects must outlive them.
 */
using HeadLineNative;

namespace obveRa;

public class CWireInfoME
{
    /// <summary>
    /// Not freed anywhere in this class.
    /// </summary>
    private unsafe CWireInfo* m_pCWireInfo;

    private CWireInfoME()
    {
    }

    public unsafe CWireInfoME(CWireInfo* pCWireInfo)
    {
        m_pCWireInfo = pCWireInfo;
    }

    public unsafe bool IsSubWire()
    {
        return Module1.CWireInfo_IsSubWire(m_pCWireInfo);
    }

    public unsafe string BaseWireID()
    {
        return CEncodingHelper.UTF8ToString(Module1.CWireInfo_BaseWireID(m_pCWireInfo));
    }

    public unsafe string SubWireID()
    {
        return CEncodingHelper.UTF8ToString(Module1.CWireInfo_SubWireID(m_pCWireInfo));
    }

    public unsafe string DisplayWireID()
    {
        return CEncodingHelper.UTF8ToString(Module1.CWireInfo_DisplayWireID(m_pCWireInfo));
    }

    public unsafe string WireDescription()
    {
        return CEncodingHelper.UTF8ToString(Module1.CWireInfo_WireDescription(m_pCWireInfo));
    }

    public unsafe string ProviderSvc()
    {
        return CEncodingHelper.UTF8ToString(Module1.CWireInfo_ProviderSvc(m_pCWireInfo));
    }

    public unsafe bool Entitled()
    {
        return Module1.CWireInfo_Entitled(m_pCWireInfo);
    }

    public unsafe string ExtDisplayWireID()
    {
        return CEncodingHelper.UTF8ToString(Module1.CWireInfo_ExtDisplayWireID(m_pCWireInfo));
    }

    public unsafe bool GetInclude()
    {
        return Module1.CWireInfo_GetInclude(m_pCWireInfo);
    }

    /// <summary>
    /// Hands back the raw pointer; no ownership passes with it.
    /// </summary>
    public unsafe CWireInfo* NativeCWireInfo()
    {
        return m_pCWireInfo;
    }
}

public class CBaseWireInfoME : CWireInfoME
{
    private unsafe CBaseWireInfo* m_pCBaseWireInfo;

    private unsafe CBaseWireInfoME() :
        base(null)
    {
    }

    /// <summary>
    /// The base wire is also its own wire entry, so the accessors inherited from CWireInfoME work
    /// on it.
    /// </summary>
    public unsafe CBaseWireInfoME(CBaseWireInfo* pCBaseWireInfo) :
        base((CWireInfo*)pCBaseWireInfo)
    {
        // Kept separately so the base-wire routines receive the typed pointer rather than the cast
        // one.
        m_pCBaseWireInfo = pCBaseWireInfo;
    }

    public unsafe int GetSubWireCount()
    {
        return Module1.CBaseWireInfo_GetSubWireCount(m_pCBaseWireInfo);
    }

    public unsafe CWireInfoME GetSubWireByIndex(int nIndex)
    {
        // Each call builds a new wrapper, so repeated calls with one index give distinct objects.
        return new CWireInfoME(Module1.CBaseWireInfo_GetSubWireByIndex(m_pCBaseWireInfo, nIndex));
    }
}
