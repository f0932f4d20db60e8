// Saved profiles and their live headlines (server verbs: stubs/NewsServer/Profiles.cs).
// The profile manager keeps the session's profiles by name; a profile's settings go to the server
// with Update, and StartDraining makes the server push the headlines that match ("0 HEADLINE
// name ..."), which wait in the profile for GetHeadLines.
using System;
using System.Collections.Generic;

namespace HeadLineNative
{
    /// <summary>
    /// Holds the session's profiles and their shared numbers. It is built in the session's
    /// constructor, so its HEADLINE handler is registered before any connection exists. DrainAgain
    /// is called by the connection thread right after each login. The other methods run on the
    /// event thread when replies arrive.
    /// </summary>
    internal unsafe class ProfileMgrObj : ObservableObj
    {
        /// <summary>
        /// Guarded by locking the list itself, not the session's lock, so lookups from caller
        /// threads do not wait on network writes.
        /// </summary>
        internal readonly List<ProfileObj> Profiles = new List<ProfileObj>();
        /// <summary>
        /// InUse is the slot count from the last reply that carries one. StreamingDelay is read
        /// each time a DRAIN is sent, so a change only reaches profiles when they next start
        /// draining.
        /// </summary>
        internal uint InUse, StreamingDelay;

        /// <summary>
        /// Each "0 HEADLINE name ..." push reaches OnHeadLine on the event thread.
        /// </summary>
        internal ProfileMgrObj(NewsTradeSession session) : base(session) { session.OnPush("HEADLINE", OnHeadLine); }

        /// <summary>
        /// Returns the first profile with that exact name, or null.
        /// </summary>
        internal ProfileObj Find(string name)
        {
            lock (Profiles) return Profiles.Find(o => o.Name == name);
        }

        /// <summary>
        /// Does not check the name; callers first check with Find. o.Ptr keeps the native object so
        /// GetProfileByName can hand back the same pointer.
        /// </summary>
        internal CProfile* Add(ProfileObj o)
        {
            CProfile* p = Native.New<CProfile>(o);
            o.Ptr = p;
            lock (Profiles) Profiles.Add(o);
            return p;
        }

        /// <summary>Takes the slots in use from a profile request's OK.</summary>
        internal void Slots(string[] line)
        {
            // ROW and ERR lines leave InUse as it was. For example, ["7","OK","x","3"] sets InUse
            // to 3, but an OK with only three fields does not change it.
            if (line[1] == "OK" && line.Length > 3) InUse = uint.Parse(line[3]);
        }

        /// <summary>
        /// Each ROW line has the profile name at index 2 and its settings after it. A known profile
        /// is overwritten, so local changes not yet sent to the server are lost. Returns false when
        /// the session is not logged in.
        /// </summary>
        internal bool Retrieve()
        {
            return Request(line =>
            {
                if (line[1] == "ROW")
                {
                    ProfileObj o = Find(line[2]);
                    if (o == null) Add(o = new ProfileObj(this, line[2]));
                    o.From(line, 2);
                    o.Saved = true;
                    o.Sync = (int)CProfile.EProfileSyncStates.InSync;
                    return;
                }
                Slots(line);
                Done(line);
            }, "PROFILES");
        }

        /// <summary>
        /// After a reconnect the server no longer drains for this connection: each draining
        /// profile is saved and drained again, without a second back-fill.
        /// </summary>
        internal void DrainAgain()
        {
            ProfileObj[] draining;
            // Takes a copy under the list lock, so that Update and StartDraining send their
            // requests without holding it.
            lock (Profiles) draining = Profiles.FindAll(o => o.State == (int)CProfile.EProfileStates.Draining).ToArray();
            // Update goes first, so the server has the profile's settings before the DRAIN. The
            // "1" flag sent by StartDraining(true) marks this as a repeat drain.
            foreach (ProfileObj o in draining) { o.Update(); o.StartDraining(true); }
        }

        private void OnHeadLine(string[] f)
        {
            ProfileObj o = Find(f[2]);
            // Drops pushes that were already in flight after a Stop or Suspend, because those set
            // the state away from Draining.
            if (o == null || o.State != (int)CProfile.EProfileStates.Draining) return;
            o.Arrive(HeadLineObj.Parse(f, 3));
            o.Notify();
        }

