/*
 * Queues InSim button packets and sends them from a timer so each connection gets at most a few
 * per tick. QueueButton builds or copies a packet, skips it when it matches the copy already
 * stored in the user's Buttons slot for that click id, and otherwise appends it to QueueHolder
 * under QP_Lock. Assigning clsQueue.Button calls Start, which hooks the Elapsed handler and runs a
 * 10 ms timer. Each tick sends queued packets, stores a copy of each one per user, and removes it
 * from the queue. When the queue drains, the handler is unhooked, the timer stops and the
 * accumulated report goes to history.
 */
using System;
using InSimDotNet;
using InSimDotNet.Packets;
using System.Collections.Generic;
using System.Timers;

namespace AlreNix.Button
{
    public class Processor
    {
        /// <summary>
        /// Pending buttons in queue order; in the shown code it is only read or changed while
        /// QP_Lock is held.
        /// </summary>
        public static List<clsQueue> QueueHolder = new List<clsQueue>();
        /// <summary>
        /// Repeating timer that drives the dispatcher; Elapsed is raised on thread-pool threads, so
        /// ticks can overlap and QP_Lock puts them in order.
        /// </summary>
        public static System.Timers.Timer QueueProcessor = new System.Timers.Timer();
        /// <summary>
        /// Cap on sends to one connection per tick: with 4, ten buttons for one connection go out
        /// over three ticks (4, 4, 2).
        /// </summary>
        public static int maxPerUCID = 4;
        /// <summary>
        /// Shared between the queuing callers and timer ticks so QueueHolder is not changed while a
        /// tick walks it.
        /// </summary>
        public static object QP_Lock = new Object();
        /// <summary>
        /// Text gathered across ticks and flushed to history when the queue empties.
        /// </summary>
        public static string MT_Report = "";


        public static void Start()
        {
            // The handler is attached only when the timer is idle, and the stopping path detaches
            // it again, so attach and detach stay paired.
            if (!QueueProcessor.Enabled)
            {
                // Hook up the queue-processing event:

                QueueProcessor.Elapsed += new ElapsedEventHandler(QueueProcessor_Elapsed);

                // Start the processing timer:

                QueueProcessor.Interval = 10;
                // AutoReset defaults to true, so ticks repeat every 10 ms until Stop is called.
                QueueProcessor.Start();


            }

        }


        // Button dispatcher

        public static void QueueProcessor_Elapsed(Object source, ElapsedEventArgs e)
        {
            int[] TransmissionCount;
            int QueueCount, MT_Success, I, Con, ConI;

            clsUser U;


            try
            {
                MT_Report += "Attempt to access resource (";
                lock (QP_Lock)
                {
                    // Sends per connection id for this tick; 256 entries cover every possible byte
                    // ConnectionId.
                    TransmissionCount = new int[256];

                    // Queue size before sending, used as the total in the report.
                    QueueCount = QueueHolder.Count;
                    MT_Success = 0;


                    // Count is read again on each pass because entries are removed in place.
                    for (I = 0; I < QueueHolder.Count; I++)
                    {
                        if (QueueHolder.Count > 0 && QueueHolder[I] != null && QueueHolder[I].Button != null)
                        {
                            Con = QueueHolder[I].Button.ConnectionId;
                            ConI = Brivimex.getUserIdxByUCID(Con);


                            // A negative index means no user matches this connection, so the entry
                            // is dropped without sending.
                            if (ConI < 0)
                            { // connection left before its buttons went out
                                QueueHolder.RemoveAt(I);
                                I -= 1;
                            }
                            else if (TransmissionCount[Con] < maxPerUCID)
                            {

                                // Reached only while this connection has sent fewer than
                                // maxPerUCID this tick; otherwise the entry stays queued for a
                                // later tick, keeping its order.
                                U = Brivimex.Users[ConI];

                                Brivimex.iSend(QueueHolder[I].Button, false);

                                // Stores a separate copy as the last-sent state for this click id,
                                // which QueueButton compares against to skip unchanged buttons.
                                U.Buttons[QueueHolder[I].Button.ClickId] = CopyButton(QueueHolder[I].Button);


                                TransmissionCount[Con] += 1;

                                QueueHolder.RemoveAt(I);
                                I -= 1;

                                MT_Success += 1;
                            }

                        }
                    }


                    // Appends text such as "4 out of 10".
                    MT_Report += MT_Success + " out of " + QueueCount;

                    // The stopping tick closes the report with its own text and returns before the
                    // usual closing bracket.
                    if (QueueHolder.Count < 1)
                    {
                        MT_Report += "; timer stopping)";

                        QueueProcessor.Stop();
                        QueueProcessor.Elapsed -= new ElapsedEventHandler(QueueProcessor_Elapsed);

                        AlreNix.Processor.HistoryAdd("Multi-threading report (Button dispatcher)", MT_Report);
                        MT_Report = "";

                        return;
                    }
                }

                MT_Report += ")" + Globals.nl;
            }
            catch (Exception Ep)
            {
                // The exception is logged and not rethrown, and the timer is left running.
                AlreNix.Processor.ErrorRecord(Ep);
            }

        }


