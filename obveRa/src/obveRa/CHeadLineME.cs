using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using HeadLineNative;
using static HeadLineNative.CHeadLine;

namespace obveRa
{
    public partial class CHeadLineME : IDisposable
    {
	    /// <summary>
	    /// Native record that every accessor reads through. It is released by native_clean_up() on
	    /// disposal, so no accessor may be called after Dispose().
	    /// </summary>
	    unsafe  CHeadLine* m_pCHeadLine;
        /// <summary>
        /// Read once, when the type is initialised, by dereferencing a native constant. These
        /// values stay fixed for the life of the process.
        /// </summary>
        public static unsafe int PROFILE_MATCH = *CConst.CHEADLINE_FIELD_PROFILE_MATCH;
	    public static unsafe int PROFILE_MISS = *CConst.CHEADLINE_FIELD_PROFILE_MISS;
	    #region public function
        /// <summary>
        /// Private, so instances are only created from within this class; m_pCHeadLine is not set
        /// here.
        /// </summary>
        unsafe CHeadLineME()
	    {
	    }
        public unsafe CHeadLineME op_Assign(CHeadLineME r)
	    {
		    // Guards against copying the native record onto itself when both sides are the same
		    // wrapper.
		    if(r!=this)
			    CHeadLine_op_equal(m_pCHeadLine, r.m_pCHeadLine);
		    // Returns this so assignments can be chained like the native operator.
		    return (this);
	    }
        #endregion
	    #region "DotNet-Specific Function"
        /*
	     * @brief	Clean Up Unmanaged Resouce
	     * 
	     * @return	none
	     */
        [HandleProcessCorruptedStateExceptions]
	    protected virtual void Dispose(bool disposing)
	    {
		    // Both paths end in the same native_clean_up(); the flag only selects which helper
		    // runs.
		    if (disposing)
			    ManagedDispose();
		    else
			    UnamangedDispose();
	    }

        public void Dispose()
        {
            Dispose(true);
            // Called after cleanup so no finalizer runs a second release of the native record.
            GC.SuppressFinalize(this);
        }

        void ManagedDispose()
        {
            native_clean_up();
        }

        void UnamangedDispose()
        {
            native_clean_up();
        }
	    #endregion

        #region public function
        /**
		*  @brief Resource Identifier.
		*/
        public unsafe string ResourceID(){
		    // The native value is UTF-8 and is converted to a managed string on every call; no
		    // result is cached.
		    return CEncodingHelper.UTF8ToString(CHeadLine_ResourceID(m_pCHeadLine));
	    }

