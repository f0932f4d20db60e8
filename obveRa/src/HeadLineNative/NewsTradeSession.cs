// The news session behind CNewsTrade: the SDK's connection to the news server.
//
// Protocol (the project's own, served by stubs/NewsServer): plain UTF-8 lines over TCP ending
// in "\n", fields separated by TAB; inside a field "\\", "\t" and "\n" escape a backslash, a TAB
// and a newline. A request is "<id> TAB <VERB> [TAB arg]..."; the server answers with zero or
// more "<id> TAB ROW TAB field..." lines and one final "<id> TAB OK [TAB field]..." or
// "<id> TAB ERR TAB reason".
// The session starts with "LOGIN user password newPassword appName appVersion company", whose
// OK carries daysToExpire, accessLevel, historicalDepth, v8derMode, filterLengthLimit and
// profileSlots; "ERRLOG text" uploads one of the session's errors.
// Requests of the session's objects go out with Request: their reply lines reach the object's
// handler on the event thread, the final OK or ERR last. Lines with id 0 are the server's pushes,
// "0 TAB <KIND> TAB field...", handed to the handlers that asked for that kind with OnPush.
// A headline travels as the fields HeadLineObj.Parse reads (Headline.cs).
//
// Start connects (through the HTTP proxy with CONNECT when the settings name one) and logs in on
// a background thread. A refused login ends the session with a Final status; a failed or lost
// connection is reported as not connected and retried until Stop, which ends with a Final status.
// Status callbacks and observer updates are delivered in order on the session's event thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NativeBridgeHandle = HeadLineNative.CNative2ManagedEventBridge;
using NativeCxnBridgeHandle = HeadLineNative.CCxnStatusNative2ManagedEventBridge;

namespace HeadLineNative
{
    internal unsafe class NewsTradeSession : NativeObj
    {
        internal const int RetryDelayMs = 1000;

        private readonly ConnectionInfoObj m_Info = new ConnectionInfoObj();
        private NetSettingObj m_NextNet;
        private readonly CCxnStatusNative2ManagedEventBridge* m_CxnBridge;
        internal readonly CNative2ManagedEventBridge* DefaultBridge;
        private readonly string m_LogPath;
        private StreamWriter m_Log;
        internal bool ErrorAutoUpload;
        private readonly List<string> m_PendingErrors = new List<string>();

        internal int DaysToExpire, AccessLevel;
        internal uint HistoricalDepth, FilterLengthLimit, ProfileSlots;
        internal bool V8derMode;
        internal readonly CNetStat* NetStat;
        internal readonly CProfileMgr* ProfileMgr;

        private readonly object m_Sync = new object();
        private Thread m_Thread;
        private volatile bool m_Stopping;
        private readonly ManualResetEvent m_Wake = new ManualResetEvent(false);
        private TcpClient m_Client;
        private Stream m_Stream, m_In;
        private bool m_LoggedIn;
        private int m_NextId;
        private readonly Dictionary<int, Action<string[]>> m_Requests = new Dictionary<int, Action<string[]>>();
        private readonly List<KeyValuePair<string, Action<string[]>>> m_Pushes = new List<KeyValuePair<string, Action<string[]>>>();

        private readonly BlockingCollection<Action> m_Events = new BlockingCollection<Action>();
        private readonly Thread m_EventThread;
        private volatile bool m_Released;

        internal NewsTradeSession(ConnectionInfoObj info, CCxnStatusNative2ManagedEventBridge* cxnBridge, CNative2ManagedEventBridge* defaultBridge, string logPath)
        {
            m_Info.CopyFrom(info);
            m_CxnBridge = cxnBridge;
            DefaultBridge = defaultBridge;
            m_LogPath = logPath ?? "";
            ProfileMgr = Native.New<CProfileMgr>(new ProfileMgrObj(this));
            NetStat = Native.New<CNetStat>(new NativeObj());
            Thread events = m_EventThread = new Thread(() => { foreach (Action a in m_Events.GetConsumingEnumerable()) Deliver(a); });
            events.IsBackground = true;
            events.Name = "NewsTrade events";
            events.Start();
        }

