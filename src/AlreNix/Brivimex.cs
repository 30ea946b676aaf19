using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net.Sockets;
using System.IO;
using System.Timers;
using System.Diagnostics;
using System.Security.Cryptography;

using InSimDotNet;
using InSimDotNet.Packets;
using System.Collections;
using System.Threading;
using AlreNix.IGS;

namespace AlreNix
{ 
    public partial class Brivimex : Form
    {
        public static Control CTControl;

        //Classes
        public static InSimClient InSim = new InSimClient();

        //User Controls
        public static List<clsUser> Users = new List<clsUser>();
        public static List<clsHistory> History = new List<clsHistory>();

        //Button Controls
        public static List<AlreNix.Button.clsSequence> Sequences = new List<AlreNix.Button.clsSequence>();

        //InSim Controls
        public static InSimSettings iSettings = new InSimSettings
        {
            Host = Environment.GetEnvironmentVariable("INSIM_HOST") ?? "203.0.113.25",
            Port = 17480,
            Admin = "ADMIN_PASSWORD",
            Flags = InSimFlags.ISF_AXM_EDIT | InSimFlags.ISF_HLV | InSimFlags.ISF_OBH | InSimFlags.ISF_CON | InSimFlags.ISF_MCI,
            Interval = Globals.rootInterval,
            Prefix = '!',
            Name = "^1Brivimex"
        };

        /// <summary>
        /// These signatures must match the control* methods they wrap, because Invoke passes the
        /// arguments positionally.
        /// </summary>
        public delegate void ControlSetCallback(Control control);
        public delegate void ControlTextCallback(Control control, string text);
        public delegate void ControlRtfCallback(Control control, string rtf);
        public delegate void ControlItemsAddCallback(Control control, object item);
        public delegate string ControlGetRtfCallback(Control control);

        /// <summary>
        /// System.Timers.Timer raises Elapsed off the UI thread, so its handler must go through
        /// controlText.
        /// </summary>
        private System.Timers.Timer MemoryClock = new System.Timers.Timer();

