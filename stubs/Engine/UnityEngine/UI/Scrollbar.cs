// Stand-in for the engine's UnityEngine.UI.Scrollbar: its value, kept between 0 and 1.
namespace UnityEngine.UI
{
	public class Scrollbar : Selectable
	{
		float m_value;

		public float value
		{
			get { return m_value; }
			set { m_value = Mathf.Clamp01(value); }
		}
	}
}
