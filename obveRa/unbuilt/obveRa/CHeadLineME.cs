/*
 * Presents one native headline to managed code. Nearly every method reads a field through the held
 * m_pCHeadLine pointer and either returns it directly or converts native UTF-8 text to a string.
 * Unlike the observable wrappers, it is a plain IDisposable with a public assignment that hands
 * another headline's native object to the native Assign call. The primary-ticker helpers call the
 * two-argument overloads with ref strings and keep only the half they need. Dispose() runs the
 * explicit path and suppresses finalization, while the finalizer clears and frees the GCHandle
 * that the native object keeps back to this wrapper.
 */
using System;

#pragma warning disable 1591

namespace obveRa
{
	//-----------------------------------------------------------------
	public partial class CHeadLineME : System.IDisposable
	{
        /// <summary>
        /// Self-assignment is skipped by reference comparison, and the cast to object keeps any
        /// overloaded == out of the test. Otherwise both native pointers go to CHeadLine_Assign.
        /// this is returned so assignments can chain.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public unsafe CHeadLineME op_Assign(CHeadLineME r)			{
																		if( (object)r != this )
																			daldatra.CHeadLine_Assign( m_pCHeadLine, r.m_pCHeadLine );
																		return this;
															        }

				// Don't call this function frequently because it use String conversion APIs, which are expensive to use.
        public unsafe string ResourceID() { return CEncodingHelper.UTF8ToString( daldatra.CHeadLine_ResourceID			( m_pCHeadLine ) ); }

