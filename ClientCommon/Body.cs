using System;
using System.Text;
using LitJson;

namespace ClientCommon
{
	/// <summary>
	/// Base of every command, response and event body: its public fields travel as JSON (UTF-8) under a parameter key.
	/// </summary>
	public class Body
	{
		static Body()
		{
			// LitJson has no Guid mapping: ids travel as their string form
			JsonMapper.RegisterExporter<Guid>((value, writer) => writer.Write(value.ToString()));
			JsonMapper.RegisterImporter<string, Guid>(value => new Guid(value));
		}

		public static byte[] SerializeRaw(Body body)
		{
			return Encoding.UTF8.GetBytes(JsonMapper.ToJson(body));
		}

		public static T DeserializeRaw<T>(byte[] rawBody) where T : Body
		{
			return JsonMapper.ToObject<T>(Encoding.UTF8.GetString(rawBody));
		}
	}
}
