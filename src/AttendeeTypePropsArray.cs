namespace EWS
{
	using System.Runtime.InteropServices;
	/// <summary>
	/// COM-visible wrapper over an attendee array; the array may be null, which every reader treats
	/// as empty.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None), ComVisible(true)]
	public class AttendeeTypePropsArray : _AttendeeTypePropsArray
	{
		private global::EWS.EWS.AttendeeType[] attendees;

		public AttendeeTypePropsArray()
		{
		}

		public AttendeeTypePropsArray(global::EWS.EWS.AttendeeType[] a)
		{
			this.attendees = a;
		}

		public int Length
		{
			get
			{
				if (this.attendees != null)
				{
					return this.attendees.Length;
				}
				return 0;
			}
			set
			{
				// Replaces the array with one of empty slots; existing attendees are dropped and
				// Set must fill each slot.
				this.attendees = new global::EWS.EWS.AttendeeType[value];
			}
		}

		public void Get(int i, out string DisplayName, out string EmailAddress, out global::EWS.EWS.ResponseTypeType _ResponseType)
		{
			// Out-of-range, a null array or a slot that Set has not filled yields nulls and Unknown
			// rather than throwing; a negative index still throws.
			if ((this.attendees == null) || (i >= this.attendees.Length) || (this.attendees[i] == null))
			{
				DisplayName = null;
				EmailAddress = null;
				_ResponseType = global::EWS.EWS.ResponseTypeType.Unknown;
			}
			else
			{
				global::EWS.EWS.AttendeeType type = this.attendees[i];
				DisplayName = type.DisplayName;
				EmailAddress = type.EmailAddress;
				_ResponseType = type._ResponseType;
			}
		}

		public void Set(int i, string DisplayName, string EmailAddress)
		{
			global::EWS.EWS.EmailAddressType eat = new global::EWS.EWS.EmailAddressType();
			// An empty or null display name falls back to the e-mail address, so Name is never
			// blank when an address is given.
			eat.Name = ((DisplayName == null) || (DisplayName.Length == 0)) ? EmailAddress : DisplayName;
			eat.EmailAddress = EmailAddress;
			this.attendees[i] = new global::EWS.EWS.AttendeeType();
			this.attendees[i].Mailbox = eat;
		}

		public global::EWS.EWS.AttendeeType[] Attendees
		{
			get
			{
				return this.attendees;
			}
			set
			{
				this.attendees = value;
			}
		}
	}
}
