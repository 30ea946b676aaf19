// Stand-in for the InSim.NET library's InSimClient, which no package registry here serves.
// It talks to the host over TCP in lines: the settings first, then one packet a line, its type name, a space and its
// properties as JSON (e.g. `TinyPacket {"Subtype":13,"RequestId":255}`); messages go out as `MST text` and `MTC ucid text`.
// Received packets are raised through the SynchronizationContext that was current when Initialize ran.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using InSimDotNet.Packets;

namespace InSimDotNet
{
    public delegate void PacketEventHandler<T>(object sender, PacketEventArgs<T> e);

    public class PacketEventArgs<T> : EventArgs
    {
        public PacketEventArgs(T packet)
        {
            Packet = packet;
        }

        public T Packet { get; private set; }
    }

    public class InitializeEventArgs : EventArgs
    {
        public InitializeEventArgs(InSimSettings settings)
        {
            Settings = settings;
        }

        public InSimSettings Settings { get; private set; }
    }

    public class InSimErrorEventArgs : EventArgs
    {
        public InSimErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    public class InSimClient
    {
        private static readonly JavaScriptSerializer Json = new JavaScriptSerializer();
        private readonly object writeLock = new object();
        private TcpClient tcp;
        private StreamWriter writer;
        private SynchronizationContext context;

        public event EventHandler<InitializeEventArgs> Initializing;
        public event EventHandler<InitializeEventArgs> Initialized;
        public event EventHandler Disconnected;
        public event EventHandler<InSimErrorEventArgs> InSimError;

        public event PacketEventHandler<MessageOutPacket> MessageOut;
        public event PacketEventHandler<NewConnectionPacket> NewConnection;
        public event PacketEventHandler<ConnectionLeavePacket> ConnectionLeave;
        public event PacketEventHandler<NewPlayerPacket> NewPlayer;
        public event PacketEventHandler<PlayerPitPacket> PlayerPit;
        public event PacketEventHandler<PlayerLeavePacket> PlayerLeave;
        public event PacketEventHandler<MultiCarInfoPacket> MultiCarInfo;
        public event PacketEventHandler<InSimMultiPacket> InSimMulti;
        public event PacketEventHandler<StatePacket> State;
        public event PacketEventHandler<ContactPacket> Contact;
        public event PacketEventHandler<ObjectHitPacket> ObjectHit;
        public event PacketEventHandler<HotlapValidityPacket> HotlapValidity;
        public event PacketEventHandler<AutoXMultiPacket> AutoXMulti;

        public bool IsConnected
        {
            get { return tcp != null && tcp.Connected; }
        }

        public void Initialize(InSimSettings settings)
        {
            context = SynchronizationContext.Current;
            if (Initializing != null) Initializing(this, new InitializeEventArgs(settings));

            tcp = new TcpClient(settings.Host, settings.Port);
            NetworkStream stream = tcp.GetStream();
            writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            WriteLine("InSimSettings " + Json.Serialize(settings));

            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            new Thread(() => Receive(reader)) { IsBackground = true, Name = "InSim receiver" }.Start();

            if (Initialized != null) Initialized(this, new InitializeEventArgs(settings));
        }

        public void Send(object packet)
        {
            WriteLine(packet.GetType().Name + " " + Json.Serialize(packet));
        }

        public void Send(string message)
        {
            WriteLine("MST " + message);
        }

        public void Send(int connection, string message)
        {
            WriteLine("MTC " + connection + " " + message);
        }

        private void WriteLine(string line)
        {
            lock (writeLock)
            {
                writer.WriteLine(line);
            }
        }

        private void Receive(StreamReader reader)
        {
            string line;
            try
            {
                while ((line = reader.ReadLine()) != null)
                {
                    object packet;
                    try
                    {
                        packet = Parse(line);
                    }
                    catch (Exception ex)
                    {
                        Exception error = new FormatException("Unreadable packet line: " + line, ex);
                        OnContext(() => { if (InSimError != null) InSimError(this, new InSimErrorEventArgs(error)); });
                        continue;
                    }
                    OnContext(() => Raise(packet));
                }
            }
            catch (IOException)
            {
            }
            tcp.Close();
            OnContext(() => { if (Disconnected != null) Disconnected(this, EventArgs.Empty); });
        }

        private static object Parse(string line)
        {
            int space = line.IndexOf(' ');
            string name = space < 0 ? line : line.Substring(0, space);
            Type type = typeof(TinyPacket).Assembly.GetType("InSimDotNet.Packets." + name.Trim(), true);
            return Json.Deserialize(space < 0 ? "{}" : line.Substring(space + 1), type);
        }

        private void OnContext(Action action)
        {
            if (context != null) context.Post(state => action(), null);
            else action();
        }

        private void Raise(object packet)
        {
            Raise(MessageOut, packet);
            Raise(NewConnection, packet);
            Raise(ConnectionLeave, packet);
            Raise(NewPlayer, packet);
            Raise(PlayerPit, packet);
            Raise(PlayerLeave, packet);
            Raise(MultiCarInfo, packet);
            Raise(InSimMulti, packet);
            Raise(State, packet);
            Raise(Contact, packet);
            Raise(ObjectHit, packet);
            Raise(HotlapValidity, packet);
            Raise(AutoXMulti, packet);
        }

        private void Raise<T>(PacketEventHandler<T> handler, object packet)
        {
            if (handler != null && packet is T) handler(this, new PacketEventArgs<T>((T)packet));
        }
    }
}
