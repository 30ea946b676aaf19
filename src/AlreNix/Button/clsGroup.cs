/*
 * Pairs a uint user with a uint array of buttons through plain get/set properties.
 */
namespace AlreNix.Button
{
	class clsGroup
	{
		protected uint[] _buttons;
		protected uint _user;

		public uint[] Buttons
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

		public uint User
		{
			get
			{
				return _user;
			}
			set
			{
				_user = value;
			}
		}

	}
}
