// Natives of the data store, top stories, the other factories and the SDK version.
//
// A data store opens one of the account's storage slots on the server ("STOREOPEN slot getCopy",
// whose OK carries the size limit of a slot and, when asked, the slot's bytes in base64; without
// them the store starts empty) and keeps the bytes and a position locally; Flush sends them back
// ("STOREPUT slot bytes").
// It is busy while one of those requests is out and accessible from an opened slot until Close.
// Top stories ask the server for its top headlines ("TOPSTORIES": a ROW per headline) when made.
using System;
using System.Collections.Generic;
using HeadLineNative;

namespace HeadLineNative
{
    internal class DataStoreObj : ObservableObj
    {
        private uint m_Slot;
        private byte[] m_Data = new byte[0];
        private long m_Pos;
        private int m_Limit;
        private bool m_Busy, m_Open;

        internal DataStoreObj(NewsTradeSession session) : base(session) { }

        /// <summary>Sends a request of the store; its final line ends the busy state, runs then (under the lock) and reaches the observers.</summary>
        private bool Send(Action<string[]> then, string verb, params string[] args)
        {
            lock (this)
            {
                if (m_Busy) return false;
                m_Busy = Request(f =>
                {
                    if (f[1] == "ROW") return;
                    lock (this) { m_Busy = false; if (f[1] == "OK") then(f); }
                    Done(f);
                }, verb, args);
                if (!m_Busy) Error = "Not logged in";
                return m_Busy;
            }
        }

        internal bool Open(uint slot, bool getCopy)
        {
            return Send(f =>
            {
                m_Slot = slot; m_Limit = int.Parse(f[2]); m_Pos = 0; m_Open = true;
                m_Data = getCopy ? Convert.FromBase64String(f[3]) : new byte[0];
            }, "STOREOPEN", slot.ToString(), getCopy ? "1" : "0");
        }

        internal bool Flush()
        {
            lock (this) return m_Open && Send(f => { }, "STOREPUT", m_Slot.ToString(), Convert.ToBase64String(m_Data));
        }

        internal bool Close()
        {
            lock (this)
            {
                if (!m_Open) return false;
                m_Open = false; m_Data = new byte[0]; m_Pos = 0;
                return true;
            }
        }

        internal bool SetLength(uint n)
        {
            lock (this)
            {
                if (!m_Open) return false;
                if (n > m_Limit) { Error = "Length " + n + " is over the limit of " + m_Limit; return false; }
                Array.Resize(ref m_Data, (int)n);
                m_Pos = Math.Min(m_Pos, n);
                return true;
            }
        }

        /// <summary>Moves to pos, counted from the start (from the end or from the position when given); false outside the data.</summary>
        internal bool Seek(long pos, bool fromEnd = false, bool fromCurrent = false)
        {
            lock (this)
            {
                pos += fromEnd ? m_Data.Length : fromCurrent ? m_Pos : 0;
                if (!m_Open || pos < 0 || pos > m_Data.Length) return false;
                m_Pos = pos;
                return true;
            }
        }

        internal bool IsBusy { get { lock (this) return m_Busy; } }
        internal bool IsAccessible { get { lock (this) return m_Open; } }
        internal int Limit { get { lock (this) return m_Limit; } }
    }

    public unsafe partial struct CDataStore
    {
        static DataStoreObj D(CDataStore* p) { return Native.Of<DataStoreObj>(p); }

        public static bool native_Open(CDataStore* p, uint nStorageID, bool bGetLocalCopy) { return D(p).Open(nStorageID, bGetLocalCopy); }
        public static bool native_Close(CDataStore* p) { return D(p).Close(); }
        public static bool native_Flush(CDataStore* p) { return D(p).Flush(); }
        public static bool native_SetLength(CDataStore* p, uint n) { return D(p).SetLength(n); }
        public static bool native_SeekFromBegin(CDataStore* p, uint n) { return D(p).Seek(n); }
        public static bool native_SeekFromEnd(CDataStore* p, uint n) { return D(p).Seek(-(long)n, true); }
        public static bool native_SeekFromCurrent(CDataStore* p, int n) { return D(p).Seek(n, false, true); }
        public static bool native_SeekToBegin(CDataStore* p) { return D(p).Seek(0); }
        public static bool native_SeekToEnd(CDataStore* p) { return D(p).Seek(0, true); }
        public static bool native_IsBusy(CDataStore* p) { return D(p).IsBusy; }
        public static bool native_IsAccessible(CDataStore* p) { return D(p).IsAccessible; }
        public static int native_GetDataStorageMaxLimit(CDataStore* p) { return D(p).Limit; }
    }

    internal class TopStoriesObj : ObservableObj
    {
        private readonly List<HeadLineObj> m_HeadLines = new List<HeadLineObj>();

        internal TopStoriesObj(NewsTradeSession session) : base(session)
        {
            List<HeadLineObj> got = new List<HeadLineObj>();
            if (!Request(f =>
            {
                if (f[1] == "ROW") { got.Add(HeadLineObj.Parse(f, 2)); return; }
                lock (m_HeadLines) m_HeadLines.AddRange(got);
                Done(f);
            }, "TOPSTORIES")) Error = "Not logged in";
        }

        internal void GetHeadLines(List<obveRa.CHeadLineME> v)
        {
            lock (m_HeadLines) foreach (HeadLineObj h in m_HeadLines) v.Add(h.Wrap());
        }
    }

    public unsafe partial struct CTopStories
    {
        public static void native_GetHeadLines(CTopStories* p, List<obveRa.CHeadLineME> v) { Native.Of<TopStoriesObj>(p).GetHeadLines(v); }
    }
}

internal static unsafe partial class Module1
{
	internal static CDataStore* MakeDataStoreObject(CNewsTrade* p) { return Native.New<CDataStore>(new DataStoreObj(Session(p))); }
	internal static CTopStories* MakeTopStoriesObject(CNewsTrade* p) { return Native.New<CTopStories>(new TopStoriesObj(Session(p))); }
	internal static CResourceRetrieval* MakeResourceRetrievalObject(CNewsTrade* p) { return MakeObservable<CResourceRetrieval>(p); }
	internal static CPrivateResource* MakePrivateResourceObject(CNewsTrade* p) { return MakeObservable<CPrivateResource>(p); }
	internal static CAccountCancellation* MakeAccountCancelObject(CNewsTrade* p) { return MakeObservable<CAccountCancellation>(p); }
	internal static CNLogWriter* MakeNLogWriterObject(CNewsTrade* p) { return MakeObservable<CNLogWriter>(p); }
    // CSDKVersionME: the SDK is built into obveRa.dll and carries its version.
    internal static uint CSDKVersion_VersionMajor() { return (uint)typeof(Module1).Assembly.GetName().Version.Major; }
    internal static uint CSDKVersion_VersionMinor() { return (uint)typeof(Module1).Assembly.GetName().Version.Minor; }
    internal static uint CSDKVersion_BuildNumber() { return (uint)typeof(Module1).Assembly.GetName().Version.Build; }

}