				// Don't call this function frequently because it use String conversion APIs, which are expensive to use.
        public unsafe string DisplayDateTimeString() { return CEncodingHelper.UTF8ToString( daldatra.CHeadLine_DisplayDateTimeString				( m_pCHeadLine ) ); }
        /// <summary>
        /// Each call builds a new CDateTimeME and assigns the native date-time into it, so every
        /// caller gets its own object rather than a shared one.
        /// </summary>
        public unsafe CDateTimeME DisplayDateTime() { CDateTimeME rDateTime = new CDateTimeME(false);
																rDateTime.op_Assign ( daldatra.CHeadLine_DisplayDateTime							( m_pCHeadLine ) );
																return rDateTime; }
        public unsafe CDateTimeME PublishedDateTime() { CDateTimeME rDateTime = new CDateTimeME(false);
																rDateTime.op_Assign ( daldatra.CHeadLine_PublishedDateTime							( m_pCHeadLine ) );
																return rDateTime; }
				// This function is provided for backward compatibility, and should no longer be used.
        public unsafe string ValuedTickerSymbols() { return CEncodingHelper.UTF8ToString( daldatra.CHeadLine_ValuedTickerSymbols						( m_pCHeadLine ) ); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool MultipleTickerSymbols()				{ return daldatra.CHeadLine_MultipleTickerSymbols					( m_pCHeadLine ); }
								
				/// <summary>
				/// Calls the two-argument overload and keeps only the ticker, discarding exchange.
				/// Because ticker starts as "", the result is empty rather than null if the
				/// overload leaves it unassigned.
				/// </summary>
				public string PrimaryTickerSymbol()	{ string ticker = "";
																string exchange = null;
																PrimaryTickerSymbol( ref exchange, ref ticker );
																return ticker; }

        /// <summary>
        /// Same shape as PrimaryTickerSymbol(), but it goes through the ValuedPrimaryTickerSymbol
        /// overload. Only the ticker is returned.
        /// </summary>
        public string ValuedPrimaryTickerSymbol()	{ string ticker = "";
																string exchange = null;
																ValuedPrimaryTickerSymbol( ref exchange, ref ticker );
																return ticker; }

        /// <summary>
        /// Mirror of PrimaryTickerSymbol(): here exchange starts as "" and is returned, while
        /// ticker starts as null and is discarded. Both go to the same two-argument
        /// PrimaryTickerSymbol overload.
        /// </summary>
        public string PrimaryTickerExchange() { string exchange = "";
																string ticker = null;
																PrimaryTickerSymbol( ref exchange, ref ticker );
																return exchange; }
				// This function is provided for backward compatibility, and should no longer be used.
        public unsafe string  ValuedStoryCodes()	{ return CEncodingHelper.UTF8ToString( daldatra.CHeadLine_ValuedStoryCodes						     ( m_pCHeadLine ) ); }
        public unsafe int HeadLineType()			{ return daldatra.CHeadLine_HeadLineType								         ( m_pCHeadLine ); }
				public unsafe int Relevance()				{ return daldatra.CHeadLine_Relevance								        ( m_pCHeadLine ); }
        /// <summary>
        /// Copied from native constants when the class's static fields are initialized, and cast to
        /// int so callers can compare them with int values without calling daldatra.
        /// </summary>
        public static unsafe int PROFILE_MATCH = (int)daldatra.CHeadLine_PROFILE_MATCH;
        public static unsafe int PROFILE_MISS = (int)daldatra.CHeadLine_PROFILE_MISS;
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsProfileMatchType() 		    { return daldatra.CHeadLine_IsProfileMatchType						( m_pCHeadLine ); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsProfileMissType() 			    { return daldatra.CHeadLine_IsProfileMissType						( m_pCHeadLine ); }
        public unsafe string ProviderSvc()					{ return CEncodingHelper.UTF8ToString( daldatra.CHeadLine_ProviderSvc						         ( m_pCHeadLine ) ); }
        public unsafe string BaseWireID()			{ return CEncodingHelper.UTF8ToString( daldatra.CHeadLine_BaseWireID							     ( m_pCHeadLine ) ); }
        public unsafe string WireID()				{ return CEncodingHelper.UTF8ToString( daldatra.CHeadLine_WireID							         ( m_pCHeadLine ) ); }
        public unsafe string DisplayWireID()		{ return CEncodingHelper.UTF8ToString( daldatra.CHeadLine_DisplayWireID						     ( m_pCHeadLine ) ); }
        public unsafe string ExtDisplayWireID()		{ return CEncodingHelper.UTF8ToString( daldatra.CHeadLine_ExtDisplayWireID						     ( m_pCHeadLine ) ); }
        public unsafe string WireDiscription()		{ return CEncodingHelper.UTF8ToString( daldatra.CHeadLine_WireDiscription						     ( m_pCHeadLine ) ); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsUpdate()				{ return daldatra.CHeadLine_IsUpdate								( m_pCHeadLine ); }
				// The alert take number counts the sequence number of the story that satisfies all filters when the headline was 
				// first inserted.  It does not change even when the headline is updated.  This is what is used to show alert
				// icons for the first line (first content) of a multiple-content story.
        public unsafe int AlertTakeNumber()			{ return daldatra.CHeadLine_AlertTakeNumber							     ( m_pCHeadLine ); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsCompleteStory()		{ return daldatra.CHeadLine_IsCompleteStory							     ( m_pCHeadLine ); }
									
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
            // Explicit disposal hands teardown to Delete.
            if (bDisposing)
            {
                Delete();
            }
            else
            {
                // The native object stores a GCHandle to this wrapper. The code reads it, clears
                // the native slot and drops the pointer before freeing the handle, so the native
                // side never keeps a handle that has already been freed.
                IntPtr ptr = (IntPtr)daldatra.CHeadLine_GetUseSelf(m_pCHeadLine);
                daldatra.CHeadLine_SetUseSelf(m_pCHeadLine, null);
                m_pCHeadLine = null;
                System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
                handle.Free();
            }
        }

        /// <summary>
        /// SuppressFinalize after the explicit path stops the finalizer from running the GCHandle
        /// path later.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer takes only the false path, which touches native state and the GCHandle but
        /// no other managed objects.
        /// </summary>
        ~CHeadLineME()
        {
            Dispose(false);
        }

        /// <summary>
        /// Native headline that every accessor reads and op_Assign writes into. The finalizer path
        /// sets it to null.
        /// </summary>
        unsafe daldatra.CHeadLine* m_pCHeadLine = null;

		//-----------------------------------------------------------------
		private CHeadLineME()
		{
		}
    };
}
