/*
 * Keeps a registry of InSim button templates in Brivimex.Sequences and sends per-connection
 * buttons built from them on request. Create registers the ten default_hud entries through
 * AddToSequences, which turns alignment into absolute Left and Top values and records each button
 * with its name, text template, function group and function. Queue walks every registered entry
 * and picks those whose name matches. It fills cash, distance or speed-limit placeholders from a
 * user or a supplied value and passes the buttons to Processor.QueueButton. Create must run before
 * Queue, because Queue finds nothing in an empty registry.
 */
using System;
using System.Collections.Generic;
using InSimDotNet;
using InSimDotNet.Packets;
using AlreNix.Button;


namespace AlreNix.Button
{
    public static class Sequence
    {
        /// <summary>
        /// Selector for Create; DEFAULT_HUD is its only member and yields the same entries as the
        /// string "default_hud".
        /// </summary>
        public enum Sequences
        {
            DEFAULT_HUD = 1,

        }


        /// <summary>
        /// Stores a caller-built packet as given, with no alignment step, and leaves Text, Creator,
        /// Public, FunctionGroup and Function at whatever clsSequence defaults to.
        /// </summary>
        private static void AddToSequences(InSimDotNet.Packets.ButtonPacket Button, uint Id, string Name, string CustomId = "")
        {
            clsSequence HSH;

            HSH = new clsSequence();
            HSH.Button = Button;
            HSH.Id = Id;
            HSH.Name = Name;
            HSH.CustomId = CustomId;

            Brivimex.Sequences.Add(HSH);
        }


        /// <summary>
        /// T and L arrive as offsets that the alignment switches turn into absolute positions. Text
        /// is kept both on the packet and in HS.Text, which Queue uses as the template for
        /// placeholder substitution.
        /// </summary>
        public static void AddToSequences(uint Id, string Name, string Creator, string Text, InSimDotNet.Packets.ButtonStyles ButtonStyles, byte H, byte W, int T, int L, byte ClickID, byte ReqI, int UCID, string xAlign = "left", string yAlign = "top", byte TypeIn = 0, string Caption = "", bool Inst = false, bool Public = true, string CustomId = "", string FunctionGroup = "none", string Function = "none")
        {
            InSimDotNet.Packets.ButtonPacket S1;
            clsSequence HS;


            // Any xAlign other than "center" or "right" leaves L as given. For center, W 64 and L
            // 0 give 100 - 32 + 0 = 68; for right, W 25 and L 10 give 200 - 25 - 10 = 165. The
            // byte cast keeps only the low 8 bits, so a negative result wraps instead of failing.
            switch (xAlign)
            {
                case "center": L = (byte)(100 - W / 2 + L); break;
                case "right": L = (byte)(200 - W - L); break;
            }

            // Works the same way vertically: "middle" centres around 100 with T as an offset,
            // "bottom" measures T up from 200, and anything else keeps T.
            switch (yAlign)
            {
                case "middle": T = (byte)(100 - H / 2 + T); break;
                case "bottom": T = (byte)(200 - H - T); break;
            }


            // Inst becomes UseDefaultText and UCID is narrowed to a byte; Queue overwrites
            // ConnectionId on every button it sends.
            S1 = new InSimDotNet.Packets.ButtonPacket { Styles = ButtonStyles, ClickId = ClickID, Height = H, Width = W, Left = (byte)L, Top = (byte)T, RequestId = ReqI, Text = Text, TypeIn = TypeIn, Caption = Caption, UseDefaultText = Inst, ConnectionId = (byte)UCID };


            HS = new clsSequence();
            // The entry keeps the packet returned by Processor.CopyButton rather than S1 itself.
            HS.Button = Processor.CopyButton(S1);





            // Id, Creator, Public and CustomId are stored, but Queue reads only Name, Text,
            // Button, FunctionGroup and Function.
            HS.Text = Text;
            HS.Id = Id;
            HS.Name = Name;
            HS.Creator = Creator;
            HS.Public = Public;
            HS.CustomId = CustomId;
            HS.FunctionGroup = FunctionGroup;
            HS.Function = Function;

            Brivimex.Sequences.Add(HS);
        }