        internal override void Release()
        {
            // The manager owns its profiles: their wrappers are disposed first, so none reaches a
            // freed profile later. A deleted profile is no longer the manager's and stays allocated.
            Session.RemovePush(OnHeadLine);
            // This loop does not take the list lock, so it relies on no other thread touching the
            // list during release.
            foreach (ProfileObj o in Profiles)
            {
                // WeakAssoData holds a GCHandle to an IDisposable object. The object is disposed
                // first, then the handle is freed and cleared.
                if (o.WeakAssoData != IntPtr.Zero)
                {
                    System.Runtime.InteropServices.GCHandle h = System.Runtime.InteropServices.GCHandle.FromIntPtr(o.WeakAssoData);
                    o.WeakAssoData = IntPtr.Zero;
                    ((IDisposable)h.Target).Dispose();
                    h.Free();
                }
                Native.Delete(o.Ptr);
            }
            Profiles.Clear();
            base.Release();
        }
    }

    internal unsafe class ProfileObj : ObservableObj
    {
        private readonly ProfileMgrObj m_Mgr;
        internal readonly string Name;
        internal CProfile* Ptr;
        internal string Filter = "", Wires = "";
        internal bool Include, OldHistory, ShowAll, SuppressHLineOnly, SuppressTempStories, HLineTagOnly, Saved, Deleted;
        /// <summary>
        /// Pending counts requests that were sent and whose reply handler has not run yet.
        /// </summary>
        internal int MetaDataType, Relevance = 1, Pending;
        internal uint IntersectLevel, ArchiveThreshold;
        internal IntPtr WeakAssoData;
        /// <summary>
        /// A new profile starts Active and OutOfSync, because nothing about it is on the server.
        /// </summary>
        internal int State = (int)CProfile.EProfileStates.Active, Sync = (int)CProfile.EProfileSyncStates.OutOfSync;
        private readonly List<HeadLineObj> m_Arrived = new List<HeadLineObj>();

        internal ProfileObj(ProfileMgrObj mgr, string name) : base(mgr.Session) { m_Mgr = mgr; Name = name; }

        static string B(bool b) { return b ? "1" : "0"; }

        /// <summary>
        /// The name comes first, then eleven settings in the same order that From reads back at i+1
        /// to i+11. ArchiveThreshold stays local and is not sent.
        /// </summary>
        private string[] Settings()
        {
            return new[] { Name, Filter, B(Include), Wires, B(OldHistory), B(ShowAll), B(SuppressHLineOnly), B(SuppressTempStories),
                B(HLineTagOnly), MetaDataType.ToString(), IntersectLevel.ToString(), Relevance.ToString() };
        }

        internal void From(string[] f, int i)
        {
            // Name is not read again because it is readonly. A malformed number throws here; when
            // called from a reply handler, the event thread's Deliver catches it and records the
            // error.
            Filter = f[i + 1]; Include = f[i + 2] == "1"; Wires = f[i + 3]; OldHistory = f[i + 4] == "1"; ShowAll = f[i + 5] == "1";
            SuppressHLineOnly = f[i + 6] == "1"; SuppressTempStories = f[i + 7] == "1"; HLineTagOnly = f[i + 8] == "1";
            MetaDataType = int.Parse(f[i + 9]); IntersectLevel = uint.Parse(f[i + 10]); Relevance = int.Parse(f[i + 11]);
        }

        /// <summary>A setting changed here is not on the server until the next Update.</summary>
        internal void Changed() { Sync = (int)CProfile.EProfileSyncStates.OutOfSync; }

        /// <summary>Sends one of the profile's requests; onOk runs when the server accepts it, onErr when it refuses.</summary>
        private bool Send(Action onOk, Action onErr, string verb, params string[] args)
        {
            // A deleted profile is read-only: no request is sent for it.
            if (Deleted) return false;
            // Counted before the request is written, so the reply handler cannot run and decrement
            // before the increment.
            Pending++;
            bool sent = Request(line =>
            {
                Pending--;
                m_Mgr.Slots(line);
                // Anything other than OK counts as a refusal. This includes the "ERR Connection
                // lost" line that CloseConnection posts for each request still open.
                if (line[1] == "OK") { if (onOk != null) onOk(); }
                else if (onErr != null) onErr();
                Done(line);
            }, verb, args);
            // Nothing was sent, so no handler will run to undo the count.
            if (!sent) Pending--;
            return sent;
        }

