using System.Linq;
using InSimDotNet.Packets;
using Xunit;
using static AlreNix.Tests.Window;

namespace AlreNix.Tests
{
    /// <summary>The rules that the program rests on.</summary>
    public class RuleTests
    {
        [Fact]
        public void TextCodesAreConvertedOrDropped()
        {
            Assert.Equal("^1Ab^c|/\"^8d", Processor.StripLFSTags("^L^1A^Jb^^c^v^s^t^8d"));
            Assert.Equal("Ab^c|/\"d", Processor.StripLFSTagsAndColors("^L^1A^Jb^^c^v^s^t^8d"));
            Assert.Equal("^1", Processor.StripLFSTagsAndColors("^^1"));
            string rtf = Processor.ConvertLFSColorsToRtf("^1a{b}\\^9\u00e9");
            Assert.Contains(@"{\colortbl ;\red0\green0\blue0;\red255\green0\blue0;", rtf);
            Assert.EndsWith(@"\cf2 a\{b\}\\\cf0 \u233?}", rtf);
        }

        [Fact]
        public void SilenceNeedsAdminOrTheKeyAndOnlyTheKeyLiftsIt()
        {
            Connect(91, "viewer", "Viewer");
            Connect(92, "chief", "Chief", admin: true);
            int from = Host.Count;
            Say(91, "!silinfo");
            Say(91, "!silent");
            Host.WaitFor(from, "MTC 91 Unknown command");
            Assert.DoesNotContain(Host.Since(from), l => l.Contains("System settings"));
            Say(92, "!silinfo");
            Host.WaitFor(from, "MTC 92 ", "Silence eng/dis key: " + Globals.StartupTimeBinary);

            Say(91, "!silent " + Globals.StartupTimeBinary);
            Host.WaitFor(from, "MTC 91 ", "Silence mode engaged.");
            Host.WaitFor(from, "ButtonFunctionPacket {\"Subtype\":1,\"ConnectionId\":255}");
            from = Host.Count;
            Say(92, "!unsilent 12345");
            Say(92, "!silent");
            Host.WaitFor(from, "MTC 92 ", "Silence mode is currently engaged. Command ignored.");
            Assert.True(Globals.Locked);
            Assert.DoesNotContain(Host.Since(from), l => l.Contains("Unknown command"));

            Say(92, "!unsilent " + Globals.StartupTimeBinary);
            Host.WaitFor(from, "MTC 92 ", "Silence mode disengaged.");
            Host.WaitFor(from, "TinyPacket {\"Subtype\":13,");
            Assert.False(Globals.Locked);
        }

        [Fact]
        public void BarredNamesGetOnlyAccessDenied()
        {
            int from = Host.Count;
            Connect(93, "RACER13", "Fast");
            Connect(94, "ivan", "^7lSc Ivan");
            Connect(95, "racer14", "Fine");
            Wait(() => Host.Since(from).Count(l => l.StartsWith("ButtonPacket {\"ConnectionId\":95,")) == 10, "the allowed user's HUD");
            foreach (int ucid in new[] { 93, 94 })
                Assert.Equal(new[] { true }, Host.Since(from).Where(l => l.StartsWith("ButtonPacket {\"ConnectionId\":" + ucid + ",")).Select(l => l.Contains("Access denied!")));
        }

        [Fact]
        public void DistanceCountsOnlyMovesThatFitTheSpeed()
        {
            Connect(96, "jana", "Jana");
            Host.Send("NewPlayerPacket {\"ConnectionId\":96,\"PlayerId\":66}");
            foreach (int x in new[] { 0, 50 * 65536, 50 * 65536 + 100, 70 * 65536 + 100 })
                Host.Send("MultiCarInfoPacket {\"Cars\":[{\"PlayerId\":66,\"X\":" + x + ",\"Speed\":{\"Mps\":20}}]}");
            Wait(() => User(96).CompCar != null && User(96).CompCar.X == 70 * 65536 + 100, "the last car info");
            Assert.Equal(20UL * 65536, User(96).Distance);
            DispatcherIdle();
        }

        [Fact]
        public void UnchangedButtonsAreNotSentAgain()
        {
            Connect(97, "kai", "Kai");
            int from = Host.Count;
            Button.Sequence.Queue("default_hud", 97);
            Assert.Empty(Button.Processor.QueueHolder);
            Button.Processor.QueueButton("changed", ButtonStyles.ISB_LIGHT, 20, 64, 1, 0, 0, 41, 97, Globals.xAlign.center);
            DispatcherIdle();
            Wait(() => Host.Since(from).Any(), "the changed button");
            Assert.Equal(new[] { true }, Host.Since(from).Select(l => l.Contains("\"ClickId\":0,") && l.Contains("\"Text\":\"changed\"")));
        }

        [Fact]
        public void PrivateMessageToNobodySendsNothingAndStrangersAreNotServed()
        {
            Connect(98, "lena", "Lena");
            int from = Host.Count;
            Say(98, "!pm nobody hello");
            Say(98, "!nosuch");
            Host.WaitFor(from, "MTC 98 Unknown command");
            Assert.Single(Host.Since(from));
            Say(99, "!pm lena hi");
            Host.WaitFor(from, "MTC 99 ", "Internal error. The search for you did not return any results");
        }
    }
}
