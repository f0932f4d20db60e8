// The native layer under the obveRa wrappers, written in C#.
// A native object is an unmanaged block (AllocHGlobal) whose first 8 bytes hold a GCHandle to
// its managed implementation (a NativeObj); the native functions resolve the handle and do the
// work. A Std.NativeString handed back by a native object stays owned by that object.
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using NativeBridgeHandle = HeadLineNative.CNative2ManagedEventBridge;

namespace HeadLineNative
{
    /// <summary>
    /// Each handle struct holds one pointer field, which Native.New fills with the GCHandle of its
    /// managed object. Native.New allocates at least IntPtr.Size bytes, so the slot always fits.
    /// </summary>
    public struct CObservable { internal IntPtr h; }
    public struct CLock { internal IntPtr h; }
    public struct CNative2ManagedEventBridge { internal IntPtr h; }
    public struct CCxnStatusNative2ManagedEventBridge { internal IntPtr h; }
    public struct CInetAddr { internal IntPtr h; }
    public struct CAuthenticationInfo { internal IntPtr h; }
    public struct CNewsTradeAuthInfo { internal IntPtr h; }
    public struct CNewsTradeNetworkSettingInfo { internal IntPtr h; }
    public struct CNewsTradeConnectionInfo { internal IntPtr h; }
    public struct CConnectionStatusInfo { internal IntPtr h; }
    public struct CNewsTrade { internal IntPtr h; }
    public struct CNetStat { internal IntPtr h; }
    public partial struct CProfileMgr { internal IntPtr h; }
    public partial struct CHeadLine { internal IntPtr h; }
    public struct CDateTime { internal IntPtr h; }
    public struct CWireInfo { internal IntPtr h; }
    public struct CBaseWireInfo { internal IntPtr h; }
    public struct CBaseWireInfoList { internal IntPtr h; }
    public struct CHistoricSearch { internal IntPtr h; }
    public partial struct CNewsStory { internal IntPtr h; }
    public partial struct CDataStore { internal IntPtr h; }
    public struct CCodeListLookup { internal IntPtr h; }
    public struct CTopicCode { internal IntPtr h; }
    public partial struct CTopStories { internal IntPtr h; }
    public struct CResourceRetrieval { internal IntPtr h; }
    public struct CPrivateResource { internal IntPtr h; }
    public struct CAccountCancellation { internal IntPtr h; }
    public struct CNLogWriter { internal IntPtr h; }

    /// <summary>Managed implementation behind a native object.</summary>
    internal class NativeObj
    {
        /// <summary>
        /// Maps each key to an unmanaged Std.NativeString block owned by this object, created
        /// lazily in Str.
        /// </summary>
        private Dictionary<string, IntPtr> m_Strings;

        /// <summary>
        /// Holds the managed value last written into each key's string, so Str can skip rewriting a
        /// string whose value has not changed.
        /// </summary>
        private Dictionary<string, string> m_Values;

        /// <summary>
        /// A native string owned by this object, one per key; its data is rewritten only when the
        /// value changes, as callers may read a string's data and its length in two calls.
        /// </summary>
        internal unsafe Std.NativeString* Str(string key, string value)
        {
            // Both dictionaries are created on the first string, so objects that never hand out
            // strings allocate neither.
            if (m_Strings == null) { m_Strings = new Dictionary<string, IntPtr>(); m_Values = new Dictionary<string, string>(); }
            IntPtr p;
            string old;
            if (!m_Strings.TryGetValue(key, out p))
            {
                // The new block is zeroed so that the release at the start of SetNativeString
                // finds nothing to free.
                p = Marshal.AllocHGlobal(sizeof(Std.NativeString));
                *(Std.NativeString*)p = default(Std.NativeString);
                m_Strings[key] = p;
            }
            else if (m_Values.TryGetValue(key, out old) && old == value) return (Std.NativeString*)p;
            // Reached for a new key or a changed value. Str("host","a") followed by
            // Str("host","b") frees the old buffer and writes "b" into the same struct: the
            // returned pointer stays the same but its data changes.
            Module1.SetNativeString((Std.NativeString*)p, value);
            m_Values[key] = value;
            return (Std.NativeString*)p;
        }

