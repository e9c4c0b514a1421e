// Stand-in for the engine's UnityEngine.UI.Image: the sprite and fill kept and read back.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		float m_fillAmount = 1f;

		public Sprite sprite;

		public float fillAmount
		{
			get { return m_fillAmount; }
			set { m_fillAmount = Mathf.Clamp01(value); }
		}

		// Sizes the rect to the sprite's own size; without a sprite nothing changes.
		public void SetNativeSize()
		{
			RectTransform rectTransform = transform as RectTransform;
			if (sprite == null || rectTransform == null)
				return;
			rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}
}