	    /**
		*  @brief The date and time that publish to Trading System.
		*/
        public unsafe string DisplayDateTimeString(){
		    return CEncodingHelper.UTF8ToString(CHeadLine_DisplayDateTimeString(m_pCHeadLine));
	    }
	    /**
		*  @brief The date and time that publish to Trading System.
		* 
		*  @return Return the display date and time.
		*/
        public unsafe CDateTimeME DisplayDateTime()
	    {
		    // Each call returns a new wrapper filled by op_Assign from the native date, so callers
		    // never share one instance.
		    CDateTimeME dateTime = new CDateTimeME(false);
		    dateTime.op_Assign(CHeadLine_DisplayDateTime(m_pCHeadLine));
		    return dateTime;
	    }
	    /**
		*  @brief The initial article publishing date and time.
		* 
		*  @return Return the published date and time.
		*/
        public unsafe CDateTimeME PublishedDateTime(){
		    // Same pattern as DisplayDateTime(): a new wrapper per call.
		    CDateTimeME dateTime = new CDateTimeME(false);
		    dateTime.op_Assign(CHeadLine_PublishedDateTime(m_pCHeadLine));
		    return dateTime;
	    }
	    /**
		*  @brief The headline corresponding to the article in UTF-8 encoding.
		* 
		*  @return Return the headline corresponding to the article.
		*/
        public unsafe string HeadLineText(){
		    Int32 nLen;
		    byte[] arrBuf = null;
            System.Text.Encoding en = System.Text.Encoding.UTF8;
            // The text is copied by its explicit byte length rather than up to a terminator, so
            // embedded zero bytes are kept. A length of 0 yields an empty string, not null. The
            // length counts UTF-8 bytes, not characters: a 3-byte "é!" becomes 2 characters.
            sbyte* pData = CString_Data(CHeadLine_HeadLineText(m_pCHeadLine));
            // The native accessor is called a second time here; both calls must refer to the same
            // string for the pointer and the length to match.
            nLen = CString_Length(CHeadLine_HeadLineText(m_pCHeadLine));
            arrBuf = new byte[nLen];
            Marshal.Copy((IntPtr)pData, arrBuf, 0, nLen);
            return en.GetString(arrBuf, 0, nLen);
	    }
	    /**
		*  @brief The synopsis corresponding to the article in UTF-8 encoding.
		* 
		*  @return Return the synopsis corresponding to the article.
		*/
        public unsafe string Synopsis(){
		    Int32 nLen;
		    byte[] arrBuf = null;
            System.Text.Encoding en = System.Text.Encoding.UTF8;
            // Same explicit-length copy as HeadLineText(): a length of 0 gives an empty string,
            // and the byte count can exceed the character count.
            sbyte* pData = CString_Data(CHeadLine_Synopsis(m_pCHeadLine));
            nLen = CString_Length(CHeadLine_Synopsis(m_pCHeadLine));
            arrBuf = new byte[nLen];
            Marshal.Copy((IntPtr)pData, arrBuf, 0, nLen);
            return en.GetString(arrBuf, 0, nLen);
	    }
	    /**
		*  @brief The tickers for valuation.
		* 
		*  @return Return the tickers for valuation.
		*/
        public unsafe string ValuedTickerSymbols(){
		    return CEncodingHelper.UTF8ToString(CHeadLine_ValuedTickerSymbols(m_pCHeadLine));
	    }
	    /**
		*  @brief True if multiple tickers codes are attached to the article.
		* 
		*  @return Return the status.
		*/
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MultipleTickerSymbols(){
		    return CHeadLine_MultipleTickerSymbols(m_pCHeadLine);
	    }
	    /**
		*  @brief Get the primary ticker symbol attached to the article.
		*/
        public String PrimaryTickerSymbol(){
		    String tickerName = null;
		    String tickerExchange = null;
		    // Both outputs start as empty strings, so if the overload assigns nothing the result
		    // is "" rather than null. The exchange is passed first, then the name.
		    tickerExchange = "";
		    tickerName = "";
		    PrimaryTickerSymbol(ref tickerExchange, ref tickerName);
		    return tickerName;
	    }
	    /**
		*  @brief Get the primary ticker symbol for valuation.
		*/
        public String ValuedPrimaryTickerSymbol(){
		    String tickerName = null;
		    String tickerExchange = null;
		    // Same convention as PrimaryTickerSymbol(): exchange first, then name, both defaulting
		    // to "".
		    tickerExchange = "";
		    tickerName = "";
		    ValuedPrimaryTickerSymbol(ref tickerExchange, ref tickerName);
		    return tickerName;
	    }
	    /**
		*  @brief Get the exchange of the primary ticker symbol.
		*/
        public String PrimaryTickerExchange(){
		    String tickerName = null;
		    String tickerExchange = null;
		    tickerExchange = "";
		    tickerName = "";
		    // Uses the same overload as PrimaryTickerSymbol() but keeps the exchange instead of
		    // the name.
		    PrimaryTickerSymbol(ref tickerExchange, ref tickerName);
		    return tickerExchange;
	    }
	    /**
		*  @brief Returns the story codes for valuation.
		* 
		*  @return Return the story codes for valuation.
		*/
        public unsafe string ValuedStoryCodes(){
		    return CEncodingHelper.UTF8ToString(CHeadLine_ValuedStoryCodes(m_pCHeadLine));
	    }
	    /**
		*  @brief The news category type of this headline.
		*/
        public unsafe Int32 HeadLineType(){
		    return CHeadLine_HeadLineType(m_pCHeadLine);
	    }
	    /**
		*  @brief True if the article is matched with user's interests.
		* 
		*  @return Return the match status.
		* 
		*  @sa CHeadLine::IsProfileMissType(), HeadLineType().
		*/
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsProfileMatchType(){
		    return CHeadLine_IsProfileMatchType(m_pCHeadLine);
	    }
	    /**
		*  @brief True if the article is NOT matched with user's interests.
		* 
		*  @return Return the miss status.
		* 
		*  @sa CHeadLine::IsProfileMatchType(), HeadLineType().
		*/
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsProfileMissType(){
		    return CHeadLine_IsProfileMissType(m_pCHeadLine);
	    }
	    /**
		*  @brief Returns a provider service that the article was received with.
		* 
		*  @remarks
		*  NewsTrade provides two services for newsfdbk - NewsMonitor and
		*  NewsScreen.  The returned value has either of those service names.
		*/
        public unsafe string ProviderSvc(){
		    return CEncodingHelper.UTF8ToString(CHeadLine_ProviderSvc(m_pCHeadLine));
	    }

