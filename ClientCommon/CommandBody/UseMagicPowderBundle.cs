/*
 * Uses count magic powder bundles from a slot; the reply gives a long magicPowder.
 */
namespace ClientCommon.CommandBody
{
	public class UseMagicPowderBundleCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseMagicPowderBundleResponseBody : Body
	{
		public long magicPowder;
	}
}