        /// <summary>
        /// Sends every registered entry named Name to connection UCID, which defaults to 255.
        /// Placeholders are filled only when U or SpecialValue is given, and SpecialValue takes
        /// precedence over U. FunctionGroup and SpecificFunction filter which entries get filled,
        /// with an empty string meaning any. DynamicsOnly limits sending to the entries that were
        /// filled.
        /// </summary>
        public static void Queue(string Name, int UCID = 255, clsUser U = null, object SpecialValue = null, string FunctionGroup = "", bool DynamicsOnly = false, string SpecificFunction = "")
        {
            // While Globals.Locked is set, the call does nothing at all.
            if (!Globals.Locked)
            {
                clsSequence S2;
                clsSequence S;
                bool Conditional;

                for (int I = 0; I < Brivimex.Sequences.Count; I++)
                {
                    S = Brivimex.Sequences[I];

                    // Substitution writes to this per-call entry and its button, so S.Text stays
                    // the unfilled template for later calls.
                    S2 = new clsSequence();
                    S2.FunctionGroup = S.FunctionGroup;
                    S2.Function = S.Function;
                    S2.Name = S.Name;
                    S2.Text = S.Text;
                    S2.Button = Processor.CopyButton(S.Button);
                    S2.Button.ConnectionId = (byte)UCID;


                    // Only Name is lowercased, so a registered name containing capitals never
                    // matches. Each matching entry is sent, including duplicates left by repeated
                    // Create calls.
                    if (S2.Name == Name.ToLower())
                    {
                        Conditional = false;

                        // If SpecialValue is null inside this block, U must be non-null, so the U
                        // branches below can dereference it.
                        if (U != null || SpecialValue != null)
                        {
                            if (S2.FunctionGroup == FunctionGroup || FunctionGroup == "")
                            {
                                if (S2.Function == SpecificFunction || SpecificFunction == "")
                                {
                                    // Only these three functions set Conditional. Entries such as
                                    // display_cars or display_location keep their raw text and
                                    // never count as filled.
                                    switch (S2.Function)
                                    {
                                        case "display_cash":
                                            Conditional = true;
                                            if (SpecialValue == null)
                                            {
                                                // U.Cash is divided by 100 and formatted. With comma
                                                // grouping and dot decimals, 123456 becomes
                                                // "1,234.56" and then "1 234,56" after the two
                                                // Replace calls; under other culture separators the
                                                // swap gives a different result.
                                                S2.Button.Text = (S2.Text).Replace("^%D_CASH^%", String.Format("{0:#,0.00}", ((decimal)U.Cash / 100)).Replace(',', ' ').Replace('.', ','));
                                            }
                                            else
                                            {
                                                S2.Button.Text = (S2.Text).Replace("^%D_CASH^%", String.Format("{0:#,0.00}", (Convert.ToDecimal(SpecialValue) / 100)).Replace(',', ' ').Replace('.', ','));
                                            }
                                            break;

                                        case "display_distance":
                                            Conditional = true;
                                            if (SpecialValue == null)
                                            {
                                                // Uses the same formatting after dividing by
                                                // 65536000, so 98304000 gives 1.5, shown as "1,50".
                                                S2.Button.Text = (S2.Text).Replace("^%D_DISTANCE^%", String.Format("{0:#,0.00}", ((decimal)U.Distance / 65536000)).Replace(',', ' ').Replace('.', ','));
                                            }
                                            else
                                            {
                                                S2.Button.Text = (S2.Text).Replace("^%D_DISTANCE^%", String.Format("{0:#,0.00}", (Convert.ToDecimal(SpecialValue) / 65536000)).Replace(',', ' ').Replace('.', ','));
                                            }
                                            break;

                                        case "display_speedlimit":
                                            Conditional = true;
                                            if (SpecialValue == null)
                                            {
                                                // The speed is converted to a whole number with
                                                // Convert.ToInt32 and inserted without grouping.
                                                S2.Button.Text = (S2.Text).Replace("^%D_SPEEDLIMIT^%", "" + Convert.ToInt32(U.CompCar.Speed.Kph));
                                            }
                                            else
                                            {
                                                S2.Button.Text = (S2.Text).Replace("^%D_SPEEDLIMIT^%", "" + Convert.ToInt32(SpecialValue));
                                            }
                                            break;
                                    }
                                }
                            }
                        }

                        // With DynamicsOnly false and SpecificFunction empty, every matching entry
                        // is sent; with DynamicsOnly true or any SpecificFunction set, only
                        // entries filled above are sent.
                        if ((!DynamicsOnly && SpecificFunction == "") || Conditional)
                        { // Queue unless function only set to dynamic or function is specific
                            Processor.QueueButton(S2.Button);
                        }
                    }
                }
            }
        }