        internal bool Update()
        {
            int sync = Sync;
            // SyncInProgress is set before sending so that a Changed() during the round trip can
            // be noticed. For example: Update, then a filter edit sets OutOfSync, then the OK
            // arrives. Saved becomes true, but Sync stays OutOfSync.
            Sync = (int)CProfile.EProfileSyncStates.SyncInProgress;
            if (Send(() => { Saved = true; if (Sync == (int)CProfile.EProfileSyncStates.SyncInProgress) Sync = (int)CProfile.EProfileSyncStates.InSync; },
                () => Sync = (int)CProfile.EProfileSyncStates.OutOfSync, "PROFILE_SAVE", Settings())) return true;
            // When the request cannot be written, the earlier sync state comes back.
            Sync = sync;
            return false;
        }

        internal bool StartDraining(bool again = false)
        {
            int state = State;
            // Set before sending, so headline pushes that arrive before the reply are already
            // kept. A refusal restores the earlier state.
            State = (int)CProfile.EProfileStates.Draining;
            if (Send(null, () => State = state, "DRAIN", Name, m_Mgr.StreamingDelay.ToString(), B(again))) return true;
            State = state;
            return false;
        }

        /// <summary>Stops the server's pushes; the profile is then active (StopDraining) or suspended.</summary>
        internal bool Stop(CProfile.EProfileStates to)
        {
            // The state changes as soon as the request is written, not when the OK arrives. From
            // then on, OnHeadLine ignores further pushes for this profile.
            if (!Send(null, null, "UNDRAIN", Name)) return false;
            State = (int)to;
            return true;
        }

        internal bool Delete()
        {
            if (Deleted) return false;
            // A profile that was never saved is unknown to the server, so it is only removed
            // locally.
            if (Saved && !Send(null, null, "PROFILE_DELETE", Name)) return false;
            Deleted = true;
            // Removed at once, without waiting for the server's reply, so Find and
            // GetProfileByName stop seeing it.
            lock (m_Mgr.Profiles) m_Mgr.Profiles.Remove(this);
            return true;
        }

        internal void Arrive(HeadLineObj h)
        {
            // Arrive runs on the event thread and GetHeadLines on the caller's thread, so both
            // take this lock.
            lock (m_Arrived)
            {
                m_Arrived.Add(h);
                // A threshold of 0 keeps everything. With a threshold of 3, the fourth headline
                // releases the oldest one, leaving the newest 3. Only one headline is dropped per
                // arrival, so lowering the threshold from 10 to 3 does not shrink a buffer that
                // already holds 10.
                if (ArchiveThreshold > 0 && m_Arrived.Count > ArchiveThreshold)
                {
                    m_Arrived[0].Release();
                    m_Arrived.RemoveAt(0);
                }
            }
        }

        internal void GetHeadLines(List<obveRa.CHeadLineME> v)
        {
            lock (m_Arrived)
            {
                // Each headline is wrapped for the caller and then released here. The buffer is
                // then emptied, so each headline is handed out once.
                foreach (HeadLineObj h in m_Arrived) { v.Add(h.Wrap()); h.Release(); }
                m_Arrived.Clear();
            }
        }

        internal override void Release()
        {
            // Releases headlines that were never collected.
            lock (m_Arrived) { foreach (HeadLineObj h in m_Arrived) h.Release(); m_Arrived.Clear(); }
            base.Release();
        }
    }

    public unsafe partial struct CProfile
    {
        internal IntPtr h;
        /// <summary>
        /// ProfileObj stores these values as ints, and the native getters return them in that form:
        /// Draining 0, Active 1, Suspended 2.
        /// </summary>
        public enum EProfileStates { Draining, Active, Suspended }
        public enum EProfileSyncStates { InSync, OutOfSync, SyncInProgress }

        static ProfileObj P(CProfile* p) { return Native.Of<ProfileObj>(p); }
        /// <summary>
        /// Compares a state stored as an int with an enum member through its integer value.
        /// </summary>
        static bool Is(int state, Enum e) { return state == Convert.ToInt32(e); }

