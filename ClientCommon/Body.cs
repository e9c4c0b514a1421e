namespace ClientCommon
{
	/// <summary>
	/// Base of every command, response and event body. A shell so that the parts written side by
	/// side can start; the protocol part fills in the serialization.
	/// </summary>
	public class Body
	{
		public static byte[] SerializeRaw(Body body)
		{
			throw new System.NotImplementedException();
		}

		public static T DeserializeRaw<T>(byte[] rawBody) where T : Body, new()
		{
			throw new System.NotImplementedException();
		}
	}
}
