using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlreNix.Tests
{
    /// <summary>The test's side of one InSim connection: it plays the Live for Speed host.</summary>
    public class HostLink
    {
        private readonly TcpClient client;
        private readonly StreamWriter writer;
        private readonly List<string> lines = new List<string>();

        public HostLink(TcpClient client)
        {
            this.client = client;
            writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
            StreamReader reader = new StreamReader(client.GetStream());
            new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null) lock (lines) lines.Add(line);
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public int Count { get { lock (lines) return lines.Count; } }

        public string[] Since(int from)
        {
            lock (lines) return lines.Skip(from).ToArray();
        }

        public void Send(string line) { writer.WriteLine(line); }

        public void Close() { client.Close(); }

        /// <summary>The first line from index <paramref name="from"/> on that contains every part.</summary>
        public string WaitFor(int from, params string[] parts)
        {
            string found = null;
            Window.Wait(() => (found = Since(from).FirstOrDefault(l => parts.All(l.Contains))) != null, "a line with " + string.Join(" and ", parts));
            return found;
        }
    }

    /// <summary>The program's window, started once on a thread of its own as Program.Main starts it, and its host
    /// (INSIM_HOST=127.0.0.1, as scripts/test.sh sets it).</summary>
    public class Window
    {
        public static readonly TcpListener Listener = new TcpListener(IPAddress.Loopback, 17480);
        public static Brivimex App;
        public static HostLink Host;
        public static string[] StartLines;

        static Window()
        {
            Database.Query("REPLACE INTO materials (id, cname, name) VALUES ('m1', 'cone', 'Red cone')").Close();
            Listener.Start();
            Brivimex window = null;
            Thread ui = new Thread(() => { window = new Brivimex(); Application.Run(window); }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Host = Accept();
            App = window;
            Wait(() => HistoryTitles().Contains("Materials") || HistoryTitles().Any(t => t.StartsWith("Error")), "the start-up work");
            StartLines = Host.Since(0);
        }

        public static HostLink Accept()
        {
            IAsyncResult accept = Listener.BeginAcceptTcpClient(null, null);
            Assert.True(accept.AsyncWaitHandle.WaitOne(30000), "the program connected to the host");
            return new HostLink(Listener.EndAcceptTcpClient(accept));
        }

        public static void Wait(Func<bool> condition, string what, int ms = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "Timed out waiting for " + what);
                Thread.Sleep(20);
            }
        }

        public static T OnWindow<T>(Func<T> action)
        {
            return (T)App.Invoke(action);
        }

        public static Control Find(string name)
        {
            return App.Controls.Find(name, true)[0];
        }

        public static string[] HistoryTitles()
        {
            return Brivimex.History.ToArray().Select(h => h.Title).ToArray();
        }

        public static void DispatcherIdle()
        {
            Wait(() => Button.Processor.QueueHolder.Count == 0 && !Button.Processor.QueueProcessor.Enabled, "the button dispatcher");
        }

        /// <summary>A connection joins, as NCN from the host, and its HUD is sent.</summary>
        public static void Connect(int ucid, string user, string name, bool admin = false)
        {
            int from = Host.Count;
            string hud = "ButtonPacket {\"ConnectionId\":" + ucid + ",";
            Host.Send("NewConnectionPacket {\"ConnectionId\":" + ucid + ",\"UserName\":\"" + user + "\",\"PlayerName\":\"" + name + "\",\"IsAdmin\":" + (admin ? "true" : "false") + "}");
            Wait(() => Host.Since(from).Any(l => l.StartsWith(hud) && (l.Contains("\"ClickId\":9,") || l.Contains("Access denied!"))), user + "'s HUD");
            DispatcherIdle();
        }

        public static void Say(int ucid, string message)
        {
            Host.Send("MessageOutPacket {\"ConnectionId\":" + ucid + ",\"Message\":\"" + message + "\"}");
        }

        public static clsUser User(int ucid)
        {
            return Brivimex.Users[Brivimex.getUserIdxByUCID(ucid)];
        }
    }
}
