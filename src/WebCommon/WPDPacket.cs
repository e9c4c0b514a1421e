using System;
using System.Reflection;
using System.Text;
using LitJson;

namespace WebCommon
{
	/// <summary>
	/// A data package the web servers send as one base64 string: the package's JSON text (its
	/// public fields, as LitJson writes them), in UTF-8.
	/// </summary>
	public class WPDPacket
	{
		/// <summary>
		/// Fills this package's fields from the string.
		/// </summary>
		public void DeserializeFromBase64String(string sBase64)
		{
			string sJson = Encoding.UTF8.GetString(Convert.FromBase64String(sBase64));
			object packet = JsonMapper.ToObject(sJson, GetType());

			foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				field.SetValue(this, field.GetValue(packet));
		}
	}
}
