// Natives of lookups, code lists and wires (issue 8): NotImplementedException until then.
using System;
using System.Collections.Generic;
using HeadLineNative;

namespace HeadLineNative
{
    public unsafe partial struct CTickerSymbolLookup
    {
        internal IntPtr h;
        public struct ICompanyRecord { internal IntPtr h; }
    }

    public static unsafe partial class INativeMethods
    {
        // CBaseWireInfoList
        public static void assign_CBaseWireInfoList(CBaseWireInfoList* l, CBaseWireInfoList* r) { throw Later.Job("CBaseWireInfoList"); }
        public static int GetBaseWireInfoCount(CBaseWireInfoList* p) { throw Later.Job("CBaseWireInfoList"); }
        public static CBaseWireInfo* GetBaseWireInfoByIndex(CBaseWireInfoList* p, int n) { throw Later.Job("CBaseWireInfoList"); }
        public static void SetAllWires(CBaseWireInfoList* p, bool b) { throw Later.Job("CBaseWireInfoList"); }
        public static bool IsAllWiresIncluded(CBaseWireInfoList* p) { throw Later.Job("CBaseWireInfoList"); }
        public static void ToggleInclude(CBaseWireInfoList* p, CWireInfo* w) { throw Later.Job("CBaseWireInfoList"); }

        // CTopicCode
        public static CTopicCode* new_CTopicCode(CTopicCode* r) { throw Later.Job("CTopicCode"); }
    
    }
}

internal static unsafe partial class Module1
{
	internal static CTickerSymbolLookup* MakeTickerSymbolLookupObject(CNewsTrade* p) { return MakeObservable<CTickerSymbolLookup>(p); }
	internal static CCodeListLookup* MakeCodeListLookupObject(CNewsTrade* p) { return MakeObservable<CCodeListLookup>(p); }
    // CWireInfo, CBaseWireInfo
    internal static bool ajn(CWireInfo* p) { throw Later.Job("CWireInfo"); }
    internal static Std.NativeString* ajo(CWireInfo* p) { throw Later.Job("CWireInfo"); }
    internal static Std.NativeString* ajp(CWireInfo* p) { throw Later.Job("CWireInfo"); }
    internal static Std.NativeString* ajq(CWireInfo* p) { throw Later.Job("CWireInfo"); }
    internal static Std.NativeString* ajr(CWireInfo* p) { throw Later.Job("CWireInfo"); }
    internal static Std.NativeString* ajs(CWireInfo* p) { throw Later.Job("CWireInfo"); }
    internal static bool ajv(CWireInfo* p) { throw Later.Job("CWireInfo"); }
    internal static Std.NativeString* ajw(CWireInfo* p) { throw Later.Job("CWireInfo"); }
    internal static bool ajx(CWireInfo* p) { throw Later.Job("CWireInfo"); }
    internal static int amo(CBaseWireInfo* p) { throw Later.Job("CBaseWireInfo"); }
    internal static CWireInfo* amp(CBaseWireInfo* p, int n) { throw Later.Job("CBaseWireInfo"); }
    internal static CBaseWireInfoList* GetEntitledWireList(CNewsTrade* p, bool alphabetized) { throw Later.Job("CBaseWireInfoList"); }

}
