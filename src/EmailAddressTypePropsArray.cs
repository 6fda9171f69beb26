/*
 * Exposes an email address array to COM callers as a length plus indexed reads, returning each
 * element through its _EmailAddressTypeProps interface.
 */
namespace EWS
{
	using System.Runtime.InteropServices;
	using global::EWS.EWS;

	[ClassInterface(ClassInterfaceType.None), ComVisible(true)]
	public class EmailAddressTypePropsArray : _EmailAddressTypePropsArray
	{
		private EmailAddressType[] emailAddresses;

		public EmailAddressTypePropsArray()
		{
		}

		public EmailAddressTypePropsArray(EmailAddressType [] ea)
		{
			emailAddresses = ea;
		}

		public int Length()
		{
			if (emailAddresses == null)
			{
				return 0;
			}
			return emailAddresses.Length;
		}

		public _EmailAddressTypeProps Get(int i)
		{
			_EmailAddressTypeProps res = null;
			if (emailAddresses != null)
			{
				// A null array gives null for any index; with an array present, an index out of
				// range throws.
				res = emailAddresses[i];
			}
			return res;
		}

		public EmailAddressType [] EmailAddresses
		{
			get
			{
				return emailAddresses;
			}
			set
			{
				emailAddresses = value;
			}
		}
	}
}
