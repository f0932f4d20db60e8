/*
 * Wraps a native date-time object that each constructor creates and that Dispose or the finalizer
 * deletes. The comparison operators, field properties and OffSet overloads all forward to
 * INativeMethods on that pointer, so every read reflects the native state at that moment.
 * ToDateTime assembles a System.DateTime from six separate property reads. The two formatting
 * helpers build on ToDateTime with invariant-culture patterns.
 */
using System;
using System.Runtime.ExceptionServices;
using HeadLineNative;

namespace obveRa
{
    /// <summary>
    /// Managed and Unmanaged wrapper for CDateTime 
    /// </summary>
    public unsafe class CDateTimeME : IDisposable 
    {
        public static  bool operator >(CDateTimeME lhs,CDateTimeME rhs)
        {
            // Both operands are dereferenced without a null check, so comparing with a null
            // CDateTimeME throws NullReferenceException. The same holds for all six operators, ==
            // and != included.
            return (INativeMethods.greather_than(lhs.m_pCDateTime,rhs.m_pCDateTime));
        }

        //*****************************************
        public static bool operator >=(CDateTimeME lhs,CDateTimeME rhs )
        {
            return (INativeMethods.greather_thanEqual(lhs.m_pCDateTime,rhs.m_pCDateTime));
        }

        //*****************************************
        public static bool operator < (CDateTimeME lhs,CDateTimeME rhs )
        {
            return (INativeMethods.less_than(lhs.m_pCDateTime,rhs.m_pCDateTime));
        }

        //*****************************************
        public static bool operator <=(CDateTimeME lhs,CDateTimeME rhs)
        {
            return (INativeMethods.less_thanEqual(lhs.m_pCDateTime,rhs.m_pCDateTime));
        }

        //*****************************************
        public static bool operator ==(CDateTimeME lhs,CDateTimeME rhs)
        {
            // Equality comes from the native comparison of the two values, not from references, so
            // two distinct wrappers holding the same time compare equal.
            return (INativeMethods.equal(lhs.m_pCDateTime,rhs.m_pCDateTime));
        }

        //*****************************************
        public static bool operator !=(CDateTimeME lhs,CDateTimeME rhs)
        {
            return (INativeMethods.not_equal(lhs.m_pCDateTime,rhs.m_pCDateTime));
        }
        //*****************************************
        public CDateTimeME(bool bBeginningOfTheDay)
        {
            // The flag goes to the native constructor unchanged.
            m_pCDateTime = INativeMethods.new_CDateTime(bBeginningOfTheDay);
        }
        //*****************************************
        public CDateTimeME(uint nYear, uint nMonth, uint nDay, uint hHour, uint nMinute)
        {
            // Seconds are set to 0 here. No constructor takes seconds, so set Second afterwards
            // when it is needed.
            m_pCDateTime = INativeMethods.new_CDateTime(nYear, nMonth, nDay, hHour, nMinute, 0);
        }
        //*****************************************
        public CDateTimeME op_Assign(CDateTime* r)
        {
            // Assigns the native value behind r into this wrapper's own object. The pointer r
            // itself is not kept or deleted by this wrapper.
            INativeMethods.assign_CDateTime(m_pCDateTime, r);
            return this;
        }
        //*****************************************
        private void native_clean_up()
        {
            // Clearing the field after the delete leaves this wrapper holding no pointer to the
            // freed object.
            INativeMethods.delete(m_pCDateTime,24);
            m_pCDateTime = null;
        }

        //*****************************************
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both branches run the same cleanup, so the native object is freed by Dispose or by
            // the finalizer.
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
            // Keeps the finalizer from deleting the native object a second time.
            GC.SuppressFinalize(this);
        }
        //*****************************************
        ~CDateTimeME()
        {
            Dispose(false);
        }
        //*****************************************
        public CDateTime* NativeCDateTime()
        {
            // The returned pointer still belongs to this wrapper; the caller must not delete it,
            // and it is null after Dispose.
            return m_pCDateTime;	
        }
        //*****************************************

        public uint Year
        {
            get {
                // Each property is a direct native get or set with no range check on this side, so
                // a value such as Month 13 reaches the native object as given.
                return INativeMethods.get_year(m_pCDateTime);
            }
            set {
                INativeMethods.set_year(m_pCDateTime,value);
            }
        }
        //*****************************************
        public uint Month
        {
            get {
                return INativeMethods.get_month(m_pCDateTime);
            }
            set {
                INativeMethods.set_month(m_pCDateTime,value);
            }
        }
        //*****************************************
        public uint Day
        {
            get {
                return INativeMethods.get_day(m_pCDateTime);
            }
            set {
                INativeMethods.set_day(m_pCDateTime,value);
            }
        }
        //*****************************************
        public uint Hour
        {
            get {
                return INativeMethods.get_hour(m_pCDateTime);
            }
            set {
                INativeMethods.set_hour(m_pCDateTime,value);
            }
        }
        //*****************************************
        public uint Minute
        {
            get {
                return INativeMethods.get_minute(m_pCDateTime);
            }
            set {
                INativeMethods.set_minute(m_pCDateTime,value);
            }
        }

        //*****************************************
        public uint Second
        {
            get {
                return INativeMethods.get_second(m_pCDateTime);
            }
            set {
                INativeMethods.set_second(m_pCDateTime,value);
            }
        }
        //*****************************************
        public bool OffSet(int nHours,int nMinutes,int nSeconds)
        {
            // Passes the hour, minute and second shift to the native object and returns its
            // result. The two- and one-argument overloads below do the same with fewer parts, and
            // negative values go through as ints.
            return (INativeMethods.OffSet3(m_pCDateTime,nHours,nMinutes,nSeconds));
        }

        //*****************************************
        public bool OffSet(int nMinutes ,int nSeconds)
        {
            return (INativeMethods.OffSet2(m_pCDateTime,nMinutes,nSeconds));
        }

        //*****************************************

        public bool OffSet(int nSeconds)
        {
            return (INativeMethods.OffSet1(m_pCDateTime,nSeconds));
        }
        //*****************************************
        public DateTime ToDateTime()
        {
            // Six separate native reads build the value. DateTime's constructor throws
            // ArgumentOutOfRangeException for any out-of-range part, such as Month 0 or Hour 24,
            // and the result has DateTimeKind.Unspecified.
            DateTime current=new DateTime((int)Year,
                (int)Month,
                (int)Day,
                (int)Hour,
                (int)Minute,
                (int)Second);
            return current;	
        }
        //*****************************************
        /// <summary>The time as "14:05".</summary>
        public string HourColonMinute()
        {
            // The invariant culture fixes the two-digit 24-hour pattern, so Hour 14 and Minute 5
            // give "14:05" whatever the thread's culture. Any exception from ToDateTime passes
            // through.
            return ToDateTime().ToString("HH:mm", System.Globalization.CultureInfo.InvariantCulture);
        }
        //*****************************************
        /// <summary>The date as "Dec 03".</summary>
        public string Month3CharDay()
        {
            // The invariant culture keeps the English month abbreviation whatever the current
            // culture, so Month 7 and Day 9 give "Jul 09".
            return ToDateTime().ToString("MMM dd", System.Globalization.CultureInfo.InvariantCulture);
        }
        //*****************************************
        //Data
        //*********** members: ***********
        private  CDateTime* m_pCDateTime;
    }//CDateTimeME.
}