        /// <summary>Queues work for the session's event thread.</summary>
        internal void Post(Action a)
        {
            try { m_Events.Add(a); } catch (InvalidOperationException) { }
        }

        internal object SyncRoot { get { return m_Sync; } }
        internal bool OnEventThread { get { return Thread.CurrentThread == m_EventThread; } }

        private void Deliver(Action a)
        {
            if (m_Released) return;
            try { a(); }
            catch (Exception e) { RecordError("Callback failed: " + e.Message); }
        }

        internal bool Start()
        {
            lock (m_Sync)
            {
                if (m_Thread != null) return false;
                m_Stopping = false;
                m_Wake.Reset();
                m_Thread = new Thread(Run);
                m_Thread.IsBackground = true;
                m_Thread.Name = "NewsTrade connection";
                m_Thread.Start();
                return true;
            }
        }

        internal void Stop()
        {
            Thread t;
            lock (m_Sync)
            {
                t = m_Thread;
                if (t == null) return;
                m_Stopping = true;
                m_Wake.Set();
                CloseConnection();
            }
            if (t != Thread.CurrentThread) t.Join(10000);
            lock (m_Sync) m_Thread = null;
            Log("Session stopped");
            Status(false, true, "Session stopped");
        }

        internal bool Resume()
        {
            lock (m_Sync) if (m_Thread != null) return true;
            return Start();
        }

        internal void SetNextNetworkSettings(NetSettingObj net)
        {
            lock (m_Sync)
            {
                m_NextNet = new NetSettingObj();
                m_NextNet.CopyFrom(net);
            }
        }

        private void Run()
        {
            while (!m_Stopping)
            {
                lock (m_Sync)
                {
                    if (m_NextNet != null)
                    {
                        m_Info.NetInfo.CopyFrom(m_NextNet);
                        m_NextNet.Release();
                        m_NextNet = null;
                    }
                }
                InetAddrObj server = m_Info.NetInfo.ServerAddr;
                string where = server.Host + ":" + server.Port;
                try
                {
                    Connect();
                    string[] reply = Login();
                    if (reply[1] != "OK")
                    {
                        string reason = reply.Length > 2 ? reply[2] : "Login refused";
                        Log("Login refused: " + reason);
                        CloseConnection();
                        lock (m_Sync) { if (m_Stopping) return; m_Thread = null; }
                        Status(false, true, reason);
                        return;
                    }
                    DaysToExpire = int.Parse(reply[2]);
                    AccessLevel = int.Parse(reply[3]);
                    HistoricalDepth = uint.Parse(reply[4]);
                    V8derMode = reply[5] == "1";
                    FilterLengthLimit = uint.Parse(reply[6]);
                    ProfileSlots = uint.Parse(reply[7]);
                    lock (m_Sync) m_LoggedIn = true;
                    Log("Connected to " + where);
                    Native.Of<ProfileMgrObj>(ProfileMgr).DrainAgain();
                    Status(true, false, "Connected to " + where);
                    UploadPendingErrors();
                    ReadReplies();
                    if (m_Stopping) return;
                    RecordError("Connection to " + where + " lost");
                    Status(false, false, "Connection to " + where + " lost");
                }
                catch (Exception e)
                {
                    if (m_Stopping) return;
                    RecordError("Cannot connect to " + where + ": " + e.GetBaseException().Message);
                    Status(false, false, "Cannot connect to " + where + ": " + e.GetBaseException().Message);
                }
                CloseConnection();
                m_Wake.WaitOne(RetryDelayMs);
            }
        }

        private void Connect()
        {
            NetSettingObj net = m_Info.NetInfo;
            InetAddrObj target = net.IsProxy ? net.ProxyAddr : net.ServerAddr;
            TcpClient client = new TcpClient();
            lock (m_Sync)
            {
                if (m_Stopping) throw new IOException("Session stopped");
                m_Client = client;
            }
            if (!client.ConnectAsync(target.Host, target.PortLocal()).Wait(10000))
                throw new IOException("Connection timed out");
            Stream stream = client.GetStream();
            if (net.IsProxy) ProxyConnect(stream, net);
            lock (m_Sync) { m_Stream = stream; m_In = new BufferedStream(stream); }
        }

