using System;
using System.Collections;
using System.Reflection;
using System.Text;
using LitJson;

namespace ClientCommon
{
	/// <summary>
	/// Base of every command, response and event body: its public fields travel as JSON (UTF-8) under a parameter key.
	/// </summary>
	public class Body
	{
		// A packet data object whose class derives from another packet data class (a hero killer
		// where the field says killer, a trade ship monster where it says monster) carries its
		// class name here, so that the reader gets the same class back.
		private const string TypeKey = "$type";

		static Body()
		{
			// LitJson has no Guid mapping: ids travel as their string form
			JsonMapper.RegisterExporter<Guid>((value, writer) => writer.Write(value.ToString()));
			JsonMapper.RegisterImporter<string, Guid>(value => new Guid(value));

			// Bodies and packet data write their instance fields only (LitJson would also write
			// constants, and fail to read them back), and a derived packet data class its name.
			MethodInfo register = typeof(Body).GetMethod("RegisterExporter", BindingFlags.NonPublic | BindingFlags.Static);
			foreach (Type type in typeof(Body).Assembly.GetTypes())
			{
				if (type.IsClass && !type.IsAbstract && (typeof(Body).IsAssignableFrom(type) || type.Namespace == "ClientCommon.PacketData"))
				{
					register.MakeGenericMethod(type).Invoke(null, null);
				}
			}
		}

		private static void RegisterExporter<T>()
		{
			JsonMapper.RegisterExporter<T>((value, writer) => WriteObject(value, writer));
		}

		private static void WriteObject(object value, JsonWriter writer)
		{
			Type type = value.GetType();
			writer.WriteObjectStart();
			if (type.BaseType != typeof(object) && !typeof(Body).IsAssignableFrom(type))
			{
				writer.WritePropertyName(TypeKey);
				writer.Write(type.Name);
			}
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				writer.WritePropertyName(field.Name);
				JsonMapper.ToJson(field.GetValue(value), writer);
			}
			writer.WriteObjectEnd();
		}

		public static byte[] SerializeRaw(Body body)
		{
			return Encoding.UTF8.GetBytes(JsonMapper.ToJson(body));
		}

		public static T DeserializeRaw<T>(byte[] rawBody) where T : Body
		{
			string json = Encoding.UTF8.GetString(rawBody);
			T body = JsonMapper.ToObject<T>(json);
			if (json.Contains("\"" + TypeKey + "\""))
			{
				RestoreDerived(body, JsonMapper.ToObject(json));
			}
			return body;
		}

		// LitJson builds each object as the class its field declares: replace those written as a
		// derived class by an object of that class.
		private static void RestoreDerived(object value, JsonData data)
		{
			if (value == null || data == null)
			{
				return;
			}
			if (value is IList list && data.IsArray)
			{
				for (int i = 0; i < list.Count && i < data.Count; i++)
				{
					list[i] = Restore(list[i], data[i]);
				}
				return;
			}
			if (!data.IsObject)
			{
				return;
			}
			foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!field.FieldType.IsPrimitive && field.FieldType != typeof(string) && data.ContainsKey(field.Name))
				{
					field.SetValue(value, Restore(field.GetValue(value), data[field.Name]));
				}
			}
		}

		private static object Restore(object value, JsonData data)
		{
			if (data != null && data.IsObject && data.ContainsKey(TypeKey))
			{
				Type type = typeof(Body).Assembly.GetType("ClientCommon.PacketData." + (string)data[TypeKey]);
				if (type != null && type != value?.GetType())
				{
					value = JsonMapper.ToObject(data.ToJson(), type);
				}
			}
			RestoreDerived(value, data);
			return value;
		}
	}
}
