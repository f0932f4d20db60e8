// The library's short example: logs in to the news server, prints each connection status it
// receives and the account figures, then stops.
// Usage: Example.exe user password host port [seconds]
using System;
using System.Threading;
using obveRa;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 4)
        {
            Console.WriteLine("usage: Example.exe user password host port [seconds]");
            return 2;
        }
        // The optional fifth argument is a number of seconds, defaulting to 5. int.Parse throws if
        // it is not a number.
        int seconds = args.Length > 4 ? int.Parse(args[4]) : 5;
        ManualResetEvent done = new ManualResetEvent(false);
        CNewsTradeAuthInfoME auth = new CNewsTradeAuthInfoME(args[0], args[1], "", "obveRa example", "1.0");
        CNewsTradeNetworkSettingInfoME net = new CNewsTradeNetworkSettingInfoME(new CInetAddrME(args[2], args[3]),
            new CInetAddrME("", ""), new CAuthenticationInfoME("", ""), "");
        // Set to null first so the status lambda can capture it and call the account queries.
        CNewsTradeME session = null;
        session = new CNewsTradeME(new CNewsTradeConnectionInfoME(auth, net), status =>
        {
            Console.WriteLine("status: connected={0} final={1} {2}", status.Connected, status.Final, status.StatusDescription);
            // Account figures are queried only when a status reports the session connected.
            if (status.Connected)
                Console.WriteLine("account: days to expire {0}, access level {1}, historical depth {2}, v8der mode {3}, filter length limit {4}",
                    session.DaysToExpire(), session.AccessLevel(), session.HistoricalDepth(), session.IsServerInV8derMode(), session.GetFilterStringLengthLimit());
            if (status.Final) done.Set();
        }, null);
        session.Start();
        // Waits seconds * 1000 ms for a final status. On timeout it stops the session and waits up
        // to 5 more seconds for that status.
        if (!done.WaitOne(seconds * 1000))
        {
            session.Stop();
            done.WaitOne(5000);
        }
        session.Dispose();
        // Returns 0 whether or not the final status arrived in time.
        return 0;
    }
}
