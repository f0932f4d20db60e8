// NewsServer - a plain stand-in for the news service, which this project cannot have.
// It serves invented data from a text file (news-data.txt) and listens on 127.0.0.1 only.
//
// Wire protocol
// -------------
// Plain UTF-8 text lines over TCP, each terminated by "\n" (a trailing "\r" is accepted
// and stripped). Fields are separated by TAB. Inside a field, backslash escapes are used:
// "\\" = backslash, "\t" = TAB, "\n" = newline. A line is split on raw TABs first, then
// each field is unescaped.
//
//   request:  <id> TAB <VERB> [TAB arg]...         (id = client-chosen decimal number)
//   reply:    zero or more   <id> TAB ROW TAB field...
//             then exactly one final line:
//                            <id> TAB OK [TAB field]...
//                         or <id> TAB ERR TAB <reason>
//
// Verbs:
//   LOGIN user password newPassword appName appVersion company
//         -> OK daysToExpire accessLevel historicalDepth v8derMode(0|1) filterLengthLimit profileSlots
//         -> ERR Invalid user name or password | ERR Account <user> expired on yyyy-MM-dd
//         A non-empty newPassword replaces the account's password (in memory only).
//   ERRLOG text  -> records "user: text", OK
//   PING         -> OK
//   The other verbs are described at the top of the file that serves them (Headlines.cs and the
//   files beside it). Pushes, sent without a request, carry id 0: 0 TAB <KIND> TAB field...
//   Any verb other than LOGIN before a successful LOGIN -> ERR Not logged in
//   Unknown verb -> ERR Unknown request <VERB>

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace NewsServer
{
    public class Account
    {
        public string User, Password;
        public DateTime Expiry;
        public int AccessLevel, HistoricalDepthDays, ProfileSlots;
        public List<string> Wires = new List<string>(); // base wire ids; contains "*" for all
        public bool AllWires => Wires.Contains("*");
    }

    public class Wire
    {
        public string BaseWireId, Description, ProviderService;
    }

    public class SubWire
    {
        public string BaseWireId, SubWireId, Description;
    }

    public class Topic
    {
        public string Code, Description;
    }

    public class Company
    {
        public string Ticker, Exchange, Name;
    }

    public partial class Story
    {
        public string ResourceId, WireId, Headline, Synopsis = "";
        public DateTime Time;
        public List<string> Tickers = new List<string>();
        public List<string> Topics = new List<string>();
        public List<string> Body = new List<string>(); // one paragraph each; empty = headline-only
        public string BaseWireId => WireId.Split('/')[0];
        public string SubWireId => WireId.Contains("/") ? WireId.Substring(WireId.IndexOf('/') + 1) : "";
    }

    public partial class NewsData
    {
        public int V8derMode;
        public int FilterLengthLimit = 1024;
        public List<Account> Accounts = new List<Account>();
        public List<Wire> Wires = new List<Wire>();
        public List<SubWire> SubWires = new List<SubWire>();
        public List<Topic> Topics = new List<Topic>();
        public List<Company> Companies = new List<Company>();
        public List<Story> Stories = new List<Story>();

        public static NewsData Load(string file)
        {
            var d = new NewsData();
            Story last = null;
            int lineNo = 0;
            foreach (var raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                lineNo++;
                var line = raw.TrimEnd('\r');
                if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                var f = line.Split('\t');
                string F(int i) => i < f.Length ? f[i] : "";
                try
                {
                    switch (f[0])
                    {
                        case "SETTING":
                            if (F(1) == "V8derMode") d.V8derMode = int.Parse(F(2));
                            else if (F(1) == "FilterLengthLimit") d.FilterLengthLimit = int.Parse(F(2));
                            break;
                        case "ACCOUNT":
                            d.Accounts.Add(new Account
                            {
                                User = F(1), Password = F(2), Expiry = ParseDate(F(3)),
                                AccessLevel = int.Parse(F(4)), HistoricalDepthDays = int.Parse(F(5)),
                                ProfileSlots = int.Parse(F(6)), Wires = List(F(7))
                            });
                            break;
                        case "WIRE":
                            d.Wires.Add(new Wire { BaseWireId = F(1), Description = F(2), ProviderService = F(3) });
                            break;
                        case "SUBWIRE":
                            d.SubWires.Add(new SubWire { BaseWireId = F(1), SubWireId = F(2), Description = F(3) });
                            break;
                        case "TOPIC":
                            d.Topics.Add(new Topic { Code = F(1), Description = F(2) });
                            break;
                        case "COMPANY":
                            d.Companies.Add(new Company { Ticker = F(1), Exchange = F(2), Name = F(3) });
                            break;
                        case "STORY":
                            last = ParseStory(f, DateTime.ParseExact(F(2), "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
                            d.Stories.Add(last);
                            break;
                        case "SYNOPSIS":
                            if (last == null) throw new FormatException("SYNOPSIS without STORY");
                            last.Synopsis = F(1);
                            break;
                        case "BODY":
                            if (last == null) throw new FormatException("BODY without STORY");
                            last.Body.Add(F(1));
                            break;
                        default:
                            throw new FormatException("unknown record type " + f[0]);
                    }
                }
                catch (Exception e) when (e is FormatException || e is OverflowException)
                {
                    throw new FormatException($"{file}({lineNo}): {e.Message}", e);
                }
            }
            return d;
        }

        /// <summary>A story from the fields of a STORY record, published at the time given.</summary>
        public static Story ParseStory(string[] f, DateTime time)
        {
            string F(int i) => i < f.Length ? f[i] : "";
            return new Story { ResourceId = F(1), Time = time, WireId = F(3), Tickers = List(F(4)), Topics = List(F(5)), Headline = F(6) };
        }

        static DateTime ParseDate(string s) =>
            DateTime.ParseExact(s, "yyyy-MM-dd", CultureInfo.InvariantCulture);

        static List<string> List(string s)
        {
            var r = new List<string>();
            if (s == "-" || s.Length == 0) return r;
            foreach (var p in s.Split(','))
                if (p.Trim().Length > 0) r.Add(p.Trim());
            return r;
        }
    }

    public partial class Server
    {
        public NewsData Data { get; }
        readonly List<string> recordedErrors = new List<string>();
        readonly List<Connection> connections = new List<Connection>();
        TcpListener listener;
        Thread acceptThread;
        volatile bool stopping;

        public Server(string dataFile)
        {
            Data = NewsData.Load(dataFile);
        }

        /// <summary>"user: text" for each ERRLOG received; the server adds under lock(RecordedErrors),
        /// added before the OK reply is sent.</summary>
        public List<string> RecordedErrors => recordedErrors;

        /// <summary>Called for each recorded error (user, text), e.g. to print it.</summary>
        public event Action<string, string> ErrorRecorded;

        public int Start(int port)
        {
            stopping = false;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "NewsServer accept" };
            acceptThread.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            stopping = true;
            try { listener?.Stop(); } catch { }
            List<Connection> all;
            lock (connections) { all = new List<Connection>(connections); connections.Clear(); }
            foreach (var c in all) c.Close();
            acceptThread?.Join(2000);
        }

        void AcceptLoop()
        {
            while (!stopping)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch { if (stopping) return; continue; }
                var conn = new Connection(this, client);
                lock (connections)
                {
                    if (stopping) { conn.Close(); return; }
                    connections.Add(conn);
                }
                new Thread(conn.Run) { IsBackground = true, Name = "NewsServer client" }.Start();
            }
        }

        internal void Remove(Connection c)
        {
            lock (connections) connections.Remove(c);
        }

        internal void RecordError(string user, string text)
        {
            lock (recordedErrors) recordedErrors.Add(user + ": " + text);
            ErrorRecorded?.Invoke(user, text);
        }

        public static string Escape(string s)
        {
            if (s == null) return "";
            var sb = new StringBuilder(s.Length);
            foreach (var ch in s)
            {
                if (ch == '\\') sb.Append("\\\\");
                else if (ch == '\t') sb.Append("\\t");
                else if (ch == '\n') sb.Append("\\n");
                else sb.Append(ch);
            }
            return sb.ToString();
        }

        public static string Unescape(string s)
        {
            if (s == null || s.IndexOf('\\') < 0) return s ?? "";
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (ch == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    if (n == 't') sb.Append('\t');
                    else if (n == 'n') sb.Append('\n');
                    else sb.Append(n); // "\\" and any other escaped char -> itself
                }
                else sb.Append(ch);
            }
            return sb.ToString();
        }

        /// <summary>Splits a protocol line on raw TABs and unescapes each field.</summary>
        public static string[] SplitLine(string line)
        {
            var f = line.Split('\t');
            for (int i = 0; i < f.Length; i++) f[i] = Unescape(f[i]);
            return f;
        }

        public static string JoinLine(IEnumerable<string> fields)
        {
            var sb = new StringBuilder();
            foreach (var f in fields)
            {
                if (sb.Length > 0) sb.Append('\t');
                sb.Append(Escape(f));
            }
            return sb.ToString();
        }

        internal partial class Connection
        {
            readonly Server server;
            readonly TcpClient client;
            readonly NetworkStream stream;
            readonly StreamWriter writer;
            readonly object writeLock = new object();
            public Account Account; // null until a successful LOGIN

            public Connection(Server server, TcpClient client)
            {
                this.server = server;
                this.client = client;
                client.NoDelay = true;
                stream = client.GetStream();
                writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = false };
            }

            public void Run()
            {
                try
                {
                    var reader = new StreamReader(stream, new UTF8Encoding(false));
                    string line;
                    while ((line = reader.ReadLine()) != null) // ReadLine strips "\n" and "\r\n"
                    {
                        if (line.Length == 0) continue;
                        Handle(SplitLine(line));
                    }
                }
                catch (Exception) { } // socket closed / reset; never let a client thread kill the process
                finally
                {
                    server.Remove(this);
                    Close();
                }
            }

            public void Close()
            {
                try { client.Close(); } catch { }
            }

            /// <summary>Writes one line; safe to call from any thread.</summary>
            public void Send(params string[] fields)
            {
                lock (writeLock)
                {
                    writer.Write(JoinLine(fields));
                    writer.Write('\n');
                    writer.Flush();
                }
            }

            void Ok(string id, params string[] fields)
            {
                var all = new List<string> { id, "OK" };
                all.AddRange(fields);
                Send(all.ToArray());
            }

            void Err(string id, string reason) => Send(id, "ERR", reason);

            void Handle(string[] f)
            {
                string id = f[0];
                string verb = f.Length > 1 ? f[1] : "";
                string Arg(int i) => i + 2 < f.Length ? f[i + 2] : "";

                if (verb == "LOGIN") { Login(id, Arg(0), Arg(1), Arg(2)); return; }
                if (Account == null) { Err(id, "Not logged in"); return; }
                switch (verb)
                {
                    case "ERRLOG":
                        server.RecordError(Account.User, Arg(0));
                        Ok(id);
                        break;
                    case "PING":
                        Ok(id);
                        break;
                    default:
                        bool handled = false;
                        HandleSearch(id, verb, f, ref handled);
                        HandleProfiles(id, verb, f, ref handled);
                        HandleStories(id, verb, f, ref handled);
                        HandleLookups(id, verb, f, ref handled);
                        HandleStore(id, verb, f, ref handled);
                        if (!handled) Err(id, "Unknown request " + verb);
                        break;
                }
            }

            // Each feature's file serves its verbs: it sets handled when verb is one of its own.
            partial void HandleSearch(string id, string verb, string[] f, ref bool handled);
            partial void HandleProfiles(string id, string verb, string[] f, ref bool handled);
            partial void HandleStories(string id, string verb, string[] f, ref bool handled);
            partial void HandleLookups(string id, string verb, string[] f, ref bool handled);
            partial void HandleStore(string id, string verb, string[] f, ref bool handled);

            void Login(string id, string user, string password, string newPassword)
            {
                var data = server.Data;
                Account acc;
                lock (data.Accounts)
                {
                    acc = data.Accounts.Find(a => a.User == user);
                    if (acc == null || acc.Password != password) { Err(id, "Invalid user name or password"); return; }
                    if (acc.Expiry < DateTime.Today)
                    {
                        Err(id, $"Account {user} expired on {acc.Expiry.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}");
                        return;
                    }
                    if (newPassword.Length > 0) acc.Password = newPassword;
                }
                Account = acc;
                int days = (int)(acc.Expiry - DateTime.Today).TotalDays;
                Ok(id, I(days), I(acc.AccessLevel), I(acc.HistoricalDepthDays),
                   data.V8derMode != 0 ? "1" : "0", I(data.FilterLengthLimit), I(acc.ProfileSlots));
            }

            static string I(int v) => v.ToString(CultureInfo.InvariantCulture);
        }
    }

    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: NewsServer <port> [dataFile]");
                return 2;
            }
            string dataFile = args.Length > 1 ? args[1]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "news-data.txt");
            Server server;
            try { server = new Server(dataFile); }
            catch (Exception e)
            {
                Console.Error.WriteLine("cannot load " + dataFile + ": " + e.Message);
                return 1;
            }
            server.ErrorRecorded += (user, text) => Console.WriteLine("error from " + user + ": " + text);
            int bound = server.Start(port);
            Console.WriteLine("NewsServer listening on 127.0.0.1:" + bound);
            // Each STORY line typed here is published now, stamped with the current time.
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] f = line.Split('\t');
                if (f[0] != "STORY" || f.Length < 7) { Console.WriteLine("type: STORY resourceId time wire tickers topics headline (TAB-separated)"); continue; }
                Story s = NewsData.ParseStory(f, DateTime.Now);
                Console.WriteLine("published " + s.ResourceId + " to " + server.Publish(s) + " profile(s)");
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
