/*
 * Exposes an attendee array to COM through index-based calls. Callers size it with Length, fill
 * slots with Set and read them with Get, while Attendees passes the same array to and from managed
 * code.
 */
namespace EWS
{
	using System.Runtime.InteropServices;
	using global::EWS.EWS;

	[ClassInterface(ClassInterfaceType.None), ComVisible(true)]
	public class AttendeeTypePropsArray : _AttendeeTypePropsArray
	{
		private AttendeeType[] attendees;

		public AttendeeTypePropsArray()
		{
		}

		public AttendeeTypePropsArray(AttendeeType[] a)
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
				// Allocates a fresh array of empty slots and drops any earlier contents. Set needs
				// this, or an array from the constructor, before it is called.
				this.attendees = new AttendeeType[value];
			}
		}

		public void Get(int i, out string DisplayName, out string EmailAddress, out ResponseTypeType _ResponseType)
		{
			// Out-of-range, a null array or a slot that Set has not filled yields nulls and Unknown
			// rather than throwing; a negative index still throws.
			if ((this.attendees == null) || (i >= this.attendees.Length) || (this.attendees[i] == null))
			{
				DisplayName = null;
				EmailAddress = null;
				_ResponseType = ResponseTypeType.Unknown;
			}
			else
			{
				AttendeeType attendee = this.attendees[i];
				DisplayName = attendee.DisplayName;
				EmailAddress = attendee.EmailAddress;
				_ResponseType = attendee._ResponseType;
			}
		}

		public void Set(int i, string DisplayName, string EmailAddress)
		{
			EmailAddressType eat = new EmailAddressType();
			eat.Name = ((DisplayName == null) || (DisplayName.Length == 0)) ? EmailAddress : DisplayName;
			eat.EmailAddress = EmailAddress;
			this.attendees[i] = new AttendeeType();
			this.attendees[i].Mailbox = eat;
		}

		public AttendeeType[] Attendees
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
