namespace AlreNix
{
	public class clsHistory
	{
		protected string _title;
		protected string _text;

		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				_title = value;
			}
		}

		public string Text
		{
			get
			{
				return _text;
			}
			set
			{
				_text = value;
			}
		}

		// Constructor

		public clsHistory()
		{
		}
	}
}