	    /**
		*  @brief Contains the WireId without the last two digits (replaces these
		*  with 00).
		*/
        public unsafe string BaseWireID(){
		    return CEncodingHelper.UTF8ToString(CHeadLine_BaseWireID(m_pCHeadLine));
	    }
	    /**
		*  @brief The wire identification string of the article.
		* 
		*  @sa DisplayWireID()
		*/
        public unsafe string WireID(){
		    return CEncodingHelper.UTF8ToString(CHeadLine_WireID(m_pCHeadLine));
	    }
	    /**
		*  @brief Get the wire identification string of the article for display /
		*  print purpose.
		* 
		*  @return Return the wire identification string.
		* 
		*  @remarks The wire identification string is combination of the old DJ
		*  style wire code and the Calleria style wire code sepearted by / i.e.
		*  DJNS / <calleria wire_code>
		* 
		*  @sa ResourceID()
		*/
        public unsafe string DisplayWireID(){
		    return CEncodingHelper.UTF8ToString(CHeadLine_DisplayWireID(m_pCHeadLine));
	    }
	    /**
		*  @brief The wire tag for the headline's news article in UTF-8 encoding.
		* 
		*  @return Return the extended wire identification string.
		* 
		*  @remarks The extended wire identification string is combination of the
		*  Dow Jones style wire code + Dow Jones article code + Newswire
		*  mnemonics.  Refer to the following documentation for detail.
		* 
		*  @sa http://www.opendj.com/dac/en/apin_cmr/olo/appinfoapi/AppInfoAPI.htm#wire_codes,
		*  http://www.opendj.com/dac/en/apin_cmr/olo/appinfoapi/AppInfoAPI.htm#article_codes,
		*  http://www.opendj.com/dac/en/apin_cmr/olo/appinfoapi/AppInfoAPI.htm#newswire_mnemonics.
		*/
        public unsafe string ExtDisplayWireID(){
		    return CEncodingHelper.UTF8ToString(CHeadLine_ExtDisplayWireID(m_pCHeadLine));
	    }

	    /**
		*  @brief Additional wire description provided by the Newswire in UTF-8
		*  encoding.  Used along with wire ID.
		*/
        public unsafe string WireDiscription(){
		    return CEncodingHelper.UTF8ToString(CHeadLine_WireDiscription(m_pCHeadLine));
	    }
	    /**
		*  @brief Return true if the article is about updating a previous news item.
		* 
		*  @return Return true if the article is for updating a previous news.
		*  Otherwise return false.
		*/
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsUpdate(){
		    return CHeadLine_IsUpdate(m_pCHeadLine);
	    }
	    /**
		*  @brief Alert take number for multi-part stories and updates.
		*/
        public unsafe Int32 AlertTakeNumber(){
		    return CHeadLine_AlertTakeNumber(m_pCHeadLine);
	    }
	    /**
		*  @brief Return true if the headline contains the full story i.e. no take
		*  managemnt of the story is required.
		*/
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsCompleteStory(){
		    return CHeadLine_IsCompleteStory(m_pCHeadLine);
	    }
	    /**
		*  @brief The value of the relative relevance of the match of this
		*  Headline.  Its value is between 1 and 99, with the larger the number,
		*  the more relevant.
		*/
        public unsafe Int32 Relevance(){
		    return CHeadLine_Relevance(m_pCHeadLine);
	    }
	    #endregion

    }
}

namespace obveRa
{
    public partial class CHeadLineME
    {
        public unsafe CHeadLineME(CHeadLine* pCHeadLine)
        {
            m_pCHeadLine = pCHeadLine;
        }

        /// <summary>Gives the exchange and the name of the primary ticker symbol.</summary>
        public unsafe void PrimaryTickerSymbol(ref string exchange, ref string name)
        {
            CHeadLine_PrimaryTickerSymbol(m_pCHeadLine, ref exchange, ref name);
        }

        public unsafe void ValuedPrimaryTickerSymbol(ref string exchange, ref string name)
        {
            CHeadLine_ValuedPrimaryTickerSymbol(m_pCHeadLine, ref exchange, ref name);
        }

        /// <summary>Month and day of the display date.</summary>
        public uint Month() { using (CDateTimeME d = DisplayDateTime()) return d.Month; }
        public uint Day() { using (CDateTimeME d = DisplayDateTime()) return d.Day; }

        /// <summary>The tickers as "EXCHANGE:TICKER;EXCHANGE:TICKER" (when the metadata type asks for tickers).</summary>
        public string TickerSymbols() { return ValuedTickerSymbols(); }

        /// <summary>The story codes as "EARN,DIV" (when the metadata type asks for codes).</summary>
        public string StoryCodes() { return ValuedStoryCodes(); }

        unsafe void native_clean_up()
        {
            INativeMethods.delete(m_pCHeadLine, 0);
            m_pCHeadLine = null;
        }
    }
}