        // Queue button
        public static void QueueButton(string Text, InSimDotNet.Packets.ButtonStyles ButtonStyles, byte H, byte W, byte T, byte L, byte ClickID, byte ReqI, int UCID, Globals.xAlign xAlign = Globals.xAlign.left, Globals.yAlign yAlign = Globals.yAlign.top, byte TypeIn = 0, string Caption = "", bool Inst = false)
        {
            // While Globals.Locked is set, nothing is built or queued.
            if (!Globals.Locked)
            {
                InSimDotNet.Packets.ButtonPacket Button;
                clsUser U;
                clsQueue QH;



                // Center treats L as an offset from the midpoint 100: W=40, L=0 gives 80, so the
                // button spans 80–120. Right measures L in from 200: W=40, L=5 gives 155, ending
                // at 195.
                switch (xAlign)
                {
                    case Globals.xAlign.center: L = (byte)(100 - W / 2 + L); break;
                    case Globals.xAlign.right: L = (byte)(200 - W - L); break;
                }

                // Same scheme vertically: middle with H=10, T=0 gives 95; bottom with H=10, T=2
                // gives 188.
                switch (yAlign)
                {
                    case Globals.yAlign.middle: T = (byte)(100 - H / 2 + T); break;
                    case Globals.yAlign.bottom: T = (byte)(200 - H - T); break;
                }


                Button = new InSimDotNet.Packets.ButtonPacket { Styles = ButtonStyles, ClickId = ClickID, Height = H, Width = W, Left = L, Top = T, RequestId = ReqI, Text = Text, TypeIn = TypeIn, Caption = Caption, UseDefaultText = Inst, ConnectionId = (byte)UCID};

                U = Brivimex.Users[Brivimex.getUserIdxByUCID(Button.ConnectionId)];

                // A packet equal to the one last sent for this click id is not queued, so
                // redrawing unchanged content sends nothing.
                if (!ButtonsIdentical(Button, U.Buttons[Button.ClickId]))
                {
                    lock (QP_Lock)
                    {
                        // Setting Button in the initializer calls Processor.Start while QP_Lock is
                        // still held.
                        QH = new clsQueue { Button = Button };
                        QueueHolder.Add(QH);
                    }
                }

            }

        }

        /// <summary>
        /// Queues a packet the caller already built, with the same duplicate check as the other
        /// overload.
        /// </summary>
        public static void QueueButton(InSimDotNet.Packets.ButtonPacket B)
        {
            if (!Globals.Locked)
            {
                clsUser U;
                clsQueue QH;
                InSimDotNet.Packets.ButtonPacket Button;

                U = Brivimex.Users[Brivimex.getUserIdxByUCID(B.ConnectionId)];

                if (!ButtonsIdentical(B, U.Buttons[B.ClickId]))
                {

                    QH = new clsQueue();

                    // A fresh packet is queued, so later changes the caller makes to B's fields do
                    // not change what gets sent.
                    Button = new InSimDotNet.Packets.ButtonPacket{Styles = B.Styles, ClickId = B.ClickId, Height = B.Height, Width = B.Width, Left = B.Left, Top = B.Top, RequestId = B.RequestId, Text = B.Text, TypeIn = B.TypeIn, Caption = B.Caption, UseDefaultText = B.UseDefaultText, ConnectionId = B.ConnectionId};

                    lock (QP_Lock)
                    {
                        QH.Button = Button;

                        QueueHolder.Add(QH);
                    }
                }
            }

        }