        public Brivimex()
        {
            InitializeComponent();
            // This entry is added before InSim is set up, so History is never empty when the form
            // first shows.
            Processor.HistoryAdd("History control is alive", " You heard it here first!");
            try
            {
                InSim.Initializing += new EventHandler<InitializeEventArgs>(InSim_Initializing);
                InSim.Initialized += new EventHandler<InitializeEventArgs>(InSim_Initialized);
                InSim.Disconnected +=new EventHandler(InSim_Disconnected);
                InSim.InSimError +=new EventHandler<InSimErrorEventArgs>(InSim_InSimError);

                MemoryClock.Elapsed += new ElapsedEventHandler(MemoryClock_Elapsed);
                MemoryClock.Interval = 1000;
                MemoryClock.Start();
                MemoryClock.Enabled = true;
            }
            catch (Exception ex)
            {
                Processor.ErrorRecord(ex);
            }
        }
        private void InSim_Disconnected(object sender, EventArgs e)
        {
            Processor.HistoryAdd("InSim has disconnected", "Reinitializing process started.");
            // The client is initialized again with the same settings. Handlers stay attached to
            // the same static client, so no rebinding is needed.
            InSim.Initialize(iSettings);
        }
        private void InSim_Initializing(object sender, InitializeEventArgs e)
        {
            Processor.HistoryAdd("InSim is initializing", "Initialization process started." + Globals.nl + "   --> IP: " + e.Settings.Host + Globals.nl + "   --> Port: " + e.Settings.Port + Globals.nl
                + "   --> UDP Port: " + e.Settings.UdpPort + Globals.nl + "   --> IName: " + e.Settings.Name + Globals.nl + "   --> Interval: " + e.Settings.Interval + Globals.nl + "   --> Flags: " + e.Settings.Flags);

        }
        private void InSim_Initialized(object sender, InitializeEventArgs e)
        {
            Processor.HistoryAdd("InSim initialized", "Initialization process completed." + Globals.nl + "   --> IP: " + e.Settings.Host + Globals.nl + "   --> Port: " + e.Settings.Port + Globals.nl
                + "   --> UDP Port: " + e.Settings.UdpPort + Globals.nl + "   --> IName: " + e.Settings.Name + Globals.nl + "   --> Interval: " + e.Settings.Interval + Globals.nl + "   --> Flags: " + e.Settings.Flags);

        }
        private void InSim_InSimError(object sender, InSimErrorEventArgs e)
        {
            Processor.InSimErrorRecord(e.Exception);
        }
        private void MemoryClock_Elapsed(Object source, ElapsedEventArgs e)
        {
            // Private bytes are divided by 1024 twice to give MB with two decimals. For example,
            // 52428800 bytes shows as "50.00".
            string mbMemory = string.Format("{0:#,0.00}", Convert.ToDecimal(Process.GetCurrentProcess().PrivateMemorySize64) / 1024 / 1024);
            // The timer runs on a thread-pool thread, and any failure to update the label is
            // ignored. The next tick, one second later, tries again.
            try
            {
                controlText(memoryusg_label, "Runtime memory usage: " + mbMemory + " MB");
            }
            catch { }
        }
        public void controlText(Control control, string text)
        {
            // Off the UI thread, the same method is re-entered through Invoke. The caller blocks
            // until the UI thread has set the value.
            if (control.InvokeRequired == true)
            {
                ControlTextCallback d = new ControlTextCallback(controlText);
                Invoke(d, new object[] { control, text });
            }
            else
            {
                control.Text = text;
            }
        }
        public void controlRtf(Control control, string rtf)
        {
            // The cast assumes the control is a RichTextBox.
            if (control.InvokeRequired == true)
            {
                ControlRtfCallback d = new ControlRtfCallback(controlRtf);
                Invoke(d, new object[] { control, rtf });
            }
            else
            {
                ((RichTextBox)control).Rtf = rtf;
            }
        }
        public void controlSet(Control control)
        {
            // CTControl is only assigned on the UI thread.
            if (control.InvokeRequired == true)
            {
                ControlSetCallback d = new ControlSetCallback(controlSet);
                Invoke(d, new object[] { control });
            }
            else
            {
                CTControl = control;
            }
        }
        /// <summary>
        /// Add object to a UI list-like object control
        /// </summary>
        public void controlItemsAdd(Control control, Object item)
        {
            if (control.InvokeRequired == true)
            {
                ControlItemsAddCallback d = new ControlItemsAddCallback(controlItemsAdd);
                Invoke(d, new object[] { control, item });
            }
            else
            {
                // Controls that are neither ComboBox nor ListBox are silently ignored.
                if (control is ComboBox)
                {
                    ComboBox c = control as ComboBox;
                    c.Items.Add(item);
                }
                else if (control is ListBox)
                {
                    ListBox c = control as ListBox;
                    c.Items.Add(item);
                }
            }
        }
        private void Brivimex_Load(object sender, EventArgs e)
        {
            try
            {
                // The sequence must exist before any connection replies arrive, because
                // Received_NCN queues "default_hud" for each new user.
                Button.Sequence.Create("default_hud", 255);
                // Packet handlers are bound after Initialize but before the TINY requests below,
                // so the replies to those requests are handled.
                InSim.Initialize(iSettings);

                InSim.MessageOut += new PacketEventHandler<MessageOutPacket>(Received_MSO);
                InSim.NewConnection += new PacketEventHandler<NewConnectionPacket>(Received_NCN);
                InSim.ConnectionLeave += new PacketEventHandler<ConnectionLeavePacket>(Received_CNL);
                InSim.NewPlayer += new PacketEventHandler<NewPlayerPacket>(Received_NPL);
                InSim.PlayerPit += new PacketEventHandler<PlayerPitPacket>(Received_PLP);
                InSim.PlayerLeave += new PacketEventHandler<PlayerLeavePacket>(Received_PLL);
                InSim.MultiCarInfo += new PacketEventHandler<MultiCarInfoPacket>(Received_MCI);
                InSim.InSimMulti += new PacketEventHandler<InSimMultiPacket>(Received_ISM);
                InSim.State += new PacketEventHandler<StatePacket>(Received_STA);
                InSim.Contact += new PacketEventHandler<ContactPacket>(Received_CON);
                InSim.ObjectHit += new PacketEventHandler<ObjectHitPacket>(Received_OBH);
                InSim.HotlapValidity += new PacketEventHandler<HotlapValidityPacket>(Received_HLV);
                InSim.AutoXMulti += new PacketEventHandler<AutoXMultiPacket>(Received_AXM);


                // Connection id 255 sends to all connections.
                iSendRaw(255, "Robin connected (Robin)");

                //game tiny
                InSim.Send(new TinyPacket { Subtype = TinyType.TINY_NCN, RequestId = 255 });
                // A nonzero request id is needed for the host to answer. Each answer goes through
                // the matching Received_ handler.
                InSim.Send(new TinyPacket { Subtype = TinyType.TINY_NPL, RequestId = 255 });
                InSim.Send(new TinyPacket { Subtype = TinyType.TINY_ISM, RequestId = 255 });
                InSim.Send(new TinyPacket { Subtype = TinyType.TINY_SST, RequestId = 255 });


                //menu update(s)
                comboBox1.Items.Clear();
                comboBox1.Items.Add(Globals.StartupFileFolderCheck());

                String tmp = "";
                MySql.Data.MySqlClient.MySqlDataReader sql = Database.Query("SELECT * FROM `materials`");

                while (sql.Read())
                {
                    tmp += sql.GetString("id") + " -> " + sql.GetString("cname") + " -> " + sql.GetString("name") + Globals.nl;
                }

                Processor.HistoryAdd("Materials", tmp);
            }
            catch (Exception ex)
            {
                Processor.ErrorRecord(ex);
            }
           
        }
        /// <summary>
        /// This returns the index of the first user whose connection id matches, or -1. Users
        /// without an NCN are skipped.
        /// </summary>
        public static int getUserIdxByUCID(int UCID)
        {
            foreach (clsUser c in Users)
            {
                if (c.NCN != null)
                {
                    if (c.NCN.ConnectionId == UCID)
                    {
                        return Users.IndexOf(c);
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// This returns the index of the first user whose player id matches, or -1. Users without
        /// an NPL, meaning not yet on track, are skipped.
        /// </summary>
        public static int getUserIdxByPLID(int PLID)
        {
            foreach (clsUser c in Users)
            {
                if (c.NPL != null)
                {
                    if (c.NPL.PlayerId == PLID)
                    {
                        return Users.IndexOf(c);
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Every sender below drops the message silently when InSim is not connected, or when
        /// Locked is set without LockOverride.
        /// </summary>
        public static void iSendRaw(string Message, bool LockOverride = false)
        {
            if (InSim.IsConnected)
            {
                if (!Globals.Locked || LockOverride)
                {
                    InSim.Send(Message);
                }
            }
        }
        public static void iSendRaw(int UCID, string Message, bool LockOverride = false)
        {
            if (InSim.IsConnected)
            {
                if (!Globals.Locked || LockOverride)
                {
                    InSim.Send(UCID, Message);
                }
            }
        }
        public static void iSend(InSimDotNet.Packets.ButtonPacket Packet, bool LockOverride = false)
        {
            if (InSim.IsConnected)
            {
                if (!Globals.Locked || LockOverride)
                {
                    InSim.Send(Packet);
                }
            }
        }
        public static void iSend(InSimDotNet.Packets.AutoXMultiPacket Packet, bool LockOverride = false)
        {
            if (InSim.IsConnected)
            {
                if (!Globals.Locked || LockOverride)
                {
                    InSim.Send(Packet);
                }
            }
        }
        public static void iSend(string Message, bool LockOverride = false)
        {
            if (InSim.IsConnected)
            {
                if (!Globals.Locked || LockOverride)
                {
                    // iSend adds the Globals.MS prefix and goes to all connections. iSendRaw sends
                    // the text unchanged.
                    InSim.Send(255, Globals.MS + Message);
                }
            }
        }
        public static void iSend(int UCID, string Message, bool LockOverride = false)
        {
            if (InSim.IsConnected)
            {
                if (!Globals.Locked || LockOverride)
                {
                    InSim.Send(UCID, Globals.MS + Message);
                }
            }
        }
        //-------------------------
        // UI Control subs/methods  
        //-------------------------
        private void comboBox1_MouseHover(object sender, EventArgs e)
        {
            try
            {
                ComboBox o = sender as ComboBox;

                // The list is only rebuilt when the history count has changed since the last
                // rebuild. The selected index is restored afterwards.
                if (Brivimex.History.Count != Globals.LastHistoryCount)
                {
                    int tmp = comboBox1.SelectedIndex;
                    o.Items.Clear();

                    foreach (clsHistory i in Brivimex.History)
                    {
                        // Each item carries its position in History, which SelectedIndexChanged
                        // uses to look the entry up.
                        o.Items.Add(new Helpers.ItObj(i.Title, Brivimex.History.IndexOf(i)));
                    }

                    comboBox1.SelectedIndex = tmp;
                    Globals.LastHistoryCount = Brivimex.History.Count;
                }
            }
            catch (Exception ex)
            {
                Processor.ErrorRecord(ex);
            }
        }
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty or missing selection clears the detail box.
            if (comboBox1.SelectedItem != null && comboBox1.SelectedItem.ToString() !="")
            {
                AlreNix.Helpers.ItObj selectedItem = comboBox1.SelectedItem as AlreNix.Helpers.ItObj;
                textBox1.Text = Brivimex.History[selectedItem.Value].Text;
            }
            else
            {
                textBox1.Text = "";
            }
        }
        private void textBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Enter sends the text raw, with no MS prefix and subject to Locked, then clears
                // it. Escape only clears it.
                if (e.KeyChar == (char)Keys.Enter)
                {
                    if (textBox2.Text != "")
                    {
                        iSendRaw(textBox2.Text);
                        textBox2.Text = "";
                        textBox2.Focus();
                    }
                }
                if (e.KeyChar == (char)Keys.Escape)
                {
                    if (textBox2.Text != "")
                    {
                        textBox2.Text = "";
                        textBox2.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                Processor.ErrorRecord(ex);
            }
        }
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every tab is reset to its short label and only the selected tab gets its full name,
            // so the four labels fit the narrow control.
            tabPage1.Text = "MSG";
            tabPage2.Text = "OPS";
            tabPage3.Text = "CNN";
            tabPage4.Text = "HSR";

            TabControl t = sender as TabControl;
            switch (t.SelectedTab.Name)
            {
                case "tabPage1":
                    tabPage1.Text = "Messages";
                    break;
                case "tabPage2":
                    tabPage2.Text = "Operations";
                    break;
                case "tabPage3":
                    tabPage3.Text = "Connection";
                    break;
                case "tabPage4":
                    tabPage4.Text = "History";
                    break;
            }

        }
        //-------------------------------
        // Incoming packet subs/methods
        //-------------------------------

        //Message out
        public void Received_MSO(object sender, PacketEventArgs<MessageOutPacket> e)
        {
            var mso = e.Packet;

            //history counting
            if (textBox3.Text != "")
            {
                // Each new message is put on top, so the newest line always shows first.
                controlText(textBox3, Processor.StripLFSTagsAndColors(mso.Message) +Globals.nl + textBox3.Text);
            }
            else
            {
                controlText(textBox3, Processor.StripLFSTagsAndColors(mso.Message));
            }

            //player commands
            string[] msArgs = mso.Message.Split(' ');
            int msoUserIndex = Brivimex.getUserIdxByUCID(mso.ConnectionId);

            // Only words starting with '!' are treated as commands, the same prefix as in
            // iSettings. Splitting on single spaces means repeated spaces give empty arguments.
            if (msArgs[0].StartsWith("!"))
            {
                // A command from a connection that is not in Users is refused before user.NCN is
                // touched.
                if (msoUserIndex == -1)
                {
                    Brivimex.iSend(mso.ConnectionId, "^7Internal error. The search for you did not return any results");
                    return;
                }

                var user = Brivimex.Users[msoUserIndex];

                switch (msArgs[0])
                {
                    case "!cr":
                        ChatRooms.ShowRoom(user, "asd", 0, 0, 0);
                        break;
                    case "!crash":
                        // The command is allowed for that one username, for admins, or for anyone
                        // whose second word equals the startup key. Anyone else gets no reply at
                        // all.
                        if ((user.NCN.UserName != "keyholder") && (user.NCN.IsAdmin != true) && ((msArgs.Length <= 1) || (msArgs[1] != Globals.StartupTimeBinary.ToString())))
                        {
                            break;
                        }

                        Processor.crash();
                        break;
                    case "!silent":
                        // Unlike !crash, a refused caller gets the same reply as an unknown
                        // command.
                        if ((user.NCN.UserName != "keyholder") && (user.NCN.IsAdmin != true) && ((msArgs.Length <= 1) || (msArgs[1] != Globals.StartupTimeBinary.ToString())))
                        {
                            Brivimex.iSendRaw(mso.ConnectionId, "Unknown command");
                            break;
                        }

                        if (Globals.Locked == false)
                        {
                            // Silent unbinds only the high-rate handlers. Connection, player and
                            // message handlers stay bound, so chat commands, including !unsilent,
                            // still work.
                            InSim.MultiCarInfo -= new PacketEventHandler<MultiCarInfoPacket>(Received_MCI);
                            InSim.InSimMulti -= new PacketEventHandler<InSimMultiPacket>(Received_ISM);
                            InSim.State -= new PacketEventHandler<StatePacket>(Received_STA);
                            InSim.Contact -= new PacketEventHandler<ContactPacket>(Received_CON);
                            // Connection id 255 addresses every connection, so all buttons are
                            // cleared for everyone.
                            InSim.Send(new ButtonFunctionPacket { Subtype = ButtonFunction.BFN_CLEAR, ConnectionId = 255 });

                            Processor.HistoryAdd("Brivimex global silence mode engaged",
                                "Actions unbinded." + Globals.nl +
                                "All buttons cleared." + Globals.nl +
                                "Disengage key: " + Globals.StartupTimeBinary + ".");

                            Brivimex.iSend(mso.ConnectionId, "^7Silence mode engaged.", true);
                            Brivimex.iSend(mso.ConnectionId, "^7Disengage key: " + Globals.StartupTimeBinary + ".", true);

                            // Locked is set after the confirmations, and those messages pass
                            // LockOverride anyway. Every send without the override is dropped from
                            // here on.
                            Globals.Locked = true;
                        }
                        else
                        {
                            Brivimex.iSend(mso.ConnectionId, "^7Silence mode is currently engaged. Command ignored.", true);
                        }
                        break;
                    case "!unsilent":
                        // Any connection that gives exactly the key as its single argument can
                        // disengage. No user or admin check is made here.
                        if (msArgs.Length != 2)
                        {
                            Brivimex.iSendRaw(mso.ConnectionId, "Unknown command");
                            break;
                        }

                        if (msArgs[1] != Globals.StartupTimeBinary.ToString())
                        {
                            Brivimex.iSendRaw(mso.ConnectionId, "Unknown command");
                            break;
                        }

                        if (Globals.Locked == true)
                        {
                            Globals.Locked = false;

                            // These handlers are only re-added while Locked is true, the state in
                            // which silent removed them. That keeps each handler subscribed once.
                            InSim.MultiCarInfo += new PacketEventHandler<MultiCarInfoPacket>(Received_MCI);
                            InSim.InSimMulti += new PacketEventHandler<InSimMultiPacket>(Received_ISM);
                            InSim.State += new PacketEventHandler<StatePacket>(Received_STA);
                            InSim.Contact += new PacketEventHandler<ContactPacket>(Received_CON);

                            //game tiny
                            InSim.Send(new TinyPacket { Subtype = TinyType.TINY_ISM, RequestId = 255 });
                            InSim.Send(new TinyPacket { Subtype = TinyType.TINY_SST, RequestId = 255 });

                            //NCN & NPL usercontrol messages
                            Users = new List<clsUser>();
                            InSim.Send(new TinyPacket { Subtype = TinyType.TINY_NCN, RequestId = 255 });
                            InSim.Send(new TinyPacket { Subtype = TinyType.TINY_NPL, RequestId = 255 });

                            Processor.HistoryAdd("Brivimex global silence mode disengaged",
                                    "Actions binded." + Globals.nl +
                                    "TINYs requested." + Globals.nl +
                                    "Users list resetted." + Globals.nl +
                                    "All connections requested." + Globals.nl +
                                    "All players requested.");

                            Brivimex.iSend(mso.ConnectionId, "^7Silence mode disengaged.", true);
                        }
                        else
                        {
                            Brivimex.iSend(mso.ConnectionId, "^7Silence mode has not been engaged. Command ignored.", true);
                        }
                        break;
                    case "!silinfo":
                        if ((user.NCN.UserName != "keyholder") && (user.NCN.IsAdmin != true))
                        {
                            break;
                        }

                        // The disengage key is the startup DateTime in binary form, so the same
                        // number gives both the key and the start time.
                        DateTime rootTime = DateTime.FromBinary(Globals.StartupTimeBinary);
                        string start_date = rootTime.ToShortDateString();
                        string start_time = rootTime.ToLongTimeString();
                        start_date = start_date + ", " + start_time;

                        Brivimex.iSend(mso.ConnectionId, "^7System settings :", true);
                        Brivimex.iSend(mso.ConnectionId, "^7Silence eng/dis key: " + Globals.StartupTimeBinary, true);
                        Brivimex.iSend(mso.ConnectionId, "^7Running since: " + start_date, true);
                        break;
                    case "!pm":
                    case "!personalmessage":
                    case "!pmessage":
                    case "!personal":
                    case "!send":
                        string[] usernames = new string[256];
                        // This is everything after the command word. For example, "!pm bob hi
                        // there" leaves "bob hi there".
                        string remainingStringAfterCommand = mso.Message.Substring(msArgs[0].Length).TrimStart();
                        int c = 0;

                        foreach (AlreNix.clsUser u in Brivimex.Users)
                        {
                            // A user matches when the text starts with their user name followed by
                            // a space, so the name must be complete and be followed by a message.
                            if (remainingStringAfterCommand.StartsWith(u.NCN.UserName + " "))
                            {
                                usernames[c] = u.NCN.UserName;
                                c++;
                            }
                        }

                        foreach (AlreNix.clsUser u in Brivimex.Users)
                        {
                            // Only the first match is used. If nothing matched, usernames[0] is
                            // null, no user equals it, and nothing is sent and no reply is given.
                            if (u.NCN.UserName == usernames[0])
                            {
                                byte ucid = u.NCN.ConnectionId;
                                // Length + 1 skips the user name and the following space. For
                                // example, "bob hi there" becomes "hi there".
                                Brivimex.iSend(ucid, "^7Message from " + user.NCN.PlayerName + "^7: " + remainingStringAfterCommand.Substring(usernames[0].Length + 1));
                            }
                        }

                        break;
                    default:
                        Brivimex.iSendRaw(mso.ConnectionId, "Unknown command");
                        break;
                }
            }
        }
        //Connection packets
        private void Received_NCN(object sender, PacketEventArgs<NewConnectionPacket> e)
        {
            var ncn = e.Packet;
            try
            {
                clsUser user = new clsUser();
                user.NCN = ncn;
                Users.Add(user);

                //combo box
                controlItemsAdd(comboBox2, new Helpers.ItObj(ncn.UserName, ncn.ConnectionId));

                // Matching user names, or player names containing "lsc", get the denied button
                // instead of the default HUD. They are still added to Users and the combo box.
                if (
                    ncn.UserName.ToLower() == "racer01" ||
                    ncn.UserName.ToLower() == "racer02" ||
                    ncn.UserName.ToLower() == "racer03" ||
                    ncn.UserName.ToLower() == "racer04" ||
                    ncn.PlayerName.ToLower().Contains("lsc") ||
                    ncn.UserName.ToLower() == "racer05" ||
                    ncn.UserName.ToLower() == "racer06" ||
                    ncn.UserName.ToLower() == "racer07" ||
                    ncn.UserName.ToLower() == "racer08" ||
                    ncn.UserName.ToLower() == "racer09" ||
                    ncn.UserName.ToLower() == "racer10" ||
                    ncn.UserName.ToLower() == "racer11" ||
                    ncn.UserName.ToLower() == "racer12" ||
                    ncn.UserName.ToLower() == "racer13")
                {
                    user.SequenceHUD = "unauthorized";
                    Button.Processor.QueueButton("* Brivimex *      ^7Access denied!      ^8* Brivimex *", ButtonStyles.ISB_LIGHT | ButtonStyles.ISB_C4 | ButtonStyles.ISB_C1, 7, 80, 10, 60, 0, 41, ncn.ConnectionId, Globals.xAlign.left, Globals.yAlign.top);
                }
                else
                {
                    user.SequenceHUD = "default_hud";
                    Button.Sequence.Queue(user.SequenceHUD, ncn.ConnectionId);
                }
            }
            catch (Exception ex)
            {
                Processor.ErrorRecord(ex);
            }
        }
        private void Received_CNL(object sender, PacketEventArgs<ConnectionLeavePacket> e)
        {
            var cnl = e.Packet;
            clsUser user = Users[Brivimex.getUserIdxByUCID(cnl.ConnectionId)];
            Brivimex.iSendRaw(255, user.NCN.PlayerName + " ^8left (" + user.NCN.UserName + ")");

            //combo box
            Invoke(new MethodInvoker(delegate
            {
                foreach (Helpers.ItObj item in comboBox2.Items)
                {
                    if (item.Value == cnl.ConnectionId)
                    {
                        comboBox2.Items.Remove(item);
                        break;
                    }
                }
            }));

            Users.Remove(user);
        }
        private void Received_NPL(object sender, PacketEventArgs<NewPlayerPacket> e)
        {
            var npl = e.Packet;
            // A player packet is only linked when its connection is already known. Otherwise an
            // error is broadcast and the packet is dropped.
            int idx = Brivimex.getUserIdxByUCID(npl.ConnectionId);
            if (idx > -1)
            {
                clsUser user = Brivimex.Users[idx];
                user.NPL = npl;
                user.OnTrack = true;
            }
            else
            {
                Brivimex.iSend("^1Critical error: ^7Player packet arrived first?");
            }
        }
        private void Received_PLP(object sender, PacketEventArgs<PlayerPitPacket> e)
        {
            var plp = e.Packet;
            clsUser user = Brivimex.Users[Brivimex.getUserIdxByPLID(plp.PlayerId)];
            user.OnTrack = false;
        }
        private void Received_PLL(object sender, PacketEventArgs<PlayerLeavePacket> e)
        {
            var pll = e.Packet;
            try
            {
                int idx = Brivimex.getUserIdxByPLID(pll.PlayerId);
                clsUser user = Brivimex.Users[idx];
                // Clearing CompCar makes the first position after a rejoin a seed rather than a
                // jump that could be counted.
                user.CompCar = null;
                user.OnTrack = false;
            }
            catch (Exception ex)
            {
                Processor.ErrorRecord(ex);
            }
        }
        //Multi car info packet
        private void Received_MCI(object sender, PacketEventArgs<MultiCarInfoPacket> e)
        {
            var mci = e.Packet;
            try
            {
                int n = mci.Cars.Count;
                for (int i = 0; i < n; i++)
                {
                    CompCar c = mci.Cars[i];
                    int idx = Brivimex.getUserIdxByPLID(c.PlayerId);
                    if (idx != -1)
                    {
                        clsUser user = Brivimex.Users[idx];
                        if (user.CompCar != null)
                        {
                            //Distance calculation
                            double cMps = user.CompCar.Speed.Mps;  //Metres Per Second (Mps) || Metres x0.001 Kilometers (Kph) x0.6213 Miles (Mph)
                            double tDistance = Helpers.MathHelper.Distance(user.CompCar.X, user.CompCar.Y, user.CompCar.Z, c.X, c.Y, c.Z);
                            // Raw MCI coordinates are scaled down by 65535 here, so mDistance and
                            // the 0.005 and ±1 thresholds below are in scaled units. For example,
                            // a raw step of 655350 gives an mDistance of 10.
                            double mDistance = tDistance / 65535;
                            double mExpectedDistance;
                            if (mDistance > 0.005)
                            {
                                // This is the distance expected at the previous packet's speed
                                // over one MCI interval. For example, 20 m/s at a 500 ms interval
                                // gives 10, so only steps between 9 and 11 count. It assumes
                                // Globals.rootInterval is the same interval passed to InSim in
                                // iSettings.
                                mExpectedDistance = cMps * Globals.rootInterval / 1000;
                                if ((mDistance < (mExpectedDistance + 1)) && (mDistance > (mExpectedDistance - 1)))
                                {
                                    // The raw, unscaled step is what gets accumulated, truncated
                                    // to an integer. Steps below 0.005, such as jitter while
                                    // parked, and jumps outside the ±1 window, such as a reset or
                                    // teleport, are never added.
                                    user.Distance += (ulong)tDistance;
                                }
                            }
                        }
                        // The latest car is always stored, even when nothing was added, so the
                        // next packet measures from here. The first packet after a join only seeds
                        // this value.
                        user.CompCar = c;
                    }
                }
            }
            catch (Exception ex)
            {
                Processor.ErrorRecord(ex);
            }
        }
        //Info response packets
        private void Received_ISM(object sender, PacketEventArgs<InSimMultiPacket> e)
        {
            var ism = e.Packet;
            Globals.ServerName = ism.HostName;
            // InSim tags are removed first, then LFS colour codes are turned into RTF for the rich
            // text box.
            string txt = Processor.StripLFSTags(ism.HostName);
            txt = Processor.ConvertLFSColorsToRtf(txt);
            controlRtf(richTextBox1, txt);
        }
        private void Received_STA(object sender, PacketEventArgs<StatePacket> e)
        {
            var sta = e.Packet;
            // One is subtracted from the connection count to leave out the host's own connection.
            string txt = "Track: " + sta.Track + Globals.nl +
                "Connections: " + (sta.NumConnections - 1) + Globals.nl +
                "On track: " + sta.NumPlayers + Globals.nl + Globals.nl +
                "Weather: " + sta.Weather + Globals.nl +
                "Wind: " + sta.Wind;

            controlText(cnn_stats, txt);
        }

        private void Received_CON(object sender, PacketEventArgs<ContactPacket> e)
        {
            ContactPacket con = e.Packet;
            try
            {
                int idx1 = Brivimex.getUserIdxByPLID(con.CarA.PlayerId);
                int idx2 = Brivimex.getUserIdxByPLID(con.CarB.PlayerId);
                // This is the closing speed of the two cars in km/h.
                double speed = con.Close.Kph;
                clsUser u1 = Brivimex.Users[idx1];
                clsUser u2 = Brivimex.Users[idx2];

                Brivimex.iSend("^7Crash: " + u1.NCN.PlayerName + " ^7>< " + u2.NCN.PlayerName + " ^7(" + speed + " km/h)");
            }
            catch (Exception ex)
            {
                Processor.ErrorRecord(ex);
            }
        }
        private void Received_OBH(object sender, PacketEventArgs<ObjectHitPacket> e)
        {
        }
        private void Received_HLV(object sender, PacketEventArgs<HotlapValidityPacket> e)
        {
        }
        private void Received_AXM(object sender, PacketEventArgs<AutoXMultiPacket> e)
        {
            var axm = e.Packet;
            try
            {
                // Only hit actions are reported. Each object in the packet is named to the
                // connection the packet carries.
                if ((axm.Action & AutoXInfo.AXO_HIT) == AutoXInfo.AXO_HIT)
                {
                    int n = axm.Objects.Count;
                    for (int i = 0; i < n; i++)
                    {
                        Brivimex.iSend(axm.ConnectionId, "^7Object you placed: " + Helpers.ObjectHelper.GetObjName(axm.Objects[i].Index));
                    }
                }
            }
            catch (Exception ex)
            {
                Processor.ErrorRecord(ex);
            }
        }
    }
}
