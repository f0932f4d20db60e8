// Part of NewsServer, the plain stand-in for the news service (see NewsServer.cs).
// Saved profiles and their live headlines.
//
//   PROFILES  -> ROW name filter include wires oldHistory showAll suppressHLineOnly
//                    suppressTempStories hlineTagOnly metadata intersectLevel relevance
//                (one per saved profile of the account), then OK slotsAllowed slotsInUse
//   PROFILE_SAVE name <the eleven settings of a ROW above>
//             -> OK slotsAllowed slotsInUse; saves the profile in a slot of the account
//             -> ERR All <n> profile slots are in use | ERR Filter is longer than <n> characters
//   PROFILE_DELETE name -> OK slotsAllowed slotsInUse (frees the slot) | ERR No profile <name>
//   DRAIN name delaySeconds again -> pushes, when the saved profile asks for old history and
//             again is not 1 (a drain repeated after a reconnect), the ten newest matching
//             stories of the account's historical depth (oldest first), then OK;
//             from then on each published story that the profile matches is pushed, delayed by
//             delaySeconds; with show-all the others are pushed too, as profile misses.
//             -> ERR No profile <name> (it must be saved first)
//   UNDRAIN name -> OK; stops the pushes.
//   Push:     0 HEADLINE profileName <headline fields of Headlines.cs>
// Flags are 0|1; include 1 takes only the listed wires, 0 all but them; intersectLevel 0 asks
// every filter term to match, n > 0 at least n of them; hlineTagOnly matches words in the
// headline only; relevance is the lowest relevance pushed as a match. The stand-in's data has no
// temporary stories, so suppressTempStories is kept but filters nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace NewsServer
{
    public partial class Server
    {
        readonly Dictionary<Account, List<string[]>> savedProfiles = new Dictionary<Account, List<string[]>>();

        List<string[]> Saved(Account a)
        {
            if (!savedProfiles.TryGetValue(a, out List<string[]> l)) savedProfiles[a] = l = new List<string[]>();
            return l;
        }

        /// <summary>Adds a story and pushes it to every draining profile; returns how many got it.</summary>
        public int Publish(Story s)
        {
            lock (Data.Stories)
            {
                Story old = Data.Stories.LastOrDefault(x => x.ResourceId == s.ResourceId);
                if (old != null) s.Take = old.Take + 1;
                Data.Stories.Add(s);
            }
            List<Connection> all;
            lock (connections) all = new List<Connection>(connections);
            return all.Sum(c => c.Push(s));
        }

        internal partial class Connection
        {
            readonly Dictionary<string, KeyValuePair<string[], int>> draining = new Dictionary<string, KeyValuePair<string[], int>>();
            Task delayed = Task.CompletedTask;

            partial void HandleProfiles(string id, string verb, string[] f, ref bool handled)
            {
                if (verb != "PROFILES" && verb != "PROFILE_SAVE" && verb != "PROFILE_DELETE" && verb != "DRAIN" && verb != "UNDRAIN") return;
                handled = true;
                string name = f.Length > 2 ? f[2] : "";
                lock (server.savedProfiles)
                {
                    List<string[]> saved = server.Saved(Account);
                    string[] p = saved.Find(x => x[0] == name);
                    switch (verb)
                    {
                        case "PROFILES":
                            foreach (string[] x in saved) Send(new[] { id, "ROW" }.Concat(x).ToArray());
                            break;
                        case "PROFILE_SAVE":
                            string[] settings = f.Skip(2).ToArray();
                            if (settings.Length != 12) { Err(id, "PROFILE_SAVE takes a name and eleven settings"); return; }
                            if (settings[1].Length > server.Data.FilterLengthLimit) { Err(id, "Filter is longer than " + server.Data.FilterLengthLimit + " characters"); return; }
                            if (p == null && saved.Count >= Account.ProfileSlots) { Err(id, "All " + Account.ProfileSlots + " profile slots are in use"); return; }
                            saved.Remove(p);
                            saved.Add(settings);
                            lock (draining) if (draining.ContainsKey(name)) draining[name] = new KeyValuePair<string[], int>(settings, draining[name].Value);
                            break;
                        case "PROFILE_DELETE":
                            if (p == null) { Err(id, "No profile " + name); return; }
                            saved.Remove(p);
                            lock (draining) draining.Remove(name);
                            break;
                        case "DRAIN":
                            if (p == null) { Err(id, "No profile " + name); return; }
                            int.TryParse(f.Length > 3 ? f[3] : "0", out int delay);
                            lock (draining) draining[name] = new KeyValuePair<string[], int>(p, delay);
                            if (p[4] == "1" && (f.Length < 5 || f[4] != "1")) BackFill(p);
                            break;
                        case "UNDRAIN":
                            lock (draining) draining.Remove(name);
                            break;
                    }
                    Ok(id, I(Account.ProfileSlots), I(saved.Count));
                }
            }

            void BackFill(string[] p)
            {
                DateTime since = DateTime.Now.AddDays(-Account.HistoricalDepthDays);
                List<Story> stories;
                lock (server.Data.Stories) stories = new List<Story>(server.Data.Stories);
                foreach (Story s in stories.Where(s => s.Time >= since && Verdict(p, s, out _) == 1).OrderByDescending(s => s.Time).Take(10).Reverse())
                {
                    Verdict(p, s, out int relevance);
                    Send(new[] { "0", "HEADLINE", p[0] }.Concat(server.Data.HeadlineFields(s, relevance, int.Parse(p[9]), false)).ToArray());
                }
            }

            /// <summary>1 when the profile's settings match the story, 2 when it is pushed as a miss, 0 not at all.</summary>
            int Verdict(string[] p, Story s, out int relevance)
            {
                relevance = 1;
                if (!NewsData.Entitled(Account, s) || (p[6] == "1" && s.HeadlineOnly)) return 0;
                Story text = p[8] == "1" ? new Story { Headline = s.Headline, Tickers = s.Tickers, Topics = s.Topics } : s;
                string[] terms = p[1].Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
                string[] matched = terms.Where(t => server.Data.Matches(text, t, out _)).ToArray();
                int level = int.Parse(p[10]);
                bool match = NewsData.WireChosen(s, p[2] == "1", p[3])
                    && matched.Length >= (level == 0 ? terms.Length : Math.Min(level, terms.Length))
                    && server.Data.Matches(text, string.Join(" ", matched), out relevance);
                if (match && relevance >= int.Parse(p[11])) return 1;
                relevance = 1;
                return p[5] == "1" ? 2 : 0;
            }

            /// <summary>Pushes a published story to the draining profiles it concerns; returns how many.</summary>
            internal int Push(Story s)
            {
                if (Account == null) return 0;
                List<KeyValuePair<string[], int>> profiles;
                lock (draining) profiles = draining.Values.ToList();
                int n = 0;
                foreach (KeyValuePair<string[], int> d in profiles)
                {
                    string[] p = d.Key;
                    int verdict = Verdict(p, s, out int relevance);
                    if (verdict == 0) continue;
                    string[] line = new[] { "0", "HEADLINE", p[0] }.Concat(server.Data.HeadlineFields(s, relevance, int.Parse(p[9]), verdict == 2)).ToArray();
                    Action send = () => { try { Send(line); } catch (Exception) { } };
                    if (d.Value > 0)
                    {
                        // Delayed headlines queue up, so they go out in the order they were published.
                        DateTime due = DateTime.UtcNow.AddSeconds(d.Value);
                        lock (draining) delayed = delayed.ContinueWith(_ => { TimeSpan wait = due - DateTime.UtcNow; if (wait > TimeSpan.Zero) Thread.Sleep(wait); send(); });
                    }
                    else send();
                    n++;
                }
                return n;
            }
        }
    }
}
