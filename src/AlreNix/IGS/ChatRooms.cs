using InSimDotNet.Packets;

namespace AlreNix.IGS
{
	public class ChatRooms
	{
		public static void ShowRoom(clsUser user, string name, byte top, byte left, byte clickId)
		{
			Button.Processor.QueueButton(name, ButtonStyles.ISB_DARK | ButtonStyles.ISB_C1, 6, 30, top, left, clickId, 41, user.NCN.ConnectionId);
		}
	}
}