        public static bool native_Include(CProfile* p) { return P(p).Include; }
        public static Std.NativeString* native_Wires(CProfile* p) { return P(p).Str("wires", P(p).Wires); }
        /// <summary>
        /// Sets the include/exclude choice and the wire codes together; null becomes "". Every
        /// setter calls Changed, so Sync is OutOfSync until the next Update.
        /// </summary>
        public static void native_IncludeWires(CProfile* p, string codes) { P(p).Include = true; P(p).Wires = codes ?? ""; P(p).Changed(); }
        public static void native_ExcludeWires(CProfile* p, string codes) { P(p).Include = false; P(p).Wires = codes ?? ""; P(p).Changed(); }
        public static bool native_OldHistory(CProfile* p) { return P(p).OldHistory; }
        public static void native_OldHistory(CProfile* p, bool v) { P(p).OldHistory = v; P(p).Changed(); }
        public static bool native_ShowAll(CProfile* p) { return P(p).ShowAll; }
        public static void native_ShowAll(CProfile* p, bool v) { P(p).ShowAll = v; P(p).Changed(); }
        public static bool native_HLineTagOnly(CProfile* p) { return P(p).HLineTagOnly; }
        public static void native_HLineTagOnly(CProfile* p, bool v) { P(p).HLineTagOnly = v; P(p).Changed(); }
        public static bool native_SuppressHLineOnly(CProfile* p) { return P(p).SuppressHLineOnly; }
        public static void native_SuppressHLineOnly(CProfile* p, bool v) { P(p).SuppressHLineOnly = v; P(p).Changed(); }
        public static bool native_SuppressTempStories(CProfile* p) { return P(p).SuppressTempStories; }
        public static void native_SuppressTempStories(CProfile* p, bool v) { P(p).SuppressTempStories = v; P(p).Changed(); }
        public static int native_MetaDataType(CProfile* p) { return P(p).MetaDataType; }
        public static void native_MetaDataType(CProfile* p, int v) { P(p).MetaDataType = v; P(p).Changed(); }
        public static uint native_IntersectLevel(CProfile* p) { return P(p).IntersectLevel; }
        public static void native_IntersectLevel(CProfile* p, uint v) { P(p).IntersectLevel = v; P(p).Changed(); }
        public static Std.NativeString* native_FilterString(CProfile* p) { return P(p).Str("filter", P(p).Filter); }
        public static void native_FilterString(CProfile* p, string v) { P(p).Filter = v ?? ""; P(p).Changed(); }
        public static Std.NativeString* native_ProfileName(CProfile* p) { return P(p).Str("name", P(p).Name); }
        public static bool native_StartDraining(CProfile* p) { return P(p).StartDraining(); }
        /// <summary>
        /// Both calls send UNDRAIN and differ only in the state they leave: Active or Suspended.
        /// </summary>
        public static bool native_StopDraining(CProfile* p) { return P(p).Stop(EProfileStates.Active); }
        public static bool native_Suspend(CProfile* p) { return P(p).Stop(EProfileStates.Suspended); }
        public static bool native_Delete(CProfile* p) { return P(p).Delete(); }
        public static IntPtr native_GetWeakAssoData(CProfile* p) { return P(p).WeakAssoData; }
        public static void native_SetWeakAssoData(CProfile* p, IntPtr v) { P(p).WeakAssoData = v; }
        public static bool native_Update(CProfile* p) { return P(p).Update(); }
        /// <summary>Both requests go out under the session's lock, which the reply reader takes too: the save's reply is not handled before the drain is counted.</summary>
        public static bool native_UpdateAndStartDraining(CProfile* p) { lock (P(p).Session.SyncRoot) return P(p).Update() && P(p).StartDraining(); }
        public static bool native_IsOperationPending(CProfile* p) { return P(p).Pending > 0; }
        /// <summary>
        /// True once Delete succeeds, after which the profile's Send refuses every request.
        /// </summary>
        public static bool native_IsReadOnly(CProfile* p) { return P(p).Deleted; }
        public static int native_ProfileState(CProfile* p) { return P(p).State; }
        public static bool native_IsProfileDrainingState(CProfile* p) { return Is(P(p).State, EProfileStates.Draining); }
        public static bool native_IsProfileActivedState(CProfile* p) { return Is(P(p).State, EProfileStates.Active); }
        public static bool native_IsProfileSuspendedState(CProfile* p) { return Is(P(p).State, EProfileStates.Suspended); }
        public static int native_ProfileSyncState(CProfile* p) { return P(p).Sync; }
        public static bool native_IsProfileInSyncState(CProfile* p) { return Is(P(p).Sync, EProfileSyncStates.InSync); }
        public static bool native_IsProfileOutOfSyncState(CProfile* p) { return Is(P(p).Sync, EProfileSyncStates.OutOfSync); }
        public static bool native_IsProfileSyncInProgressState(CProfile* p) { return Is(P(p).Sync, EProfileSyncStates.SyncInProgress); }
        public static void native_GetHeadLines(CProfile* p, List<obveRa.CHeadLineME> v) { P(p).GetHeadLines(v); }
        /// <summary>
        /// Takes effect on the next arrival; see Arrive for how a lowered threshold shrinks the
        /// buffer.
        /// </summary>
        public static void native_ArchiveHeadLinesThreshold(CProfile* p, uint v) { P(p).ArchiveThreshold = v; }
        public static uint native_ArchiveHeadLinesThreshold(CProfile* p) { return P(p).ArchiveThreshold; }
        public static int native_Relevance(CProfile* p) { return P(p).Relevance; }
        public static void native_Relevance(CProfile* p, int v) { P(p).Relevance = v; P(p).Changed(); }
    }

