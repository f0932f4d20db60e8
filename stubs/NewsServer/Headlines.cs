// Part of NewsServer, the plain stand-in for the news service (see NewsServer.cs).
// Headlines as the server sends them, and the filter rules that searches and profiles share.
//
// A headline is thirteen fields: resourceId, time (yyyy-MM-ddTHH:mm:ss), wireId ("DJ/EQ"),
// headline, synopsis, tickers ("EXCHANGE:TICKER;..." when the metadata type has bit 1), story
// codes ("EARN,DIV" when it has bit 2), relevance (1-99), type (1 profile match, 2 profile miss),
// provider service, wire description, take number, headline-only (0|1).
//
// A filter is terms separated by blanks; a story matches when every term does: "/IBM" one of its
// tickers, a topic code of the data file one of its codes, any other term a word of its headline
// or synopsis (case-insensitive). Relevance grows with where the terms match (headline, primary
// ticker or first code count most); an empty filter matches every story with relevance 50.
// Wires are chosen by comma-separated codes, "DJ" (a base wire and all its sub-wires) or
// "DJ/EQ" (one sub-wire): included (only those) or excluded (all but those); no codes given
// means every wire.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace NewsServer
{
    public partial class Story
    {
        public int Take = 1;
        public bool HeadlineOnly => Body.Count == 0;
    }

    public partial class NewsData
    {
        public string[] HeadlineFields(Story s, int relevance, int metadata, bool miss)
        {
            Wire w = Wires.Find(x => x.BaseWireId == s.BaseWireId);
            SubWire sw = SubWires.Find(x => x.BaseWireId == s.BaseWireId && x.SubWireId == s.SubWireId);
            string tickers = string.Join(";", s.Tickers.Select(t =>
            {
                Company c = Companies.Find(x => x.Ticker == t);
                return (c != null ? c.Exchange : "") + ":" + t;
            }));
            return new[]
            {
                s.ResourceId, s.Time.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture), s.WireId,
                s.Headline, s.Synopsis, (metadata & 1) != 0 ? tickers : "", (metadata & 2) != 0 ? string.Join(",", s.Topics) : "",
                relevance.ToString(CultureInfo.InvariantCulture), miss ? "2" : "1",
                w != null ? w.ProviderService : "", sw != null ? sw.Description : w != null ? w.Description : "",
                s.Take.ToString(CultureInfo.InvariantCulture), s.HeadlineOnly ? "1" : "0"
            };
        }

        /// <summary>True when every term of the filter matches the story; relevance from 1 to 99.</summary>
        public bool Matches(Story s, string filter, out int relevance)
        {
            string[] terms = (filter ?? "").Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
            relevance = 50;
            if (terms.Length == 0) return true;
            int score = 0;
            foreach (string term in terms)
            {
                int best;
                if (term.StartsWith("/"))
                {
                    int i = s.Tickers.FindIndex(t => string.Equals(t, term.Substring(1), StringComparison.OrdinalIgnoreCase));
                    best = i < 0 ? 0 : i == 0 ? 3 : 2;
                }
                else if (Topics.Exists(t => string.Equals(t.Code, term, StringComparison.OrdinalIgnoreCase)))
                {
                    int i = s.Topics.FindIndex(t => string.Equals(t, term, StringComparison.OrdinalIgnoreCase));
                    best = i < 0 ? 0 : i == 0 ? 3 : 2;
                }
                else best = HasWord(s.Headline, term) ? 3 : HasWord(s.Synopsis, term) ? 2 : 0;
                if (best == 0) return false;
                score += best;
            }
            relevance = Math.Max(1, Math.Min(99, 99 * score / (3 * terms.Length)));
            return true;
        }

        static bool HasWord(string text, string word)
        {
            return text.Split(new[] { ' ', ',', '.', ';', ':', '!', '?', '"', '\'', '(', ')', '-', '*' }, StringSplitOptions.RemoveEmptyEntries)
                .Any(x => string.Equals(x, word, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Whether the story's wire is chosen by the comma-separated codes, included or excluded.</summary>
        public static bool WireChosen(Story s, bool include, string wires)
        {
            string[] codes = (wires ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim()).ToArray();
            if (codes.Length == 0) return true;
            bool listed = codes.Any(c => c == s.BaseWireId || c == s.WireId);
            return include ? listed : !listed;
        }

        /// <summary>Whether the account may read stories of the story's wire.</summary>
        public static bool Entitled(Account a, Story s)
        {
            return a.AllWires || a.Wires.Contains(s.BaseWireId);
        }
    }
}