        /// <summary>
        /// Appends the ten default_hud entries to Brivimex.Sequences without clearing it first, so
        /// each call adds another full set and Queue sends them all. The first two buttons are
        /// centred: W 64 at offset 0 lands at Left 68, and W 66 lands at Left 67.
        /// </summary>
        public static void Create(Sequences CS, byte UCID = 255)
        {
            switch(CS)
            {
                case Sequences.DEFAULT_HUD:
                    AddToSequences(0, "default_hud", "broken", "", InSimDotNet.Packets.ButtonStyles.ISB_LIGHT, 20, 64, 1, 0, 0, 41, UCID, "center", "top", 0, "", false, true, "", "hud");
                    AddToSequences(0, "default_hud", "broken", "", InSimDotNet.Packets.ButtonStyles.ISB_DARK, 5, 66, 0, 0, 1, 41, UCID, "center", "top", 0, "", false, true, "", "hud");
                    AddToSequences(0, "default_hud", "broken", "UF1 XFG ^7XRG LX4 LX6 RB4 ^8FXO XRT ^7RAC ^8VWS FZ5 ^7UFR XFR FXR XRR FZR ^8MRT", InSimDotNet.Packets.ButtonStyles.ISB_C1, 4, 66, 1, 67, 2, 41, UCID, "left", "top", 0, "", true, true, "", "hud", "display_cars");


                    AddToSequences(0, "default_hud", "broken", "Brivimex", InSimDotNet.Packets.ButtonStyles.ISB_LIGHT | InSimDotNet.Packets.ButtonStyles.ISB_C4 | InSimDotNet.Packets.ButtonStyles.ISB_C1, 6, 11, 6, 69, 3, 41, UCID, "left", "top", 0, "", true, true, "", "hud", "none");
                    AddToSequences(0, "default_hud", "broken", "", InSimDotNet.Packets.ButtonStyles.ISB_DARK | InSimDotNet.Packets.ButtonStyles.ISB_LEFT | InSimDotNet.Packets.ButtonStyles.ISB_C4 | InSimDotNet.Packets.ButtonStyles.ISB_C1, 6, 50, 6, 81, 4, 41, UCID, "left", "top", 0, "", false, true, "", "hud", "none");

                    // The function name, not the text, decides which placeholder Queue replaces;
                    // this text is filled only because the function is display_cash.
                    AddToSequences(0, "default_hud", "broken", "^2€ ^8^%D_CASH^%", InSimDotNet.Packets.ButtonStyles.ISB_LEFT | InSimDotNet.Packets.ButtonStyles.ISB_C1, 4, 25, 7, 81, 5, 41, UCID, "left", "top", 0, "", false, true, "", "hud", "display_cash");
                    AddToSequences(0, "default_hud", "broken", "^%D_DISTANCE^%km", InSimDotNet.Packets.ButtonStyles.ISB_LEFT | InSimDotNet.Packets.ButtonStyles.ISB_C1, 4, 25, 7, 106, 6, 41, UCID, "left", "top", 0, "", false, true, "", "hud", "display_distance");
                    AddToSequences(0, "default_hud", "broken", "", InSimDotNet.Packets.ButtonStyles.ISB_DARK | InSimDotNet.Packets.ButtonStyles.ISB_LEFT | InSimDotNet.Packets.ButtonStyles.ISB_C4 | InSimDotNet.Packets.ButtonStyles.ISB_C1, 6, 62, 13, 69, 7, 41, UCID, "left", "top", 0, "", false, true, "", "hud", "none");
                    // display_location has no case in Queue, so this placeholder is sent as
                    // written.
                    AddToSequences(0, "default_hud", "broken", "^%D_LOCATION^%", InSimDotNet.Packets.ButtonStyles.ISB_LEFT | InSimDotNet.Packets.ButtonStyles.ISB_C1, 4, 37, 14, 69, 8, 41, UCID, "left", "top", 0, "", false, true, "", "hud", "display_location");
                    AddToSequences(0, "default_hud", "broken", "^%D_SPEEDLIMIT^%km/h", InSimDotNet.Packets.ButtonStyles.ISB_LEFT | InSimDotNet.Packets.ButtonStyles.ISB_C1, 4, 25, 14, 106, 9, 41, UCID, "left", "top", 0, "", false, true, "", "hud", "display_speedlimit");

                    break;
            }
        }