    public unsafe partial struct CProfileMgr
    {
        static ProfileMgrObj M(CProfileMgr* p) { return Native.Of<ProfileMgrObj>(p); }

        /// <summary>
        /// ProfileSlots comes from the LOGIN OK, so this is false before the first login.
        /// </summary>
        public static bool native_IsProfileSlotAvailable(CProfileMgr* p) { return M(p).InUse < M(p).Session.ProfileSlots; }
        public static bool native_IsAllProfileSlotsCleared(CProfileMgr* p) { return M(p).InUse == 0; }
        public static uint native_ProfileSlotsAllowed(CProfileMgr* p) { return M(p).Session.ProfileSlots; }
        public static uint native_ProfileSlotsInUse(CProfileMgr* p) { return M(p).InUse; }
        /// <summary>The streaming delay is in seconds: the server holds each live headline back that long.</summary>
        public static uint native_StreamingDelayParameterMin() { return 0; }
        /// <summary>
        /// The setter below stores any value as given. The server receives it with the next DRAIN.
        /// </summary>
        public static uint native_StreamingDelayParameterMax() { return 60; }
        public static uint native_StreamingDelayParameter(CProfileMgr* p) { return M(p).StreamingDelay; }
        public static void native_StreamingDelayParameter(CProfileMgr* p, uint v) { M(p).StreamingDelay = v; }
        public static bool native_Retrieve(CProfileMgr* p) { return M(p).Retrieve(); }

        public static void native_ProfileInfoList(CProfileMgr* p, List<obveRa.CProfileInfoME> v)
        {
            // The copy is made under the list lock. The stored state ints are cast back to their
            // enums.
            lock (M(p).Profiles)
                foreach (ProfileObj o in M(p).Profiles)
                    v.Add(new obveRa.CProfileInfoME(o.Str("name", o.Name), (CProfile.EProfileStates)o.State, (CProfile.EProfileSyncStates)o.Sync));
        }

        public static string native_GetAvailableProfileName(CProfileMgr* p)
        {
            // Returns the first free "ProfileN" counting from 1, so gaps are reused: with Profile1
            // and Profile3 taken, the result is Profile2. The name is not reserved, so two calls
            // made before NewProfile return the same name.
            int n = 1;
            while (M(p).Find("Profile" + n) != null) n++;
            return "Profile" + n;
        }

        /// <summary>A new profile, not saved until its Update; null when the name is taken.</summary>
        public static CProfile* native_NewProfile(CProfileMgr* p, string name)
        {
            return M(p).Find(name) != null ? null : M(p).Add(new ProfileObj(M(p), name));
        }

        public static CProfile* native_GetProfileByName(CProfileMgr* p, string name)
        {
            // Deleted profiles have already left the list, so this returns null for them.
            ProfileObj o = M(p).Find(name);
            return o == null ? null : o.Ptr;
        }
    }
}
