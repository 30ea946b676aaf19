/*
 * Wraps one queued button packet; assigning Button also calls Processor.Start, so putting a packet
 * into an entry starts the dispatch timer.
 */
using InSimDotNet.Packets;
using System.Timers;

namespace AlreNix.Button
{
	public class clsQueue
	{
		protected InSimDotNet.Packets.ButtonPacket _button;

		public InSimDotNet.Packets.ButtonPacket Button
		{
			get
			{
				return _button;
			}
			set
			{
				_button = value;
				Processor.Start();
			}
		}


        // Constructer

		public clsQueue()
		{
		}

	}
}
