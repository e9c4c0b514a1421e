// Stand-in for the Photon client library (ExitGames.Client.Photon): the framing and codec on the socket,
// spoken by PhotonPeer and by the game server stand-in on the other end.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace ExitGames.Client.Photon
{
	/// <summary>
	/// A frame is an int length (little-endian), a kind byte and the message. Values carry a type tag:
	/// byte, bool, short, int, long, float, double, string, byte[], arrays, Hashtable and Dictionary&lt;K, V&gt; of these.
	/// Writes to one stream may come from several threads: each frame goes out whole.
	/// </summary>
	public static class MessageCodec
	{
		/// <summary>
		/// Kind bytes, type tags and the length-prefixed frame are this stub's own layout rather
		/// than Photon's wire protocol, so only ends that use this codec can read each other's
		/// frames.
		/// </summary>
		internal const byte Ping = 0;
		const byte Request = 1;
		const byte Response = 2;
		const byte Event = 3;

		const byte NullTag = 0;
		const byte ArrayTag = 10;
		const byte DictionaryTag = 12;
		static readonly Type[] s_types = { null, typeof(byte), typeof(bool), typeof(short), typeof(int), typeof(long), typeof(float), typeof(double), typeof(string), typeof(byte[]), null, typeof(Hashtable), null, typeof(object) };

		public static void WriteRequest(Stream stream, OperationRequest request)
		{
			Send(stream, Encode(request));
		}

		public static void WriteResponse(Stream stream, OperationResponse response)
		{
			Send(stream, Frame(Response, w =>
			{
				w.Write(response.OperationCode);
				w.Write(response.ReturnCode);
				WriteValue(w, response.DebugMessage);
				WriteValue(w, response.Parameters);
			}));
		}

		public static void WriteEvent(Stream stream, EventData eventData)
		{
			Send(stream, Frame(Event, w =>
			{
				w.Write(eventData.Code);
				WriteValue(w, eventData.Parameters);
			}));
		}

		/// <summary>The next OperationRequest, OperationResponse or EventData; null once the other end has closed. A ping is sent back on the stream.</summary>
		public static object Read(Stream stream)
		{
			byte[] frame;
			while ((frame = ReadFrame(stream)) != null)
			{
				if (frame[0] != Ping)
					return Decode(frame);
				Send(stream, frame);
			}
			return null;
		}

		internal static byte[] Encode(OperationRequest request)
		{
			return Frame(Request, w =>
			{
				w.Write(request.OperationCode);
				WriteValue(w, request.Parameters);
			});
		}

		internal static byte[] Frame(byte kind, Action<BinaryWriter> write)
		{
			MemoryStream memory = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(memory);
			writer.Write(kind);
			write(writer);
			writer.Flush();
			return memory.ToArray();
		}

		internal static void Send(Stream stream, byte[] frame)
		{
			byte[] buffer = new byte[4 + frame.Length];
			BinaryPrimitives.WriteInt32LittleEndian(buffer, frame.Length);
			frame.CopyTo(buffer, 4);
			lock (stream)
				stream.Write(buffer, 0, buffer.Length);
		}

		/// <summary>The next frame (kind byte first); null at the end of the stream.</summary>
		internal static byte[] ReadFrame(Stream stream)
		{
			byte[] header = new byte[4];
			if (stream.ReadAtLeast(header, 4, false) < 4)
				return null;
			byte[] frame = new byte[BinaryPrimitives.ReadInt32LittleEndian(header)];
			stream.ReadExactly(frame);
			return frame;
		}

		internal static object Decode(byte[] frame)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(frame, 1, frame.Length - 1));
			switch (frame[0])
			{
			case Request:
				return new OperationRequest { OperationCode = r.ReadByte(), Parameters = (Dictionary<byte, object>)ReadValue(r) };
			case Response:
				return new OperationResponse { OperationCode = r.ReadByte(), ReturnCode = r.ReadInt16(), DebugMessage = (string)ReadValue(r), Parameters = (Dictionary<byte, object>)ReadValue(r) };
			case Event:
				return new EventData { Code = r.ReadByte(), Parameters = (Dictionary<byte, object>)ReadValue(r) };
			}
			throw new InvalidDataException("Unknown message kind " + frame[0]);
		}

		static void WriteType(BinaryWriter w, Type type)
		{
			int tag = Array.IndexOf(s_types, type);
			// Types outside the tag table, arrays and Dictionary throw here, whereas the real
			// Photon client can also carry custom types registered through
			// PhotonPeer.RegisterType; this codec has no such hook.
			if (tag < 0 && type.IsArray)
				tag = ArrayTag;
			else if (tag < 0 && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
				tag = DictionaryTag;
			else if (tag < 0)
				throw new NotSupportedException("No codec for " + type);

			w.Write((byte)tag);
			if (tag == ArrayTag)
				WriteType(w, type.GetElementType());
			else if (tag == DictionaryTag)
				foreach (Type argument in type.GetGenericArguments())
					WriteType(w, argument);
		}

		static Type ReadType(BinaryReader r)
		{
			byte tag = r.ReadByte();
			if (tag == ArrayTag)
				return ReadType(r).MakeArrayType();
			if (tag == DictionaryTag)
				return typeof(Dictionary<,>).MakeGenericType(ReadType(r), ReadType(r));
			return s_types[tag];
		}

		static void WriteValue(BinaryWriter w, object value)
		{
			if (value == null)
			{
				w.Write(NullTag);
				return;
			}
			WriteType(w, value.GetType());
			switch (value)
			{
			case byte v: w.Write(v); break;
			case bool v: w.Write(v); break;
			case short v: w.Write(v); break;
			case int v: w.Write(v); break;
			case long v: w.Write(v); break;
			case float v: w.Write(v); break;
			case double v: w.Write(v); break;
			case string v: w.Write(v); break;
			case byte[] v:
				w.Write(v.Length);
				w.Write(v);
				break;
			case Array v:
				w.Write(v.Length);
				foreach (object item in v)
					WriteValue(w, item);
				break;
			case IDictionary v:
				w.Write(v.Count);
				foreach (DictionaryEntry entry in v)
				{
					WriteValue(w, entry.Key);
					WriteValue(w, entry.Value);
				}
				break;
			}
		}

		static object ReadValue(BinaryReader r)
		{
			Type type = ReadType(r);
			switch (Type.GetTypeCode(type))
			{
			case TypeCode.Empty: return null;
			case TypeCode.Byte: return r.ReadByte();
			case TypeCode.Boolean: return r.ReadBoolean();
			case TypeCode.Int16: return r.ReadInt16();
			case TypeCode.Int32: return r.ReadInt32();
			case TypeCode.Int64: return r.ReadInt64();
			case TypeCode.Single: return r.ReadSingle();
			case TypeCode.Double: return r.ReadDouble();
			case TypeCode.String: return r.ReadString();
			}
			int count = r.ReadInt32();
			if (type == typeof(byte[]))
				return r.ReadBytes(count);
			if (type.IsArray)
			{
				Array array = Array.CreateInstance(type.GetElementType(), count);
				for (int i = 0; i < count; i++)
					array.SetValue(ReadValue(r), i);
				return array;
			}
			IDictionary dictionary = (IDictionary)Activator.CreateInstance(type);
			for (int i = 0; i < count; i++)
				dictionary.Add(ReadValue(r), ReadValue(r));
			return dictionary;
		}
	}
}
