// Part of NewsServer, the plain stand-in for the news service (see NewsServer.cs).
// Lookups: ticker symbols by company name, the topic code list and the account's entitled wires.
//
//   TICKER name -> ROW ticker exchange companyName [ticker exchange companyName]... (a batch of up
//                  to TickerBatch companies per ROW; every company whose name contains name,
//                  case-insensitive), then OK;  ERR No company name given for an empty name
//   CODELIST    -> ROW code description for each topic code, then OK
//   WIRES       -> ROW baseWireId subWireId description providerService for each wire the account
//                  is entitled to, in data-file order: a base wire (subWireId "") then its
//                  sub-wires; then OK
using System;
using System.Collections.Generic;

namespace NewsServer
{
    public partial class Server
    {
        internal partial class Connection
        {
            const int TickerBatch = 5;

            partial void HandleLookups(string id, string verb, string[] f, ref bool handled)
            {
                NewsData d = server.Data;
                switch (verb)
                {
                    case "TICKER":
                        string name = f.Length > 2 ? f[2].Trim() : "";
                        if (name == "") { Err(id, "No company name given"); break; }
                        var batch = new List<string> { id, "ROW" };
                        foreach (Company c in d.Companies)
                        {
                            if (c.Name.IndexOf(name, StringComparison.OrdinalIgnoreCase) < 0) continue;
                            batch.AddRange(new[] { c.Ticker, c.Exchange, c.Name });
                            if (batch.Count == 2 + 3 * TickerBatch) { Send(batch.ToArray()); batch.RemoveRange(2, batch.Count - 2); }
                        }
                        if (batch.Count > 2) Send(batch.ToArray());
                        Ok(id);
                        break;
                    case "CODELIST":
                        foreach (Topic t in d.Topics) Send(id, "ROW", t.Code, t.Description);
                        Ok(id);
                        break;
                    case "WIRES":
                        foreach (Wire w in d.Wires)
                        {
                            if (!Account.AllWires && !Account.Wires.Contains(w.BaseWireId)) continue;
                            Send(id, "ROW", w.BaseWireId, "", w.Description, w.ProviderService);
                            foreach (SubWire s in d.SubWires.FindAll(x => x.BaseWireId == w.BaseWireId))
                                Send(id, "ROW", w.BaseWireId, s.SubWireId, s.Description, w.ProviderService);
                        }
                        Ok(id);
                        break;
                    default:
                        return;
                }
                handled = true;
            }
        }
    }
}