        /// <summary>
        /// Uses the same alignment arithmetic as QueueButton but only returns the packet, without
        /// comparing or queuing it.
        /// </summary>
        public static InSimDotNet.Packets.ButtonPacket ToBTN(string Text, InSimDotNet.Packets.ButtonStyles ButtonStyles, byte H, byte W, byte T, byte L, byte ClickID, byte ReqI, byte UCID, Globals.xAlign xAlign = Globals.xAlign.left, Globals.yAlign yAlign = Globals.yAlign.top, byte TypeIn = 0, string Caption = "", bool Inst = false)
        {
            InSimDotNet.Packets.ButtonPacket Button;


            switch (xAlign)
            {
                case Globals.xAlign.center: L = (byte)(100 - W / 2 + L); break;
                case Globals.xAlign.right: L = (byte)(200 - W - L); break;
            }

            switch (yAlign)
            {
                case Globals.yAlign.middle: T = (byte)(100 - H / 2 + T); break;
                case Globals.yAlign.bottom: T = (byte)(200 - H - T); break;
            }


            Button = new InSimDotNet.Packets.ButtonPacket { Styles = ButtonStyles, ClickId = ClickID, Height = H, Width = W, Left = L, Top = T, RequestId = ReqI, Text = Text, TypeIn = TypeIn, Caption = Caption, UseDefaultText = Inst, ConnectionId = UCID };

            return Button;
        }




        /// <summary>
        /// With the default alignment the result is a field-by-field copy. Center, right, middle or
        /// bottom reposition it, using B's own Left and Top as offsets.
        /// </summary>
        public static InSimDotNet.Packets.ButtonPacket CopyButton(InSimDotNet.Packets.ButtonPacket B, Globals.xAlign xAlign = Globals.xAlign.left, Globals.yAlign yAlign = Globals.yAlign.top)
        {
            int T = B.Top;
            int L = B.Left;
            InSimDotNet.Packets.ButtonPacket Button;

            switch (xAlign)
            {
                case Globals.xAlign.center: L = 100 - B.Width / 2 + B.Left; break;
                case Globals.xAlign.right: L = 200 - B.Width - B.Left; break;
            }

            switch (yAlign)
            {
                case Globals.yAlign.middle: T = 100 - B.Height / 2 + B.Top; break;
                case Globals.yAlign.bottom: T = 200 - B.Height - B.Top; break;
            }


            Button = new InSimDotNet.Packets.ButtonPacket { Styles = B.Styles, ClickId = B.ClickId, Height = B.Height, Width = B.Width, Left = (byte)L, Top = (byte)T, RequestId = B.RequestId, Text = B.Text, TypeIn = B.TypeIn, Caption = B.Caption, UseDefaultText = B.UseDefaultText, ConnectionId = B.ConnectionId };

            return Button;
        }




        // Check if buttons are identical

        public static bool ButtonsIdentical(InSimDotNet.Packets.ButtonPacket Button1, InSimDotNet.Packets.ButtonPacket Button2)
        {

            // Returns false when exactly one of the two packets is null.
            if (Button1 == null || Button2 == null)
            {
                if (Button1 != null || Button2 != null)
                {
                    return false;
                }
            }

            // ConnectionId is not compared, so the same layout sent to different connections
            // counts as identical.
            if (Button1.Styles != Button2.Styles)
            {
                return false;
            }

            if (Button1.Caption != Button2.Caption)
            {
                return false;
            }

            if (Button1.ClickId != Button2.ClickId)
            {
                return false;
            }

            if (Button1.Height != Button2.Height)
            {
                return false;
            }

            if (Button1.UseDefaultText != Button2.UseDefaultText)
            {
                return false;
            }

            if (Button1.Left != Button2.Left)
            {
                return false;
            }

            if (Button1.RequestId != Button2.RequestId)
            {
                return false;
            }

            if (Button1.Top != Button2.Top)
            {
                return false;
            }

            if (Button1.Text != Button2.Text)
            {
                return false;
            }

            if (Button1.TypeIn != Button2.TypeIn)
            {
                return false;
            }

            if (Button1.Width != Button2.Width)
            {
                return false;
            }

            return true;
        }
    }
}
