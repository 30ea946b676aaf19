/*
 * Carries one sequence entry: numeric and custom ids, function and group, name, creator, text, a
 * button packet and a public flag. All of these are plain get/set properties, except that Name is
 * changed when it is read.
 */
using System;
using InSimDotNet.Packets;


namespace AlreNix.Button
{
	public class clsSequence
	{
        protected uint _id;
		protected string _customid;
		protected string _function;
		protected string _functiongroup;
		protected string _name;
		protected string _creator;
		protected string _text;

		protected InSimDotNet.Packets.ButtonPacket _button;
		protected bool _public;

		public uint Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

		public string CustomId
		{
			get
			{
				return _customid;
			}
			set
			{
				_customid = value;
			}
		}

		public string Function
		{
			get
			{
				return _function;
			}
			set
			{
				_function = value;
			}
		}

        public string FunctionGroup
		{
			get
			{
				return _functiongroup;
			}
			set
			{
				_functiongroup = value;
			}
		}

		public string Name
		{
			get
			{
				// Name is stored as assigned but returned in lower case, so any lookup against it
				// should compare lower-case text.
				return _name.ToLower();
			}
			set
			{
				_name = value;
			}
		}

		public string Creator
		{
			get
			{
				return _creator;
			}
			set
			{
				_creator = value;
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

		public InSimDotNet.Packets.ButtonPacket Button
		{
			get
			{
				return _button;
			}
			set
			{
				_button = value;
			}
		}

		public bool Public
		{
			get
			{
				return _public;
			}
			set
			{
				_public = value;
			}
		}


        // Constructor

		public clsSequence()
		{
		}

	}
}
