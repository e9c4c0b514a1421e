// Stand-in for the engine's UnityEngine.UI.InputField: it keeps its text within the character limit,
// and a new text fires onValueChanged. No keyboard types here; editing ends only by onEndEdit.Invoke.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public enum ContentType
		{
			Standard,
			IntegerNumber,
			DecimalNumber
		}

		public class OnChangeEvent : UnityEvent<string>
		{
		}

		public class SubmitEvent : UnityEvent<string>
		{
		}

		string m_text = "";

		public Graphic placeholder;
		public ContentType contentType;
		// Zero is no limit.
		public int characterLimit;
		// Listeners added at run time are not copied with the object, as in the engine.
		[NonSerialized]
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		[NonSerialized]
		public SubmitEvent onEndEdit = new SubmitEvent();

		public string text
		{
			get { return m_text; }
			set
			{
				string v = value ?? "";
				if (characterLimit > 0 && v.Length > characterLimit)
					v = v.Substring(0, characterLimit);
				if (m_text == v)
					return;
				m_text = v;
				onValueChanged.Invoke(v);
			}
		}
	}
}