        /// <summary>Opens a tunnel through an HTTP proxy with CONNECT, with Basic credentials when given.</summary>
        private static void ProxyConnect(Stream stream, NetSettingObj net)
        {
            string target = net.ServerAddr.Host + ":" + net.ServerAddr.Port;
            StringBuilder req = new StringBuilder("CONNECT " + target + " HTTP/1.1\r\nHost: " + target + "\r\n");
            AuthObj auth = net.ProxyAuthInfo;
            if (auth.User != "")
                req.Append("Proxy-Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(auth.User + ":" + auth.Password)) + "\r\n");
            byte[] bytes = Encoding.ASCII.GetBytes(req.Append("\r\n").ToString());
            stream.Write(bytes, 0, bytes.Length);
            StringBuilder head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0) throw new IOException("Proxy closed the connection");
                head.Append((char)b);
            }
            string status = head.ToString().Split('\r')[0];
            string[] parts = status.Split(' ');
            if (parts.Length < 2 || parts[1] != "200") throw new IOException("Proxy refused: " + status);
        }

        private string[] Login()
        {
            NewsTradeAuthObj a = m_Info.AuthInfo;
            int id = Send("LOGIN", a.User, a.Password, a.NewPassword, a.AppName, a.AppVersion, a.Company);
            string[] reply = ReadLine();
            if (reply == null) throw new IOException("Server closed the connection");
            if (reply[0] != id.ToString()) throw new IOException("Unexpected reply to LOGIN");
            return reply;
        }

        private int Send(string verb, params string[] args)
        {
            lock (m_Sync)
            {
                int id = ++m_NextId;
                StringBuilder line = new StringBuilder(id.ToString()).Append('\t').Append(verb);
                foreach (string a in args) line.Append('\t').Append(Escape(a));
                byte[] bytes = Encoding.UTF8.GetBytes(line.Append('\n').ToString());
                if (m_Stream == null) throw new IOException("Not connected");
                m_Stream.Write(bytes, 0, bytes.Length);
                return id;
            }
        }

        /// <summary>
        /// Sends a request for one of the session's objects: each reply line ("id ROW ...", then
        /// "id OK ..." or "id ERR reason") goes to onLine on the event thread. False when the
        /// session is not logged in or the request can't be written.
        /// </summary>
        internal bool Request(Action<string[]> onLine, string verb, params string[] args)
        {
            lock (m_Sync)
            {
                if (!m_LoggedIn) return false;
                try { m_Requests[Send(verb, args)] = onLine; }
                catch (Exception) { return false; }
                return true;
            }
        }

        /// <summary>Hands the server's pushes of one kind ("0 KIND field...") to handler on the event thread.</summary>
        internal void OnPush(string kind, Action<string[]> handler)
        {
            lock (m_Sync) m_Pushes.Add(new KeyValuePair<string, Action<string[]>>(kind, handler));
        }

        internal void RemovePush(Action<string[]> handler)
        {
            lock (m_Sync) m_Pushes.RemoveAll(k => k.Value == handler);
        }

        /// <summary>
        /// Reads the server's lines until the connection ends and hands each to its request's
        /// handler or to the push handlers; an ERR reply that nobody waits for is an error of the session.
        /// </summary>
        private void ReadReplies()
        {
            string[] f;
            while ((f = ReadLine()) != null)
            {
                if (f.Length < 2) continue;
                string[] line = f;
                Action<string[]> h = null;
                lock (m_Sync)
                {
                    int id;
                    if (f[0] == "0")
                    {
                        foreach (KeyValuePair<string, Action<string[]>> k in m_Pushes)
                            if (k.Key == f[1]) { Action<string[]> p = k.Value; Post(() => p(line)); }
                        continue;
                    }
                    if (int.TryParse(f[0], out id) && m_Requests.TryGetValue(id, out h) && (f[1] == "OK" || f[1] == "ERR"))
                        m_Requests.Remove(id);
                }
                if (h != null) Post(() => h(line));
                else if (f.Length > 2 && f[1] == "ERR") RecordError(f[2]);
            }
        }