        /// <summary>
        /// String form of the same registration. The name is lowercased, so "DEFAULT_HUD" also
        /// works, and an unknown name registers nothing. Its entries match the enum overload's,
        /// since Function defaults to "none" there.
        /// </summary>
        public static void Create(string CS, byte UCID = 255)
        {
            switch (CS.ToLower())
            {
                case "default_hud":
                    AddToSequences(0, "default_hud", "broken", "", InSimDotNet.Packets.ButtonStyles.ISB_LIGHT, 20, 64, 1, 0, 0, 41, UCID, "center", "top", 0, "", false, true, "", "hud", "none");
                    AddToSequences(0, "default_hud", "broken", "", InSimDotNet.Packets.ButtonStyles.ISB_DARK, 5, 66, 0, 0, 1, 41, UCID, "center", "top", 0, "", false, true, "", "hud", "none");
                    AddToSequences(0, "default_hud", "broken", "UF1 XFG ^7XRG LX4 LX6 RB4 ^8FXO XRT ^7RAC ^8VWS FZ5 ^7UFR XFR FXR XRR FZR ^8MRT", InSimDotNet.Packets.ButtonStyles.ISB_C1, 4, 66, 1, 67, 2, 41, UCID, "left", "top", 0, "", true, true, "", "hud", "display_cars");


                    AddToSequences(0, "default_hud", "broken", "Brivimex", InSimDotNet.Packets.ButtonStyles.ISB_LIGHT | InSimDotNet.Packets.ButtonStyles.ISB_C4 | InSimDotNet.Packets.ButtonStyles.ISB_C1, 6, 11, 6, 69, 3, 41, UCID, "left", "top", 0, "", true, true, "", "hud", "none");
                    AddToSequences(0, "default_hud", "broken", "", InSimDotNet.Packets.ButtonStyles.ISB_DARK | InSimDotNet.Packets.ButtonStyles.ISB_LEFT | InSimDotNet.Packets.ButtonStyles.ISB_C4 | InSimDotNet.Packets.ButtonStyles.ISB_C1, 6, 50, 6, 81, 4, 41, UCID, "left", "top", 0, "", false, true, "", "hud", "none");

                    AddToSequences(0, "default_hud", "broken", "^2€ ^8^%D_CASH^%", InSimDotNet.Packets.ButtonStyles.ISB_LEFT | InSimDotNet.Packets.ButtonStyles.ISB_C1, 4, 25, 7, 81, 5, 41, UCID, "left", "top", 0, "", false, true, "", "hud", "display_cash");
                    AddToSequences(0, "default_hud", "broken", "^%D_DISTANCE^%km", InSimDotNet.Packets.ButtonStyles.ISB_LEFT | InSimDotNet.Packets.ButtonStyles.ISB_C1, 4, 25, 7, 106, 6, 41, UCID, "left", "top", 0, "", false, true, "", "hud", "display_distance");
                    AddToSequences(0, "default_hud", "broken", "", InSimDotNet.Packets.ButtonStyles.ISB_DARK | InSimDotNet.Packets.ButtonStyles.ISB_LEFT | InSimDotNet.Packets.ButtonStyles.ISB_C4 | InSimDotNet.Packets.ButtonStyles.ISB_C1, 6, 62, 13, 69, 7, 41, UCID, "left", "top", 0, "", false, true, "", "hud", "none");
                    AddToSequences(0, "default_hud", "broken", "^%D_LOCATION^%", InSimDotNet.Packets.ButtonStyles.ISB_LEFT | InSimDotNet.Packets.ButtonStyles.ISB_C1, 4, 37, 14, 69, 8, 41, UCID, "left", "top", 0, "", false, true, "", "hud", "display_location");
                    AddToSequences(0, "default_hud", "broken", "^%D_SPEEDLIMIT^%km/h", InSimDotNet.Packets.ButtonStyles.ISB_LEFT | InSimDotNet.Packets.ButtonStyles.ISB_C1, 4, 25, 14, 106, 9, 41, UCID, "left", "top", 0, "", false, true, "", "hud", "display_speedlimit");

                    break;

            }
        }
    }
}
