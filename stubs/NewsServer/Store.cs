// Part of NewsServer, the plain stand-in for the news service (see NewsServer.cs).
// Storage slots of the data store and the top stories.
//
// Verbs:
//   STOREOPEN slot getCopy(0|1) -> OK limit [bytes]   (bytes: the slot's bytes in base64, when
//         getCopy is 1; a slot never written is empty)
//   STOREPUT slot bytes         -> OK length         (bytes in base64 replace the slot's)
//         -> ERR No storage slot <slot> | ERR Length <n> is over the limit of <limit>
//   TOPSTORIES -> a ROW per headline (Headlines.cs) of the TopStories newest stories of the
//         account's wires, newest first, with tickers and codes; then OK
// Each account has StorageSlots slots (0 to StorageSlots - 1) of at most StorageLimit bytes,
// kept in memory while the server runs and shared by the account's connections.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NewsServer
{
    public partial class Server
    {
        public const int StorageSlots = 8, StorageLimit = 4096, TopStories = 10;
        readonly Dictionary<string, byte[]> storage = new Dictionary<string, byte[]>();

        internal partial class Connection
        {
            partial void HandleStore(string id, string verb, string[] f, ref bool handled)
            {
                if (verb != "STOREOPEN" && verb != "STOREPUT" && verb != "TOPSTORIES") return;
                handled = true;
                string arg = f.Length > 3 ? f[3] : "";
                if (verb == "TOPSTORIES")
                {
                    NewsData data = server.Data;
                    List<Story> top;
                    lock (data.Stories) top = data.Stories.Where(s => NewsData.Entitled(Account, s)).OrderByDescending(s => s.Time).Take(TopStories).ToList();
                    foreach (Story s in top)
                        Send(new[] { id, "ROW" }.Concat(data.HeadlineFields(s, 50, 3, false)).ToArray());
                    Ok(id);
                    return;
                }
                int slot;
                if (!int.TryParse(f.Length > 2 ? f[2] : "", out slot) || slot < 0 || slot >= StorageSlots) { Err(id, "No storage slot " + (f.Length > 2 ? f[2] : "")); return; }
                string key = Account.User + "/" + slot;
                lock (server.storage)
                {
                    byte[] bytes;
                    if (verb == "STOREOPEN")
                    {
                        if (!server.storage.TryGetValue(key, out bytes)) bytes = new byte[0];
                        if (arg == "1") Ok(id, I(StorageLimit), Convert.ToBase64String(bytes)); else Ok(id, I(StorageLimit));
                        return;
                    }
                    try { bytes = Convert.FromBase64String(arg); }
                    catch (FormatException) { Err(id, "Bad data"); return; }
                    if (bytes.Length > StorageLimit) { Err(id, "Length " + bytes.Length + " is over the limit of " + StorageLimit); return; }
                    server.storage[key] = bytes;
                    Ok(id, I(bytes.Length));
                }
            }
        }
    }
}
