// Part of NewsServer, the plain stand-in for the news service (see NewsServer.cs).
// Stories by resource id.
//
//   STORY resourceId format chain(0|1) chunkChars offset
//         -> OK text end(0|1)
//         The story's text in format PLAIN (headline, dateline, paragraphs), HTML (a document
//         with a <head>) or XMLNEWS (an XML news item, synopsis included). With chain 1 the
//         story's chain follows it: the earlier stories on its first ticker and first topic code,
//         newest first.
//         chunkChars 0 gives the whole text; otherwise the text from offset, at most chunkChars
//         characters, and end 1 when it reaches the text's end.
//         -> ERR Unknown resource id <id> | ERR Not entitled to wire <wire> | ERR Unknown format <format>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security;

namespace NewsServer
{
    public partial class Server
    {
        internal partial class Connection
        {
            partial void HandleStories(string id, string verb, string[] f, ref bool handled)
            {
                if (verb != "STORY") return;
                handled = true;
                string F(int i) => i < f.Length ? f[i] : "";
                Story s = server.Data.Stories.Find(x => x.ResourceId == F(2));
                if (s == null) { Err(id, "Unknown resource id " + F(2)); return; }
                if (!NewsData.Entitled(Account, s)) { Err(id, "Not entitled to wire " + s.WireId); return; }
                List<Story> all = new List<Story> { s };
                if (F(4) == "1")
                    all.AddRange(server.Data.Stories.Where(x => x.Time < s.Time && Chain(x) == Chain(s) && NewsData.Entitled(Account, x)).OrderByDescending(x => x.Time));
                string text;
                switch (F(3))
                {
                    case "PLAIN": text = string.Join("\n\n", all.Select(x => x.Headline + "\n" + Dateline(x) + "\n\n" + string.Join("\n\n", x.Body))); break;
                    case "HTML":
                        text = "<html><head><title>" + WebUtility.HtmlEncode(s.Headline) + "</title></head><body>" + string.Concat(all.Select(x => "<h1>"
                            + WebUtility.HtmlEncode(x.Headline) + "</h1><p><i>" + Dateline(x) + "</i></p>" + string.Concat(x.Body.Select(b => "<p>" + WebUtility.HtmlEncode(b) + "</p>")))) + "</body></html>";
                        break;
                    case "XMLNEWS":
                        text = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<nitf>" + string.Concat(all.Select(x => "<newsitem id=\"" + x.ResourceId + "\"><head><title>"
                            + SecurityElement.Escape(x.Headline) + "</title><date>" + x.Time.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "</date><wire>"
                            + x.WireId + "</wire><abstract>" + SecurityElement.Escape(x.Synopsis) + "</abstract></head><body>" + string.Concat(x.Body.Select(b => "<p>" + SecurityElement.Escape(b) + "</p>")) + "</body></newsitem>")) + "</nitf>";
                        break;
                    default: Err(id, "Unknown format " + F(3)); return;
                }
                int chunk, offset;
                int.TryParse(F(5), out chunk);
                int.TryParse(F(6), out offset);
                offset = Math.Max(0, Math.Min(offset, text.Length));
                if (chunk <= 0) chunk = text.Length - offset;
                chunk = Math.Min(chunk, text.Length - offset);
                Ok(id, text.Substring(offset, chunk), offset + chunk == text.Length ? "1" : "0");
            }

            static string Chain(Story s) { return s.Tickers.FirstOrDefault() + "/" + s.Topics.FirstOrDefault(); }

            static string Dateline(Story s)
            {
                return s.Time.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + " " + s.WireId;
            }
        }
    }
}