        private string[] ReadLine()
        {
            Stream s;
            lock (m_Sync) s = m_In;
            if (s == null) return null;
            List<byte> bytes = new List<byte>();
            try
            {
                int b;
                while ((b = s.ReadByte()) >= 0 && b != '\n') bytes.Add((byte)b);
                if (b < 0) return null;
            }
            catch (Exception) { return null; }
            string line = Encoding.UTF8.GetString(bytes.ToArray()).TrimEnd('\r');
            string[] f = line.Split('\t');
            for (int i = 0; i < f.Length; i++) f[i] = Unescape(f[i]);
            return f;
        }

        private void CloseConnection()
        {
            lock (m_Sync)
            {
                m_LoggedIn = false;
                foreach (KeyValuePair<int, Action<string[]>> r in m_Requests)
                {
                    string[] line = { r.Key.ToString(), "ERR", "Connection lost" };
                    Action<string[]> h = r.Value;
                    Post(() => h(line));
                }
                m_Requests.Clear();
                if (m_Client != null) m_Client.Close();
                m_Client = null;
                m_Stream = m_In = null;
            }
        }

        internal static string Escape(string s)
        {
            return (s ?? "").Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        }

        internal static string Unescape(string s)
        {
            StringBuilder r = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { r.Append(s[i]); continue; }
                char c = s[++i];
                r.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
            }
            return r.ToString();
        }

        /// <summary>Hands a connection status to the caller's handler on the event thread.</summary>
        private void Status(bool connected, bool final, string description)
        {
            StatusObj o = new StatusObj();
            o.Connected = connected;
            o.Final = final;
            o.Description = description;
            Native.Of<NetSettingObj>(o.Net).CopyFrom(m_Info.NetInfo);
            CConnectionStatusInfo* info = Native.New<CConnectionStatusInfo>(o);
            Post(() =>
            {
                try { Module1.GetCxnBridgeHandleTarget((NativeCxnBridgeHandle*)m_CxnBridge).Handle(info); }
                finally { Native.Delete(info); }
            });
        }

        internal void EnableLog(bool bEnable)
        {
            lock (m_Sync)
            {
                // A session released by its finalizer at exit may find the log's stream finalized first.
                try { if (m_Log != null) m_Log.Dispose(); } catch (ObjectDisposedException) { }
                m_Log = null;
                if (!bEnable) return;
                string path = m_LogPath == "" || Directory.Exists(m_LogPath) ? Path.Combine(m_LogPath, "NewsTrade.log") : m_LogPath;
                m_Log = new StreamWriter(path, true);
                m_Log.AutoFlush = true;
            }
            Log("Log started");
        }

        internal void Log(string text)
        {
            lock (m_Sync) if (m_Log != null) m_Log.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + text);
        }

        /// <summary>Logs an error and, with auto upload on, sends it to the server now or after the next login.</summary>
        internal void RecordError(string text)
        {
            Log("ERROR " + text);
            if (!ErrorAutoUpload) return;
            lock (m_Sync) m_PendingErrors.Add(text);
            UploadPendingErrors();
        }

        private void UploadPendingErrors()
        {
            lock (m_Sync)
            {
                if (!m_LoggedIn) return;
                try
                {
                    foreach (string e in m_PendingErrors) Send("ERRLOG", e);
                    m_PendingErrors.Clear();
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Ends the connection and the event thread without further callbacks: the caller frees
        /// the bridges next.
        /// </summary>
        internal override void Release()
        {
            Thread t;
            lock (m_Sync) { t = m_Thread; m_Stopping = true; m_Wake.Set(); CloseConnection(); }
            if (t != null && t != Thread.CurrentThread) t.Join(10000);
            m_Released = true;
            m_Events.CompleteAdding();
            if (m_EventThread != Thread.CurrentThread) m_EventThread.Join(10000);
            EnableLog(false);
            Native.Delete(NetStat);
            Native.Delete(ProfileMgr);
            base.Release();
        }
    }
}
