/*
 * Holds entry id and source key pairs in a fixed-size array whose slots the creator fills through
 * items, and reads them back by index.
 */
namespace EWS
{
	public class InProgressItem
	{
		public byte[] entryId;

		public byte[] sourceKey;
	}

	public class InProgressItems : _InProgressItemsArray
	{
		public InProgressItem[] items;

		public InProgressItems(int numItems)
		{
			items = new InProgressItem[numItems];
		}

		public int Length()
		{
			return items.Length;
		}

		public void Get(int i, out byte[] ipiEntryId, out byte[] ipiSourcekey)
		{
			// An index at or past the end yields two nulls instead of throwing.
			if (i < items.Length)
			{
				ipiEntryId = items[i].entryId;
				ipiSourcekey = items[i].sourceKey;
			}
			else
			{
				ipiEntryId = null;
				ipiSourcekey = null;
			}
		}
	}
}
