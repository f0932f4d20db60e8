/*
 * Wraps a daldatra.CDateTime value kept in a block from Marshal.AllocHGlobal. Each constructor
 * builds the value on the managed side, and AllocateNative copies it into that block. The Year to
 * Second properties, the OffSet overloads and ToDateTime all read or change the value through
 * m_pCDateTime, so each needs an instance that has not been disposed. Dispose(true) frees the
 * block inline, while the finalizer frees it through ReleaseOnFinalize. On either path the pointer
 * is then set to null.
 */
using obveRa;
using System;
using System.Runtime.InteropServices;

namespace obveRa
{
	/// <summary>
	/// Owns a native date-time on the unmanaged heap; the relational operators compare the native
	/// values, not the wrapper references.
	/// </summary>
	public class CDateTimeME : IDisposable
	{
		#region Constructors
		/// <summary>
		/// Null before a constructor assigns it and again after any release. Every property,
		/// operator and OffSet call dereferences it.
		/// </summary>
		unsafe private daldatra.CDateTime* m_pCDateTime = null;

		unsafe public CDateTimeME( System.DateTime dt, bool bBeginningOfTheDay )
		{ 
			// With the flag set, the time becomes 00:00:00; without it, 23:59:00. For example,
			// 2020-05-17 14:30 turns into 2020-05-17 23:59:00.
			if (true == bBeginningOfTheDay)
			{
				// DateTime keeps Year, Month and Day positive, so these uint casts never change a
				// value.
				m_pCDateTime = AllocateNative(new daldatra.CDateTime( (uint)dt.Year, (uint)dt.Month, (uint)dt.Day, 0, 0, 0 ));
			}
			else
			{
				m_pCDateTime = AllocateNative(new daldatra.CDateTime( (uint)dt.Year, (uint)dt.Month, (uint)dt.Day, 23, 59, 0 ));
			}
		}
		unsafe public CDateTimeME(System.DateTime dt)
		{ 
			// Sub-second precision of the DateTime is dropped.
			m_pCDateTime = AllocateNative(new daldatra.CDateTime( (uint)dt.Year, (uint)dt.Month, (uint)dt.Day, (uint)dt.Hour, (uint)dt.Minute, (uint)dt.Second ));
		}
		unsafe public CDateTimeME( int nDays, bool bBeginningOfTheDay )
		{ 
			m_pCDateTime = AllocateNative(new daldatra.CDateTime( nDays, bBeginningOfTheDay ));
		}
		/// <summary>
		/// The fields are passed on without checks here. If the native value ends up holding, say,
		/// month 13, ToDateTime throws when it rebuilds a DateTime.
		/// </summary>
		unsafe public CDateTimeME( uint nYear, uint nMonth, uint nDay, uint hHour, uint nMinute, uint nSecond )
		{ 
			m_pCDateTime = AllocateNative(new daldatra.CDateTime( nYear, nMonth, nDay, hHour, nMinute, nSecond ));
		}
		unsafe public CDateTimeME( uint nYear, uint nMonth, uint nDay, uint hHour, uint nMinute )
		{
			// Seconds are set to zero.
			m_pCDateTime = AllocateNative(new daldatra.CDateTime( nYear, nMonth, nDay, hHour, nMinute, 0 ));
		}
		unsafe public CDateTimeME( uint nHour, uint nMinute )
		{
			m_pCDateTime = AllocateNative(new daldatra.CDateTime( nHour, nMinute ));
		}
		unsafe public CDateTimeME( bool bBeginningOfTheDay )
		{
			m_pCDateTime = AllocateNative(new daldatra.CDateTime( bBeginningOfTheDay ));
		}

		/// <summary>
		/// Allocates exactly sizeof(CDateTime) bytes and copies the temporary struct into them, so
		/// the wrapper owns a block that must go back through Marshal.FreeHGlobal. AllocHGlobal
		/// throws OutOfMemoryException when it cannot allocate.
		/// </summary>
		unsafe private static daldatra.CDateTime* AllocateNative( daldatra.CDateTime dateTime )
		{
			daldatra.CDateTime* pCDateTime = (daldatra.CDateTime*)Marshal.AllocHGlobal( sizeof(daldatra.CDateTime) );
			*pCDateTime = dateTime;
			return pCDateTime;
		}
		#endregion
		#region Relational operators	
		unsafe public static bool operator>(
			CDateTimeME lhs,
			CDateTimeME rhs
			)
		{
			// Each operator dereferences both native pointers, so neither operand can be null or
			// disposed.
			return ( *lhs.m_pCDateTime > *rhs.m_pCDateTime ) ? (true) : (false);
		}

		unsafe public static bool operator>=(
			CDateTimeME lhs,
			CDateTimeME rhs
			)
		{
			return ( *lhs.m_pCDateTime >= *rhs.m_pCDateTime ) ? (true) : (false);
		}

		unsafe public static bool operator<(
			CDateTimeME lhs,
			CDateTimeME rhs
			)
		{
			return ( *lhs.m_pCDateTime < *rhs.m_pCDateTime ) ? (true) : (false);
		}

		unsafe public static bool operator<=(
			CDateTimeME lhs,
			CDateTimeME rhs
			)
		{
			return ( *lhs.m_pCDateTime <= *rhs.m_pCDateTime ) ? (true) : (false);
		}