        /// <summary>
        /// Frees every string's buffer and then its block, so any pointer Str has returned is
        /// invalid afterwards. m_Values is kept, but because m_Strings becomes null the next Str
        /// recreates both dictionaries.
        /// </summary>
        internal virtual void Release()
        {
            if (m_Strings == null) return;
            foreach (IntPtr p in m_Strings.Values)
            {
                unsafe { Module1.ReleaseNativeString((Std.NativeString*)p); }
                Marshal.FreeHGlobal(p);
            }
            m_Strings = null;
        }
    }

    internal static unsafe class Native
    {
        /// <summary>
        /// Stores a normal GCHandle to impl in the first slot. The handle keeps impl alive until
        /// Delete frees it.
        /// </summary>
        internal static T* New<T>(NativeObj impl) where T : unmanaged
        {
            T* p = (T*)Marshal.AllocHGlobal(Math.Max(sizeof(T), IntPtr.Size));
            *(IntPtr*)p = GCHandle.ToIntPtr(GCHandle.Alloc(impl));
            return p;
        }

        /// <summary>
        /// Returns null for a null pointer or a cleared slot. The cast throws if the block holds
        /// another type, for example Of&lt;AuthObj&gt; on a CInetAddr block.
        /// </summary>
        internal static T Of<T>(void* p) where T : class
        {
            if (p == null || *(IntPtr*)p == IntPtr.Zero) return null;
            return (T)GCHandle.FromIntPtr(*(IntPtr*)p).Target;
        }

        /// <summary>
        /// First releases the managed object's strings and, for composite objects, their nested
        /// native blocks. Then it frees the handle, clears the slot and frees the block. Null and
        /// cleared pointers are ignored.
        /// </summary>
        internal static void Delete(void* p)
        {
            if (p == null || *(IntPtr*)p == IntPtr.Zero) return;
            GCHandle h = GCHandle.FromIntPtr(*(IntPtr*)p);
            ((NativeObj)h.Target).Release();
            h.Free();
            *(IntPtr*)p = IntPtr.Zero;
            Marshal.FreeHGlobal((IntPtr)p);
        }
    }

    internal class InetAddrObj : NativeObj
    {
        /// <summary>
        /// Host and port are kept as text, and the port is parsed only when it is read.
        /// </summary>
        internal string Host = "", Port = "";
        /// <summary>
        /// Holds the IPv4 address found by AcquireIP, or null when the host has not been resolved
        /// or resolution failed.
        /// </summary>
        internal IPAddress IP;

        /// <summary>
        /// The IPAddress reference is shared between the two objects, not cloned.
        /// </summary>
        internal void CopyFrom(InetAddrObj o) { Host = o.Host; Port = o.Port; IP = o.IP; }

