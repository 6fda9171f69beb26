/*
 * Holds source keys in a fixed-size array filled by its creator through items and read back by
 * index. An index at or past the end yields null.
 */
namespace EWS
{
	public class InactiveCalSyncItem
	{
		public byte[] sourceKey;

		public InactiveCalSyncItem(byte[] sk)
		{
			sourceKey = sk;
		}
	}

	public class InactiveCalSyncItems : _InactiveCalSyncItemArray
	{
		public InactiveCalSyncItem[] items;

		public InactiveCalSyncItems(int numItems)
		{
			items = new InactiveCalSyncItem[numItems];
		}

		public int Length()
		{
			return items.Length;
		}

		public void Get(int i, out byte[] ipiSourcekey)
		{
			if (i < items.Length)
			{
				ipiSourcekey = items[i].sourceKey;
			}
			else
			{
				ipiSourcekey = null;
			}
		}
	}
}