		unsafe public static bool operator==(
			CDateTimeME lhs,
			CDateTimeME rhs
			)
		{
			return ( *lhs.m_pCDateTime == *rhs.m_pCDateTime ) ? (true) : (false);
		}

		unsafe public static bool operator!=(
			CDateTimeME lhs,
			CDateTimeME rhs
			)
		{
			return ( *lhs.m_pCDateTime != *rhs.m_pCDateTime ) ? (true) : (false);
		}
		#endregion
		#region Cleanup
		unsafe private void ReleaseOnDispose()
		{
			// The pointer is nulled after the free so that a later release sees null.
			Marshal.FreeHGlobal((IntPtr)m_pCDateTime);
			m_pCDateTime = null;
		}
		#endregion
		#region User code
		/// <summary>
		/// The pointer is returned as is, so native code that keeps it must stop using it once this
		/// wrapper is disposed. After that this method returns null.
		/// </summary>
		public unsafe daldatra.CDateTime* NativeCDateTime()
		{
			return m_pCDateTime;
		}

		/// <summary>
		/// Frees the block on the finalizer path, then nulls the field as the dispose path does.
		/// </summary>
		private unsafe void ReleaseOnFinalize()
		{
			Marshal.FreeHGlobal((IntPtr)m_pCDateTime);
			m_pCDateTime = null;
		}

                /// <summary>
                /// Each get and set goes straight to the native object, and setter values are not
                /// range-checked on this side.
                /// </summary>
                unsafe public uint Year
                {
                        get
                        {
                                return m_pCDateTime->Year();
                        }
                        set
                        {
                                m_pCDateTime->Year( value );
                        }
                }

                unsafe public uint Month
                {
                        get
                        {
                                return m_pCDateTime->Month();
                        }
                        set
                        {
                                m_pCDateTime->Month( value );
                        }
                }

                unsafe public uint Day
                {
                        get
                        {
                                return m_pCDateTime->Day();
                        }
                        set
                        {
                                m_pCDateTime->Day( value );
                        }
                }

                unsafe public uint Hour
                {
                        get
                        {
                                return m_pCDateTime->Hour();
                        }
                        set
                        {
                                m_pCDateTime->Hour( value );
                        }
                }

                unsafe public uint Minute
                {
                        get
                        {
                                return m_pCDateTime->Minute();
                        }
                        set
                        {
                                m_pCDateTime->Minute( value );
                        }
                }

                unsafe public uint Second
                {
                        get
                        {
                                return m_pCDateTime->Second();
                        }
                        set
                        {
                                m_pCDateTime->Second( value );
                        }
                }

                unsafe  public bool OffSet( int nHours, int nMinutes, int nSeconds )
                {
                        // Passes on the native result, which reports whether the offset was
                        // applied.
                        return (m_pCDateTime->OffSet( nHours, nMinutes, nSeconds )) ? true : false;

                }

                /// <summary>
                /// Forwards only minutes and seconds to the native two-argument OffSet and returns
                /// its result unchanged.
                /// </summary>
                unsafe  public bool OffSet( int nMinutes, int nSeconds )
                {
                        return (m_pCDateTime->OffSet( nMinutes, nSeconds )) ? true : false;

                }

                unsafe  public bool OffSet( int nSeconds )
                {
                        return (m_pCDateTime->OffSet( nSeconds )) ? true : false;

                }


                /// <summary>
                /// Rebuilds a DateTime from the native fields. The DateTime constructor throws
                /// ArgumentOutOfRangeException if any field is out of range.
                /// </summary>
                unsafe  public System.DateTime ToDateTime()
                {
                        // The fields are read one at a time from the native value and cast from
                        // uint to int. A field above int.MaxValue would turn negative in the
                        // unchecked cast and make the DateTime constructor throw. The result has
                        // DateTimeKind.Unspecified.
                        System.DateTime dtm;

                        uint nSeconds = m_pCDateTime->Second();
                        uint nMinute = m_pCDateTime->Minute();
                        uint nHour = m_pCDateTime->Hour();
                        uint nDay = m_pCDateTime->Day();
                        uint nMonth = m_pCDateTime->Month();
                        uint nYear = m_pCDateTime->Year();

                        dtm = new DateTime( (int)nYear, (int)nMonth, (int)nDay, (int)nHour, (int)nMinute, (int)nSeconds );

                        return dtm;
                }

                private unsafe void native_clean_up()
                {
                        Marshal.FreeHGlobal((IntPtr)m_pCDateTime);
                        m_pCDateTime = null;
                }
		#endregion
		#region IDisposable Members

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		unsafe protected virtual void Dispose(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing
			)
		{
			if (disposing)
			{
				// FreeHGlobal on a null pointer does nothing, so disposing twice is harmless.
				Marshal.FreeHGlobal((IntPtr)m_pCDateTime);
				m_pCDateTime = null;
			}
			else
			{
				// Finalizer path: ReleaseOnFinalize does the same free-and-null as the branch
				// above.
				ReleaseOnFinalize();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Called only after the block is freed. If the free throws, the finalizer stays
			// registered and gets another chance.
			GC.SuppressFinalize(this);
		}

		~CDateTimeME()
		{
			// Runs only when finalization has not been suppressed by Dispose(), and frees the
			// block through Dispose(false).
			Dispose(false);
		}
		#endregion
	}
}
