/*
 * Holds one connection's state: its connection and player packets, presence flags, car data,
 * last-sent buttons by click id, distance, cash and HUD sequence name. Setting CompCar (when
 * non-null), Distance or Cash queues a HUD refresh through Sequence.Queue, passing SequenceHUD,
 * the connection id, the new value and a tag. NCN should therefore be set before those setters
 * run.
 */
using InSimDotNet.Packets;


namespace AlreNix
{
	public class clsUser
	{
		protected InSimDotNet.Packets.NewConnectionPacket _ncn;
		protected bool _inserver = true;
		protected bool _ontrack;
		protected InSimDotNet.Packets.NewPlayerPacket _npl;
		private InSimDotNet.Packets.CompCar _compcar;
		/// <summary>
		/// 256 slots indexed by byte ClickId; the button dispatcher stores a copy of each packet it
		/// sends here, and QueueButton compares new packets against it.
		/// </summary>
		private InSimDotNet.Packets.ButtonPacket[] _buttons = new InSimDotNet.Packets.ButtonPacket[256];

		protected ulong _distance;

		protected ulong _cash = 300050;
		protected string _sequencehud;

		public bool InServer
		{
			get
			{
				return _inserver;
			}
			set
			{
				_inserver = value;
			}
		}        

		public InSimDotNet.Packets.NewConnectionPacket NCN
		{
			get
			{
				return _ncn;
			}
			set
			{
				_ncn = value;
			}
		}

		public bool OnTrack
		{
			get
			{
				return _ontrack;
			}
			set
			{
				_ontrack = value;
			}
		}

		public InSimDotNet.Packets.NewPlayerPacket NPL
		{
			get
			{
				return _npl;
			}
			set
			{
				_npl = value;
			}
		}

		public InSimDotNet.Packets.CompCar CompCar
		{
			get
			{
				return _compcar;
			}
			set
			{
				_compcar = value;
                // The null check is needed because the speed is read from the new value.
                if (value != null)
                {
                    AlreNix.Button.Sequence.Queue(SequenceHUD, NCN.ConnectionId, null, CompCar.Speed.Kph, "", false, "display_speedlimit");
                }
			}
		}

		public InSimDotNet.Packets.ButtonPacket[] Buttons
		{
			get
			{
				return _buttons;
			}
			set
			{
				_buttons = value;
			}
		}
        

		public ulong Distance
		{
			get
			{
				return _distance;
			}
			set
			{
				_distance = value;
                AlreNix.Button.Sequence.Queue(SequenceHUD, NCN.ConnectionId, null, Distance, "", false, "display_distance");
			}
		}

		public ulong Cash
		{
			get
			{
				return _cash;
			}
			set
			{
				_cash = value;
				AlreNix.Button.Sequence.Queue(_sequencehud, _ncn.ConnectionId, null, _cash, "", false, "display_cash");
			}
		}

        public string SequenceHUD
        {
            get
            {
                return _sequencehud;
            }
            set
            {
                _sequencehud = value;
            }
        }

		// Constructor

		public clsUser()
		{
		}
	}
}
