// Stand-in for the InSim.NET library's InSimSettings (see InSimClient.cs): the settings that InSimClient.Initialize sends first.
using InSimDotNet.Packets;

namespace InSimDotNet
{
    public class InSimSettings
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public int UdpPort { get; set; }
        public string Admin { get; set; }
        public InSimFlags Flags { get; set; }
        public int Interval { get; set; }
        public char Prefix { get; set; }
        public string Name { get; set; }
    }
}
