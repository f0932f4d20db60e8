// Natives of historic search and dates (issue 5): NotImplementedException until then.
using System;
using System.Collections.Generic;
using HeadLineNative;

namespace HeadLineNative
{
    public static unsafe partial class INativeMethods
    {
        // CDateTime
        public static CDateTime* new_CDateTime(bool bBeginningOfTheDay) { throw Later.Job("CDateTime"); }
        public static void assign_CDateTime(CDateTime* l, CDateTime* r) { throw Later.Job("CDateTime"); }
        public static bool greather_than(CDateTime* l, CDateTime* r) { throw Later.Job("CDateTime"); }
        public static bool greather_thanEqual(CDateTime* l, CDateTime* r) { throw Later.Job("CDateTime"); }
        public static bool less_than(CDateTime* l, CDateTime* r) { throw Later.Job("CDateTime"); }
        public static bool less_thanEqual(CDateTime* l, CDateTime* r) { throw Later.Job("CDateTime"); }
        public static bool equal(CDateTime* l, CDateTime* r) { throw Later.Job("CDateTime"); }
        public static bool not_equal(CDateTime* l, CDateTime* r) { throw Later.Job("CDateTime"); }
        public static uint get_year(CDateTime* p) { throw Later.Job("CDateTime"); }
        public static void set_year(CDateTime* p, uint v) { throw Later.Job("CDateTime"); }
        public static uint get_month(CDateTime* p) { throw Later.Job("CDateTime"); }
        public static void set_month(CDateTime* p, uint v) { throw Later.Job("CDateTime"); }
        public static uint get_day(CDateTime* p) { throw Later.Job("CDateTime"); }
        public static void set_day(CDateTime* p, uint v) { throw Later.Job("CDateTime"); }
        public static uint get_hour(CDateTime* p) { throw Later.Job("CDateTime"); }
        public static void set_hour(CDateTime* p, uint v) { throw Later.Job("CDateTime"); }
        public static uint get_minute(CDateTime* p) { throw Later.Job("CDateTime"); }
        public static void set_minute(CDateTime* p, uint v) { throw Later.Job("CDateTime"); }
        public static uint get_second(CDateTime* p) { throw Later.Job("CDateTime"); }
        public static void set_second(CDateTime* p, uint v) { throw Later.Job("CDateTime"); }
        public static bool OffSet3(CDateTime* p, int h, int m, int s) { throw Later.Job("CDateTime"); }
        public static bool OffSet2(CDateTime* p, int m, int s) { throw Later.Job("CDateTime"); }
        public static bool OffSet1(CDateTime* p, int s) { throw Later.Job("CDateTime"); }

    }
}

internal static unsafe partial class Module1
{
	internal static CHistoricSearch* MakeHistoricSearchObject(CNewsTrade* p) { return MakeObservable<CHistoricSearch>(p); }
}
