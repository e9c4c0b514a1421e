/*
 * Fills a two-row toast that reports set-buff changes. Awake caches the up and down icons from the
 * gui_toast bundle and the text, gradient and image on each row, so it must run before SetToast.
 * SetToast reads each int as an EnSetBuffState: enchant drives the first row and grade drives the
 * second. None hides a row, while Up and Down show it with their own text, icon and colour ramp.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetOptionToast : MonoBehaviour
{
    private Sprite m_spriteIconUp = null;
    private Sprite m_spriteIconDown = null;
    private Text m_text1 = null;
    private Text m_text2 = null;
    private Gradient m_gradientText1 = null;
    private Gradient m_gradientText2 = null;
    private Image m_image1 = null;
    private Image m_image2 = null;

    /// <summary>
    /// Row 1 is Message/Text with Message/Image, and row 2 is Message/Text2 with Message/Image2; if
    /// a path is missing, Find returns null and the GetComponent call on it throws.
    /// </summary>
    private void Awake()
    {
        m_spriteIconUp = Config.instance.LoadBundleAsset<Sprite>("gui_toast", "ico_up");
        m_spriteIconDown = Config.instance.LoadBundleAsset<Sprite>("gui_toast", "ico_down");
        m_text1 = transform.Find("Message/Text").GetComponent<Text>();
        m_text2 = transform.Find("Message/Text2").GetComponent<Text>();
        m_gradientText1 = transform.Find("Message/Text").GetComponent<Gradient>();
        m_gradientText2 = transform.Find("Message/Text2").GetComponent<Gradient>();
        m_image1 = transform.Find("Message/Image").GetComponent<Image>();
        m_image2 = transform.Find("Message/Image2").GetComponent<Image>();
    }

    public void SetToast(int enchant, int grade)
    {
        // A value that matches no case leaves row 1 as it was, neither shown nor hidden.
        switch ((EnSetBuffState)enchant)
        {
            case EnSetBuffState.None :
                {
                    m_text1.gameObject.SetActive(false);
                    m_image1.gameObject.SetActive(false);
                } break;
            case EnSetBuffState.Up:
                {
                    m_text1.text = Config.instance.Dic["A02_TXT_172"];
                    m_image1.sprite = m_spriteIconUp;
                    // Up ramps from yellow-green (227,255,42) to green (116,229,33).
                    m_gradientText1.StartColor = new Color32(227,255,42,255);
                    m_gradientText1.EndColor = new Color32(116, 229, 33,255);
                    m_text1.gameObject.SetActive(true);
                    m_image1.gameObject.SetActive(true);
                } break;
            case EnSetBuffState.Down:
                {
                    m_text1.text = Config.instance.Dic["A02_TXT_173"];
                    m_image1.sprite = m_spriteIconDown;
                    // Down ramps from orange (255,176,5) to red (255,0,0).
                    m_gradientText1.StartColor = new Color32(255, 176, 5, 255);
                    m_gradientText1.EndColor = new Color32(255, 0, 0, 255);
                    m_text1.gameObject.SetActive(true);
                    m_image1.gameObject.SetActive(true);
                } break;
        }

        // Row 2 follows the same pattern with its own text keys and the same colours as row 1.
        switch ((EnSetBuffState)grade)
        {
            case EnSetBuffState.None:
                {
                    m_text2.gameObject.SetActive(false);
                    m_image2.gameObject.SetActive(false);
                }
                break;
            case EnSetBuffState.Up:
                {
                    m_text2.GetComponent<Text>().text = Config.instance.Dic["A02_TXT_174"];
                    m_image2.GetComponent<Image>().sprite = m_spriteIconUp;
                    m_gradientText2.StartColor = new Color32(227, 255, 42, 255);
                    m_gradientText2.EndColor = new Color32(116, 229, 33, 255);
                    m_text2.gameObject.SetActive(true);
                    m_image2.gameObject.SetActive(true);
                }
                break;
            case EnSetBuffState.Down:
                {
                    m_text2.GetComponent<Text>().text = Config.instance.Dic["A02_TXT_175"];
                    m_image2.GetComponent<Image>().sprite = m_spriteIconDown;
                    m_gradientText2.StartColor = new Color32(255, 176, 5, 255);
                    m_gradientText2.EndColor = new Color32(255, 0, 0, 255);
                    m_text2.gameObject.SetActive(true);
                    m_image2.gameObject.SetActive(true);
                }
                break;
        }
    }
}
