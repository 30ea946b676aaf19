// Stand-in for the InSim.NET library's packets (see InSimClient.cs): only the members that AlreNix uses, read from and
// written as JSON. Flag and type values are those of the InSim protocol.
using System;
using System.Collections.Generic;

namespace InSimDotNet.Packets
{
    [Flags]
    public enum InSimFlags
    {
        ISF_MCI = 32,
        ISF_CON = 64,
        ISF_OBH = 128,
        ISF_HLV = 256,
        ISF_AXM_EDIT = 1024,
    }

    public enum TinyType
    {
        TINY_SST = 7,
        TINY_ISM = 10,
        TINY_NCN = 13,
        TINY_NPL = 14,
    }

    public enum ButtonFunction
    {
        BFN_CLEAR = 1,
    }

    [Flags]
    public enum ButtonStyles
    {
        ISB_C1 = 1,
        ISB_C4 = 4,
        ISB_LIGHT = 16,
        ISB_DARK = 32,
        ISB_LEFT = 64,
    }

    [Flags]
    public enum AutoXInfo
    {
        AXO_HIT = 1,
    }

    public class Speed
    {
        public double Mps { get; set; }
        public double Kph { get { return Mps * 3.6; } }
    }

    public class MessageOutPacket
    {
        public byte ConnectionId { get; set; }
        public string Message { get; set; }
    }

    public class NewConnectionPacket
    {
        public byte ConnectionId { get; set; }
        public string UserName { get; set; }
        public string PlayerName { get; set; }
        public bool IsAdmin { get; set; }
    }

    public class ConnectionLeavePacket
    {
        public byte ConnectionId { get; set; }
    }

    public class NewPlayerPacket
    {
        public byte ConnectionId { get; set; }
        public byte PlayerId { get; set; }
    }

    public class PlayerPitPacket
    {
        public byte PlayerId { get; set; }
    }

    public class PlayerLeavePacket
    {
        public byte PlayerId { get; set; }
    }

    public class CompCar
    {
        public byte PlayerId { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int Z { get; set; }
        public int Heading { get; set; }
        public Speed Speed { get; set; }
    }

    public class MultiCarInfoPacket
    {
        public List<CompCar> Cars { get; set; }
    }

    public class InSimMultiPacket
    {
        public string HostName { get; set; }
    }

    public class StatePacket
    {
        public string Track { get; set; }
        public int NumConnections { get; set; }
        public int NumPlayers { get; set; }
        public int Weather { get; set; }
        public int Wind { get; set; }
    }

    public class CarContact
    {
        public byte PlayerId { get; set; }
    }

    public class ContactPacket
    {
        public CarContact CarA { get; set; }
        public CarContact CarB { get; set; }
        public Speed Close { get; set; }
    }

    public class ObjectHitPacket
    {
    }

    public class HotlapValidityPacket
    {
    }

    public class AutoXObject
    {
        public byte Index { get; set; }
    }

    public class AutoXMultiPacket
    {
        public byte ConnectionId { get; set; }
        public AutoXInfo Action { get; set; }
        public List<AutoXObject> Objects { get; set; }
    }

    public class TinyPacket
    {
        public TinyType Subtype { get; set; }
        public byte RequestId { get; set; }
    }

    public class ButtonFunctionPacket
    {
        public ButtonFunction Subtype { get; set; }
        public byte ConnectionId { get; set; }
    }

    public class ButtonPacket
    {
        public byte ConnectionId { get; set; }
        public byte RequestId { get; set; }
        public byte ClickId { get; set; }
        public ButtonStyles Styles { get; set; }
        public byte TypeIn { get; set; }
        public byte Left { get; set; }
        public byte Top { get; set; }
        public byte Width { get; set; }
        public byte Height { get; set; }
        public string Text { get; set; }
        public string Caption { get; set; }
        public bool UseDefaultText { get; set; }
    }
}
