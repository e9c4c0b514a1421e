/*
 * A float x, y, z position; the empty constructor leaves all three at zero.
 */
namespace ClientCommon.PacketData
{
	public class PDVector3
	{
		public float x;
		public float y;
		public float z;

		public PDVector3()
		{
		}

		public PDVector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}
}
