// Part of NewsServer, the plain stand-in for the news service (see NewsServer.cs).
// Historic search.
//
// SEARCH filter suppressHeadlineOnly(0|1) metadataType(0-3) include(0|1) wires from to skip count
//   Searches the stories of the account's entitled wires that the filter matches (NewsData.Matches),
//   whose wire the comma-separated codes choose (included when include is 1, else excluded;
//   NewsData.WireChosen), published from..to (yyyy-MM-ddTHH:mm:ss, both inclusive; empty: no bound,
//   but never before the account's historical depth), without headline-only stories when asked.
//   -> ROW headline fields (Headlines.cs) of matches skip .. skip+count-1 counted from the newest;
//      a page's rows come oldest first, as the programs put each row of a page above the last
//   -> OK more(0|1): 1 when matches remain after this page
//   -> ERR Filter is longer than N characters
//   -> ERR Time scope is past the historical depth of N days | ERR Invalid time scope
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace NewsServer
{
    public partial class Server
    {
        internal partial class Connection
        {
            partial void HandleSearch(string id, string verb, string[] f, ref bool handled)
            {
                if (verb != "SEARCH") return;
                handled = true;
                string A(int i) => i + 2 < f.Length ? f[i + 2] : "";
                bool Time(string s, ref DateTime t) => s == "" || DateTime.TryParseExact(s, "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out t);
                var data = server.Data;
                string filter = A(0);
                if (filter.Length > data.FilterLengthLimit) { Err(id, $"Filter is longer than {data.FilterLengthLimit} characters"); return; }
                DateTime earliest = DateTime.Today.AddDays(-Account.HistoricalDepthDays), from = earliest, to = DateTime.MaxValue;
                if (!Time(A(5), ref from) || !Time(A(6), ref to)) { Err(id, "Invalid time scope"); return; }
                if (from < earliest || to < earliest) { Err(id, $"Time scope is past the historical depth of {Account.HistoricalDepthDays} days"); return; }
                int.TryParse(A(2), out int metadata);
                int.TryParse(A(7), out int skip);
                int.TryParse(A(8), out int count);
                List<Story> stories;
                lock (data.Stories) stories = data.Stories.OrderByDescending(s => s.Time).ToList();
                var hits = new List<KeyValuePair<Story, int>>();
                foreach (Story s in stories)
                    if (NewsData.Entitled(Account, s) && NewsData.WireChosen(s, A(3) == "1", A(4)) && s.Time >= from && s.Time <= to
                        && !(A(1) == "1" && s.HeadlineOnly) && data.Matches(s, filter, out int relevance))
                        hits.Add(new KeyValuePair<Story, int>(s, relevance));
                foreach (var h in hits.Skip(skip).Take(count).Reverse())
                    Send(new[] { id, "ROW" }.Concat(data.HeadlineFields(h.Key, h.Value, metadata, false)).ToArray());
                Ok(id, hits.Count > skip + count ? "1" : "0");
            }
        }
    }
}
