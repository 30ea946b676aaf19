using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static AlreNix.Tests.Window;

namespace AlreNix.Tests
{
    /// <summary>What the program does, tested through the running window and its host connection.</summary>
    public class ProgramTests
    {
        private static void Raise(Control control, string method, EventArgs e)
        {
            OnWindow(() => typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e }));
        }

        [Fact]
        public void WindowOpensWithItsTabsAndShowsMemory()
        {
            Assert.Equal("izplay Cruise System", OnWindow(() => App.Text));
            Assert.Equal(4, OnWindow(() => App.tabControl1.TabPages.Count));
            Wait(() => OnWindow(() => App.memoryusg_label.Text) != "Runtime memory usage: 0.0 MB", "the first memory reading");
            decimal mb = decimal.Parse(OnWindow(() => App.memoryusg_label.Text).Split(' ')[3]);
            Assert.True(mb > 1, "memory shown: " + mb);
        }

        [Fact]
        public void ConnectsSendsSettingsAndReconnects()
        {
            Assert.StartsWith("InSimSettings {\"Host\":\"127.0.0.1\",\"Port\":17480", StartLines[0]);
            string[] titles = HistoryTitles();
            Assert.InRange(Array.IndexOf(titles, "InSim is initializing"), 0, Array.IndexOf(titles, "InSim initialized") - 1);

            Host.Send("not a packet");
            Wait(() => HistoryTitles().Any(t => t.StartsWith("InSim error")), "the InSim error entry");

            Host.Close();
            Host = Accept();
            Host.WaitFor(0, "InSimSettings");
            Assert.Contains("InSim has disconnected", HistoryTitles());
        }

        [Fact]
        public void StartUpWork()
        {
            Assert.Contains(Brivimex.Sequences, s => s.Name == "default_hud");
            Assert.Contains("MTC 255 Robin connected (Robin)", StartLines);
            foreach (int tiny in new[] { 13, 14, 10, 7 })
                Assert.Contains("TinyPacket {\"Subtype\":" + tiny + ",\"RequestId\":255}", StartLines);
            Assert.Contains("m1 -> cone -> Red cone", Brivimex.History.First(h => h.Title == "Materials").Text);
            Assert.Contains("Start-up file/folder check", HistoryTitles());
        }

        [Fact]
        public void ChatShowsNewestFirstAndTypedTextIsSent()
        {
            Say(201, "^1first");
            Say(201, "^2sec^7ond^v");
            Wait(() => OnWindow(() => Find("textBox3").Text).StartsWith("second|" + Globals.nl + "first"), "the chat lines");

            Control box = Find("textBox2");
            int from = Host.Count;
            OnWindow(() => box.Text = "thrown away");
            Raise(box, "OnKeyPress", new KeyPressEventArgs((char)27));
            Assert.Equal("", OnWindow(() => box.Text));
            Raise(box, "OnKeyPress", new KeyPressEventArgs((char)13));
            OnWindow(() => box.Text = "/msg hello");
            Raise(box, "OnKeyPress", new KeyPressEventArgs((char)13));
            Host.WaitFor(from, "MST /msg hello");
            Assert.Equal(new[] { "MST /msg hello" }, Host.Since(from).Where(l => l.StartsWith("MST")));
        }

        [Fact]
        public void ChatCommands()
        {
            Connect(51, "pmsender", "^5Sender");
            Connect(52, "pmtarget", "^6Target");
            int from = Host.Count;
            Say(51, "!pm pmtarget see you at the pits");
            Host.WaitFor(from, "MTC 52 ", "^5Sender", "see you at the pits");

            Say(51, "!cr");
            Host.WaitFor(from, "ButtonPacket {\"ConnectionId\":51", "\"Text\":\"asd\"");
            Say(51, "!nosuchcommand");
            Host.WaitFor(from, "MTC 51 Unknown command");
            DispatcherIdle();
        }

        [Fact]
        public void ConnectionsJoinAndLeave()
        {
            int from = Host.Count;
            Connect(61, "carl", "^3Carl");
            Wait(() => Host.Since(from).Count(l => l.StartsWith("ButtonPacket {\"ConnectionId\":61,")) == 10, "carl's HUD");
            ComboBox ops = (ComboBox)Find("comboBox2");
            Assert.Contains(OnWindow(() => ops.Items.Cast<Helpers.ItObj>().ToArray()), i => i.Value == 61 && i.Text == "carl");

            Host.Send("ConnectionLeavePacket {\"ConnectionId\":61}");
            Host.WaitFor(from, "MTC 255 ^3Carl ^8left (carl)");
            Wait(() => Brivimex.getUserIdxByUCID(61) == -1, "carl to leave the user list");
            Assert.DoesNotContain(OnWindow(() => ops.Items.Cast<Helpers.ItObj>().ToArray()), i => i.Value == 61);

            // one who leaves with buttons still queued holds up no one else's
            Connect(62, "cleo", "Cleo");
            lock (Button.Processor.QP_Lock)
            {
                Button.Processor.QueueButton("late", InSimDotNet.Packets.ButtonStyles.ISB_DARK, 5, 10, 0, 0, 100, 1, 62);
                Host.Send("ConnectionLeavePacket {\"ConnectionId\":62}");
                Wait(() => Brivimex.getUserIdxByUCID(62) == -1, "cleo to leave the user list");
            }
            Connect(63, "finn", "Finn");
        }

        [Fact]
        public void PlayersGoOnAndOffTrack()
        {
            Connect(71, "dora", "Dora");
            Host.Send("NewPlayerPacket {\"ConnectionId\":71,\"PlayerId\":17}");
            Wait(() => User(71).OnTrack && User(71).NPL.PlayerId == 17, "dora on track");
            Host.Send("PlayerPitPacket {\"PlayerId\":17}");
            Wait(() => !User(71).OnTrack, "dora in the pits");

            Host.Send("NewPlayerPacket {\"ConnectionId\":71,\"PlayerId\":17}");
            Host.Send("MultiCarInfoPacket {\"Cars\":[{\"PlayerId\":17,\"Speed\":{\"Mps\":5}}]}");
            Wait(() => User(71).CompCar != null, "dora's car info");
            Host.Send("PlayerLeavePacket {\"PlayerId\":17}");
            Wait(() => User(71).CompCar == null && !User(71).OnTrack, "dora to leave the track");

            int from = Host.Count;
            Host.Send("NewPlayerPacket {\"ConnectionId\":79,\"PlayerId\":18}");
            Host.WaitFor(from, "MTC 255 ", "Critical error: ^7Player packet arrived first?");
            DispatcherIdle();
        }

        [Fact]
        public void CarInfoCountsDistanceAndUpdatesTheHud()
        {
            Connect(81, "emil", "Emil");
            Host.Send("NewPlayerPacket {\"ConnectionId\":81,\"PlayerId\":28}");
            int from = Host.Count;
            Host.Send("MultiCarInfoPacket {\"Cars\":[{\"PlayerId\":28,\"X\":0,\"Speed\":{\"Mps\":20}}]}");
            Host.Send("MultiCarInfoPacket {\"Cars\":[{\"PlayerId\":28,\"X\":1310720,\"Speed\":{\"Mps\":20}}]}");
            Host.WaitFor(from, "ButtonPacket {\"ConnectionId\":81", "\"Text\":\"0,02km\"");
            Host.WaitFor(from, "ButtonPacket {\"ConnectionId\":81", "\"Text\":\"72km/h\"");
            Assert.Equal(1310720UL, User(81).Distance);
            DispatcherIdle();

            from = Host.Count; // the HUD's own function group picks its dynamic buttons too
            Button.Sequence.Queue("default_hud", 81, null, 2621440UL, "hud", false, "display_distance");
            Host.WaitFor(from, "ButtonPacket {\"ConnectionId\":81", "\"Text\":\"0,04km\"");
            DispatcherIdle();
        }

        [Fact]
        public void ServerNameInItsColours()
        {
            Host.Send("InSimMultiPacket {\"HostName\":\"^1Cruise ^7Server^v\"}");
            RichTextBox name = (RichTextBox)Find("richTextBox1");
            Wait(() => OnWindow(() => name.Text) == "Cruise Server|", "the server name");
            Assert.Equal(new[] { "ffff0000", "ffffffff" }, OnWindow(() => new[] { 0, 7 }.Select(i => { name.Select(i, 1); return name.SelectionColor.Name; }).ToArray()));
        }

        [Fact]
        public void ServerState()
        {
            Host.Send("StatePacket {\"Track\":\"BL1\",\"NumConnections\":4,\"NumPlayers\":2,\"Weather\":1,\"Wind\":2}");
            string nl = Globals.nl;
            string expected = "Track: BL1" + nl + "Connections: 3" + nl + "On track: 2" + nl + nl + "Weather: 1" + nl + "Wind: 2";
            Wait(() => OnWindow(() => Find("cnn_stats").Text) == expected, "the state");
        }

        [Fact]
        public void ContactIsAnnounced()
        {
            Connect(111, "finn", "^1Finn");
            Connect(112, "gus", "^4Gus");
            Host.Send("NewPlayerPacket {\"ConnectionId\":111,\"PlayerId\":41}");
            Host.Send("NewPlayerPacket {\"ConnectionId\":112,\"PlayerId\":42}");
            int from = Host.Count;
            Host.Send("ContactPacket {\"CarA\":{\"PlayerId\":41},\"CarB\":{\"PlayerId\":42},\"Close\":{\"Mps\":10}}");
            Host.WaitFor(from, "MTC 255 ", "Crash: ^1Finn ^7>< ^4Gus ^7(36 km/h)");
        }

        [Fact]
        public void HitLayoutObjectsAreNamed()
        {
            int from = Host.Count;
            Host.Send("AutoXMultiPacket {\"ConnectionId\":121,\"Action\":0,\"Objects\":[{\"Index\":20}]}");
            Host.Send("AutoXMultiPacket {\"ConnectionId\":121,\"Action\":1,\"Objects\":[{\"Index\":48},{\"Index\":255}]}");
            Host.WaitFor(from, "MTC 121 ", "Object you placed: route checker");
            Assert.Equal(new[] { "tyre", "route checker" }, Host.Since(from).Where(l => l.StartsWith("MTC 121")).Select(l => l.Split(new[] { ": " }, 3, StringSplitOptions.None)[2]));
        }

        [Fact]
        public void HistoryListShowsEachEntry()
        {
            ComboBox list = (ComboBox)Find("comboBox1");
            Raise(list, "OnMouseHover", EventArgs.Empty);
            Assert.Equal(Brivimex.History.Count, OnWindow(() => list.Items.Count));
            int materials = Brivimex.History.FindIndex(h => h.Title == "Materials");
            OnWindow(() => list.SelectedIndex = materials);
            Assert.Equal(Brivimex.History[materials].Text, OnWindow(() => Find("textBox1").Text));
        }

        [Fact]
        public void PickedTabShowsItsLongTitle()
        {
            OnWindow(() => App.tabControl1.SelectedIndex = 3);
            Assert.Equal(new[] { "MSG", "OPS", "CNN", "History" }, OnWindow(() => App.tabControl1.TabPages.Cast<TabPage>().Select(t => t.Text).ToArray()));
            OnWindow(() => App.tabControl1.SelectedIndex = 0);
            Assert.Equal("Messages", OnWindow(() => App.tabPage1.Text));
        }

        [Fact]
        public void DispatcherSendsFourAConnectionEachTick()
        {
            Connect(151, "hana", "Hana");
            int from = Host.Count, reports = Brivimex.History.Count;
            lock (Button.Processor.QP_Lock)
            {
                for (byte id = 100; id < 106; id++)
                    Button.Processor.QueueButton("b" + id, InSimDotNet.Packets.ButtonStyles.ISB_DARK, 5, 10, 0, 0, id, 1, 151);
            }
            DispatcherIdle();
            Wait(() => Host.Since(from).Count(l => l.StartsWith("ButtonPacket {\"ConnectionId\":151,")) == 6, "hana's buttons");
            Assert.Contains(Brivimex.History.Skip(reports).ToArray(), h => h.Title.StartsWith("Multi-threading report")
                && h.Text.Contains("4 out of 6)") && h.Text.Contains("2 out of 2; timer stopping)"));
        }

        [Fact]
        public void CrashIsMailedAndEndsTheProgram()
        {
            Assert.NotNull(App); // the window and its host listener first: the program below connects to the same port
            string directory = AppDomain.CurrentDomain.BaseDirectory;
            StringBuilder mailed = new StringBuilder();
            Process mail = Process.Start(new ProcessStartInfo("/usr/bin/python3", "\"" + Path.Combine(directory, "../../../../../stubs/mail_server.py") + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            mail.OutputDataReceived += (sender, e) => { lock (mailed) mailed.AppendLine(e.Data); };
            mail.BeginOutputReadLine();
            Func<string> output = () => { lock (mailed) return mailed.ToString(); };
            Process program = null;
            try
            {
                Wait(() => output().Contains("Mail stand-in listening"), "the mail stand-in");
                ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(directory, "AlreNix.exe") + "\"") { UseShellExecute = false };
                start.EnvironmentVariables["SMTP_HOST"] = "localhost";
                program = Process.Start(start);
                HostLink host = Accept();
                host.WaitFor(0, "TinyPacket");
                host.Send("NewConnectionPacket {\"ConnectionId\":5,\"UserName\":\"boss\",\"PlayerName\":\"Boss\",\"IsAdmin\":true}");
                host.Send("MessageOutPacket {\"ConnectionId\":5,\"Message\":\"!crash\"}");
                Assert.True(program.WaitForExit(60000), "the program ended");
                Assert.NotEqual(0, program.ExitCode);
                Wait(() => output().Contains("End of mail"), "the crash mail");
                Assert.Contains("Subject: AlreNix crash report: Crash requested with !crash.", output());
                Assert.Contains("at AlreNix.Processor", output());
            }
            finally
            {
                if (program != null && !program.HasExited) program.Kill();
                mail.Kill();
            }
        }
    }
}