        /// <summary>
        /// A literal IPv4 host is used directly. Anything else, including an IPv6 literal, goes to
        /// DNS, and the first IPv4 result is taken. Array.Find returns null when there is none, and
        /// any exception also clears IP, so both cases return false.
        /// </summary>
        internal bool AcquireIP()
        {
            try
            {
                IPAddress ip;
                if (!IPAddress.TryParse(Host, out ip) || ip.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                    ip = Array.Find(Dns.GetHostAddresses(Host), a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
                IP = ip;
            }
            catch (Exception) { IP = null; }
            return IP != null;
        }

        /// <summary>
        /// Reads the cached IP, or parses Host when nothing is cached. IsValidIP has already
        /// ensured that one of these is IPv4, so there are exactly four bytes: 1,2,3,4 gives
        /// 0x01020304.
        /// </summary>
        internal uint IPLocal()
        {
            if (!IsValidIP()) return 0;
            byte[] b = (IP ?? IPAddress.Parse(Host)).GetAddressBytes();
            return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
        }

        /// <summary>
        /// Does no DNS lookup: a host name counts as valid only after AcquireIP has cached an
        /// address for it.
        /// </summary>
        internal bool IsValidIP()
        {
            IPAddress ip;
            return IP != null || (IPAddress.TryParse(Host, out ip) && ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
        }

        /// <summary>
        /// An empty port, a non-numeric port or a value outside 0..65535 gives 0.
        /// </summary>
        internal ushort PortLocal() { ushort n; return ushort.TryParse(Port, out n) ? n : (ushort)0; }
    }

    internal class AuthObj : NativeObj
    {
        internal string User = "", Password = "";
        internal void CopyFrom(AuthObj o) { User = o.User; Password = o.Password; }
    }

    internal class NewsTradeAuthObj : NativeObj
    {
        /// <summary>
        /// All fields start empty, and the constructors in INativeMethods map null arguments to "".
        /// </summary>
        internal string User = "", Password = "", NewPassword = "", AppName = "", AppVersion = "", SessionData = "", Company = "";
        internal void CopyFrom(NewsTradeAuthObj o)
        {
            User = o.User; Password = o.Password; NewPassword = o.NewPassword; AppName = o.AppName;
            AppVersion = o.AppVersion; SessionData = o.SessionData; Company = o.Company;
        }
    }

    /// <summary>
    /// Owns three nested native blocks created with the object. Callers reach them through the raw
    /// pointers handed out by the getters below, and this code reaches them through the managed
    /// properties.
    /// </summary>
    internal unsafe class NetSettingObj : NativeObj
    {
        internal CInetAddr* Server = Native.New<CInetAddr>(new InetAddrObj());
        internal CInetAddr* Proxy = Native.New<CInetAddr>(new InetAddrObj());
        internal CAuthenticationInfo* ProxyAuth = Native.New<CAuthenticationInfo>(new AuthObj());
        internal string ProxyType = "";

        internal InetAddrObj ServerAddr { get { return Native.Of<InetAddrObj>(Server); } }
        internal InetAddrObj ProxyAddr { get { return Native.Of<InetAddrObj>(Proxy); } }
        internal AuthObj ProxyAuthInfo { get { return Native.Of<AuthObj>(ProxyAuth); } }
        /// <summary>
        /// A proxy counts as in use only when both a proxy type and a proxy host are set.
        /// </summary>
        internal bool IsProxy { get { return ProxyType != "" && ProxyAddr.Host != ""; } }

        /// <summary>
        /// Copies field values into this object's own nested objects instead of sharing the other
        /// object's blocks, so pointers handed out earlier stay valid and keep pointing here.
        /// </summary>
        internal void CopyFrom(NetSettingObj o)
        {
            ServerAddr.CopyFrom(o.ServerAddr);
            ProxyAddr.CopyFrom(o.ProxyAddr);
            ProxyAuthInfo.CopyFrom(o.ProxyAuthInfo);
            ProxyType = o.ProxyType;
        }

        /// <summary>
        /// Deletes the nested blocks first and then this object's strings. Pointers returned by
        /// getServerInetAddr, getProxyInetAddr and getProxyAuthInfo are invalid afterwards.
        /// </summary>
        internal override void Release()
        {
            Native.Delete(Server); Native.Delete(Proxy); Native.Delete(ProxyAuth);
            base.Release();
        }
    }

    /// <summary>
    /// Combines an auth block and a network-settings block under the same ownership rules as
    /// NetSettingObj: copies go into its own nested blocks, and Release deletes them.
    /// </summary>
    internal unsafe class ConnectionInfoObj : NativeObj
    {
        internal CNewsTradeAuthInfo* Auth = Native.New<CNewsTradeAuthInfo>(new NewsTradeAuthObj());
        internal CNewsTradeNetworkSettingInfo* Net = Native.New<CNewsTradeNetworkSettingInfo>(new NetSettingObj());

        internal NewsTradeAuthObj AuthInfo { get { return Native.Of<NewsTradeAuthObj>(Auth); } }
        internal NetSettingObj NetInfo { get { return Native.Of<NetSettingObj>(Net); } }

        internal void CopyFrom(ConnectionInfoObj o) { AuthInfo.CopyFrom(o.AuthInfo); NetInfo.CopyFrom(o.NetInfo); }

        internal override void Release() { Native.Delete(Auth); Native.Delete(Net); base.Release(); }
    }

    /// <summary>
    /// Holds a connection status. INativeMethods builds a StatusObj only by copying another one.
    /// </summary>
    internal unsafe class StatusObj : NativeObj
    {
        internal bool Connected, Final;
        internal string Description = "";
        /// <summary>
        /// Owns its own settings block, which CopyFrom fills field by field.
        /// </summary>
        internal CNewsTradeNetworkSettingInfo* Net = Native.New<CNewsTradeNetworkSettingInfo>(new NetSettingObj());

        internal void CopyFrom(StatusObj o)
        {
            Connected = o.Connected; Final = o.Final; Description = o.Description;
            Native.Of<NetSettingObj>(Net).CopyFrom(Native.Of<NetSettingObj>(o.Net));
        }

        internal override void Release() { Native.Delete(Net); base.Release(); }
    }

    /// <summary>
    /// Base of every observable native object: the bridges of its wrappers, the observers-allowed
    /// flag, its error state and the session whose SDK thread delivers its updates.
    /// </summary>
    internal unsafe class ObservableObj : NativeObj
    {
        /// <summary>
        /// Holds the native bridge blocks attached to this object as raw pointers. The list itself
        /// is the lock for attach, detach and Notify.
        /// </summary>
        internal readonly List<IntPtr> Bridges = new List<IntPtr>();
        /// <summary>
        /// While set, Notify drops updates; notifyDefault does not check it.
        /// </summary>
        internal bool Disallowed;
        /// <summary>
        /// An empty string means no error; IsError tests for a non-empty one.
        /// </summary>
        internal string Error = "";
        /// <summary>
        /// May be null: then Request returns false and Notify delivers on the caller's thread.
        /// </summary>
        internal NewsTradeSession Session;

        internal ObservableObj(NewsTradeSession session) { Session = session; }

        /// <summary>Sends a request of this object through its session (see NewsTradeSession.Request); clears the last error.</summary>
        internal bool Request(Action<string[]> onLine, string verb, params string[] args)
        {
            // Cleared before sending, so an error from an earlier request does not outlive the new
            // one.
            Error = "";
            return Session != null && Session.Request(onLine, verb, args);
        }

        /// <summary>Ends a request with its final line: an ERR sets the error; then the observers hear of it.</summary>
        internal void Done(string[] final)
        {
            // final needs at least two entries. {"x","ERR","timeout"} sets Error to "timeout",
            // {"x","ERR"} sets "Request failed", and {"x","OK"} clears it.
            Error = final[1] == "ERR" ? (final.Length > 2 ? final[2] : "Request failed") : "";
            Notify();
        }

        /// <summary>
        /// Hands an update to every bridge of this object on the SDK's thread: at once when it
        /// already runs there, so that the update keeps its place before a later status.
        /// </summary>
        internal void Notify()
        {
            if (Disallowed) return;
            IntPtr[] bridges;
            // Takes a snapshot under the lock so that attach or detach during delivery cannot
            // break the loop.
            lock (Bridges) bridges = Bridges.ToArray();
            Action deliver = () =>
            {
                foreach (IntPtr b in bridges)
                {
                    obveRa.CCrossDomainBridge bridge;
                    lock (Bridges)
                    {
                        // Checks membership again at delivery time, because deliver may run later
                        // on the event thread. A bridge detached in the meantime is skipped, and
                        // its freed handle is never read.
                        if (!Bridges.Contains(b)) continue;
                        bridge = Module1.GetBridgeHandleTargetChecked((NativeBridgeHandle*)b);
                    }
                    // Handle runs outside the lock, so other threads that attach or detach are not
                    // blocked while a handler runs.
                    if (bridge != null) bridge.Handle();
                }
            };
            // A caller on another thread posts the delivery; a caller already on the event thread
            // delivers synchronously.
            if (Session != null && !Session.OnEventThread) Session.Post(deliver); else deliver();
        }
    }

    /// <summary>Native functions of the value and observable types.</summary>
    public static unsafe partial class INativeMethods
    {
        internal static T Of<T>(void* p) where T : class { return Native.Of<T>(p); }

        /// <summary>
        /// Releases any object created by Native.New, whatever its type, through Native.Delete.
        /// </summary>
        public static void delete(void* p, int size) { Native.Delete(p); }

        // CLock
        public static CLock* new_CLock() { return Native.New<CLock>(new NativeObj()); }
        /// <summary>
        /// The managed object itself is the lock object, so all code that locks on SyncRoot of the
        /// same CLock shares one monitor.
        /// </summary>
        public static object SyncRoot(CLock* p) { return Of<NativeObj>(p); }

        // CObservable
        public static void notify(CObservable* p) { Of<ObservableObj>(p).Notify(); }
        public static bool IsObserversAllowed(CObservable* p) { return !Of<ObservableObj>(p).Disallowed; }
        /// <summary>
        /// Disallowing stops Notify, but notifyDefault still delivers to the default bridge.
        /// </summary>
        public static void DisallowObservers(CObservable* p, bool bDisallow) { Of<ObservableObj>(p).Disallowed = bDisallow; }
        public static bool IsError(CObservable* p) { return Of<ObservableObj>(p).Error != ""; }
        /// <summary>
        /// The error text is kept under the key "error", so repeated calls return the same pointer.
        /// </summary>
        public static Std.NativeString* ErrorMessage(CObservable* p) { ObservableObj o = Of<ObservableObj>(p); return o.Str("error", o.Error); }

        /// <summary>Wraps a managed bridge in a native one and lets the observable deliver to it.</summary>
        public static CNative2ManagedEventBridge* attach(CObservable* p, obveRa.CCrossDomainBridge bridge)
        {
            // The bridge is registered only when p resolves to an observable, but it is returned
            // either way and is freed only by detach.
            CNative2ManagedEventBridge* b = (CNative2ManagedEventBridge*)Marshal.AllocHGlobal(IntPtr.Size);
            Module1.CreateBridgeHandle((NativeBridgeHandle*)b);
            Module1.SetBridgeHandleTarget((NativeBridgeHandle*)b, bridge);
            ObservableObj o = Of<ObservableObj>(p);
            if (o != null) lock (o.Bridges) o.Bridges.Add((IntPtr)b);
            return b;
        }

        /// <summary>An update nobody observes goes to the session's default handler, if it has one.</summary>
        public static void notifyDefault(CObservable* p, obveRa.CObservableME observable)
        {
            // Delivers through the session's default bridge, ignoring the Bridges list and the
            // Disallowed flag.
            ObservableObj o = Of<ObservableObj>(p);
            if (o == null || o.Session == null) return;
            obveRa.CCrossDomainBridge bridge = Module1.GetBridgeHandleTargetChecked((NativeBridgeHandle*)o.Session.DefaultBridge);
            if (bridge != null) bridge.Handle(observable);
        }

        public static void detach(CObservable* p, CNative2ManagedEventBridge* b)
        {
            ObservableObj o = Of<ObservableObj>(p);
            // Removes the bridge under the lock before its handle is freed, so a pending Notify
            // delivery, which checks again under the same lock, skips it.
            if (o != null) lock (o.Bridges) o.Bridges.Remove((IntPtr)b);
            Module1.FreeBridgeHandle((NativeBridgeHandle*)b);
            Marshal.FreeHGlobal((IntPtr)b);
        }

        // CInetAddr
        public static CInetAddr* new_CInetAddr(string host, string port)
        {
            InetAddrObj o = new InetAddrObj();
            // A null host or port becomes "".
            o.Host = host ?? ""; o.Port = port ?? "";
            return Native.New<CInetAddr>(o);
        }

        public static CInetAddr* new_CInetAddr(CInetAddr* r)
        {
            InetAddrObj o = new InetAddrObj();
            // The copy constructors copy fields into a new object, and the source keeps its own
            // strings and blocks.
            o.CopyFrom(Of<InetAddrObj>(r));
            return Native.New<CInetAddr>(o);
        }

        // CAuthenticationInfo
        public static CAuthenticationInfo* new_CAuthenticationInfo(string user, string password)
        {
            AuthObj o = new AuthObj();
            o.User = user ?? ""; o.Password = password ?? "";
            return Native.New<CAuthenticationInfo>(o);
        }

        public static CAuthenticationInfo* new_CAuthenticationInfo(CAuthenticationInfo* r)
        {
            AuthObj o = new AuthObj();
            o.CopyFrom(Of<AuthObj>(r));
            return Native.New<CAuthenticationInfo>(o);
        }

        // CNewsTradeAuthInfo
        public static CNewsTradeAuthInfo* new_CNewsTradeAuthInfo(string user, string password, string newPassword, string appName, string appVersion, string sessionData, string company)
        {
            NewsTradeAuthObj o = new NewsTradeAuthObj();
            o.User = user ?? ""; o.Password = password ?? ""; o.NewPassword = newPassword ?? ""; o.AppName = appName ?? "";
            o.AppVersion = appVersion ?? ""; o.SessionData = sessionData ?? ""; o.Company = company ?? "";
            return Native.New<CNewsTradeAuthInfo>(o);
        }

        public static CNewsTradeAuthInfo* new_CNewsTradeAuthInfo(CNewsTradeAuthInfo* r)
        {
            NewsTradeAuthObj o = new NewsTradeAuthObj();
            o.CopyFrom(Of<NewsTradeAuthObj>(r));
            return Native.New<CNewsTradeAuthInfo>(o);
        }

        public static void assign_CNewsTradeAuthInfo(CNewsTradeAuthInfo* l, CNewsTradeAuthInfo* r) { Of<NewsTradeAuthObj>(l).CopyFrom(Of<NewsTradeAuthObj>(r)); }
        public static IntPtr get_username(CNewsTradeAuthInfo* p) { NewsTradeAuthObj o = Of<NewsTradeAuthObj>(p); return (IntPtr)o.Str("user", o.User); }
        public static IntPtr get_password(CNewsTradeAuthInfo* p) { NewsTradeAuthObj o = Of<NewsTradeAuthObj>(p); return (IntPtr)o.Str("password", o.Password); }
        public static IntPtr get_newpassword(CNewsTradeAuthInfo* p) { NewsTradeAuthObj o = Of<NewsTradeAuthObj>(p); return (IntPtr)o.Str("newpassword", o.NewPassword); }
        public static IntPtr get_appname(CNewsTradeAuthInfo* p) { NewsTradeAuthObj o = Of<NewsTradeAuthObj>(p); return (IntPtr)o.Str("appname", o.AppName); }
        public static IntPtr get_appversion(CNewsTradeAuthInfo* p) { NewsTradeAuthObj o = Of<NewsTradeAuthObj>(p); return (IntPtr)o.Str("appversion", o.AppVersion); }
        public static IntPtr get_companyName(CNewsTradeAuthInfo* p) { NewsTradeAuthObj o = Of<NewsTradeAuthObj>(p); return (IntPtr)o.Str("company", o.Company); }

        // CNewsTradeNetworkSettingInfo
        public static CNewsTradeNetworkSettingInfo* new_CNewsTradeNetworkSettingInfo(CInetAddr* server, CInetAddr* proxy, CAuthenticationInfo* proxyAuth, string proxyType)
        {
            // Copies into the nested objects created by NetSettingObj's constructor instead of
            // adopting the caller's blocks, so server, proxy and proxyAuth stay owned by the
            // caller.
            NetSettingObj o = new NetSettingObj();
            o.ServerAddr.CopyFrom(Of<InetAddrObj>(server));
            o.ProxyAddr.CopyFrom(Of<InetAddrObj>(proxy));
            o.ProxyAuthInfo.CopyFrom(Of<AuthObj>(proxyAuth));
            o.ProxyType = proxyType ?? "";
            return Native.New<CNewsTradeNetworkSettingInfo>(o);
        }

        public static CNewsTradeNetworkSettingInfo* new_CNewsTradeNetworkSettingInfo(CNewsTradeNetworkSettingInfo* r)
        {
            NetSettingObj o = new NetSettingObj();
            o.CopyFrom(Of<NetSettingObj>(r));
            return Native.New<CNewsTradeNetworkSettingInfo>(o);
        }

        public static void assign_CNewsTradeNetworkSettingInfo(CNewsTradeNetworkSettingInfo* l, CNewsTradeNetworkSettingInfo* r) { Of<NetSettingObj>(l).CopyFrom(Of<NetSettingObj>(r)); }
        public static void setProxyInetAddr(CNewsTradeNetworkSettingInfo* p, CInetAddr* addr) { Of<NetSettingObj>(p).ProxyAddr.CopyFrom(Of<InetAddrObj>(addr)); }

        /// <summary>
        /// With bResolveDNS set, resolves the proxy host first and ignores the result. Either way
        /// it returns the owned proxy pointer.
        /// </summary>
        public static CInetAddr* getProxyInetAddr(CNewsTradeNetworkSettingInfo* p, bool bResolveDNS)
        {
            NetSettingObj o = Of<NetSettingObj>(p);
            if (bResolveDNS) o.ProxyAddr.AcquireIP();
            return o.Proxy;
        }

        /// <summary>
        /// These pointers belong to the settings object, and NetSettingObj.Release deletes them
        /// with it.
        /// </summary>
        public static CInetAddr* getServerInetAddr(CNewsTradeNetworkSettingInfo* p) { return Of<NetSettingObj>(p).Server; }
        public static CAuthenticationInfo* getProxyAuthInfo(CNewsTradeNetworkSettingInfo* p) { return Of<NetSettingObj>(p).ProxyAuth; }
        public static void setProxyAuthInfo(CNewsTradeNetworkSettingInfo* p, CAuthenticationInfo* a) { Of<NetSettingObj>(p).ProxyAuthInfo.CopyFrom(Of<AuthObj>(a)); }
        /// <summary>
        /// The proxy type is kept as a native string under the key "proxytype".
        /// </summary>
        public static IntPtr get_ProxyProtocolName(CNewsTradeNetworkSettingInfo* p) { NetSettingObj o = Of<NetSettingObj>(p); return (IntPtr)o.Str("proxytype", o.ProxyType); }
        public static bool IsProxy(CNewsTradeNetworkSettingInfo* p) { return Of<NetSettingObj>(p).IsProxy; }

        // CNewsTradeConnectionInfo
        public static CNewsTradeConnectionInfo* new_CNewsTradeConnectionInfo(CNewsTradeAuthInfo* auth, CNewsTradeNetworkSettingInfo* net)
        {
            ConnectionInfoObj o = new ConnectionInfoObj();
            // Copies the values of auth and net, so the caller keeps ownership of both arguments.
            o.AuthInfo.CopyFrom(Of<NewsTradeAuthObj>(auth));
            o.NetInfo.CopyFrom(Of<NetSettingObj>(net));
            return Native.New<CNewsTradeConnectionInfo>(o);
        }

        public static CNewsTradeConnectionInfo* new_CNewsTradeConnectionInfo(CNewsTradeConnectionInfo* r)
        {
            ConnectionInfoObj o = new ConnectionInfoObj();
            o.CopyFrom(Of<ConnectionInfoObj>(r));
            return Native.New<CNewsTradeConnectionInfo>(o);
        }

        public static void assign_CNewsTradeConnectionInfo(CNewsTradeConnectionInfo* l, CNewsTradeConnectionInfo* r) { Of<ConnectionInfoObj>(l).CopyFrom(Of<ConnectionInfoObj>(r)); }
        /// <summary>
        /// Returns the nested block owned by the connection info, so changes made through it apply
        /// to this object.
        /// </summary>
        public static CNewsTradeAuthInfo* getNewsTradeAuthInfo(CNewsTradeConnectionInfo* p) { return Of<ConnectionInfoObj>(p).Auth; }
        public static void setNewsTradeAuthInfo(CNewsTradeConnectionInfo* p, CNewsTradeAuthInfo* a) { Of<ConnectionInfoObj>(p).AuthInfo.CopyFrom(Of<NewsTradeAuthObj>(a)); }
        public static CNewsTradeNetworkSettingInfo* getNewsTradeNetworkSettingInfo(CNewsTradeConnectionInfo* p) { return Of<ConnectionInfoObj>(p).Net; }

        // CConnectionStatusInfo
        public static CConnectionStatusInfo* new_CConnectionStatusInfo(CConnectionStatusInfo* r)
        {
            // Builds a status only by copying, and the copy gets its own settings block.
            StatusObj o = new StatusObj();
            o.CopyFrom(Of<StatusObj>(r));
            return Native.New<CConnectionStatusInfo>(o);
        }

        public static void assign_CConnectionStatusInfo(CConnectionStatusInfo* l, CConnectionStatusInfo* r) { Of<StatusObj>(l).CopyFrom(Of<StatusObj>(r)); }
        public static bool isConnected(CConnectionStatusInfo* p) { return Of<StatusObj>(p).Connected; }
        public static bool isFinal(CConnectionStatusInfo* p) { return Of<StatusObj>(p).Final; }
        public static IntPtr getStatusDescription(CConnectionStatusInfo* p) { StatusObj o = Of<StatusObj>(p); return (IntPtr)o.Str("description", o.Description); }
        /// <summary>
        /// Returns the status's own settings block, which is deleted with the status.
        /// </summary>
        public static CNewsTradeNetworkSettingInfo* getNetworkSettingsInfo(CConnectionStatusInfo* p) { return Of<StatusObj>(p).Net; }
    }
}
