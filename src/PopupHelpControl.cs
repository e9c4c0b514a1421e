/*
 * Shows a help popup with a preference toggle and a confirm button: Awake makes sure the ShowHelp
 * preference exists, Start wires the controls, DisplayHelp fills in one entry, and confirming
 * raises HelpConfirm for subscribers.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupHelpControl : MonoBehaviour
{
	private Transform m_trnfBg;

	public delegate void HelpConfirmDelegate();
	public event HelpConfirmDelegate HelpConfirm;

	void Awake()
	{
		m_trnfBg = transform.Find("PopupBackground");

		if(!PlayerPrefs.HasKey("ShowHelp"))
		{
			PlayerPrefs.SetInt("ShowHelp", 0);
		}
	}

	void Start()
	{
		InitUI();
	}

	private void InitUI()
	{
		Toggle toggle = m_trnfBg.Find("Toggle").GetComponent<Toggle>();
		toggle.transform.Find("Label").GetComponent<Text>().text = Config.instance.Dic["A36_TXT_001"];
		toggle.onValueChanged.RemoveAllListeners();
		// Listeners are removed before isOn is set, so restoring the saved state does not write it
		// back; only later changes save 1 or 0.
		toggle.isOn = (PlayerPrefs.GetInt("ShowHelp") == 1) ? true : false;
		toggle.onValueChanged.AddListener((value)=>
		{
			PlayerPrefs.SetInt("ShowHelp", (value) ? 1 : 0);
		});
		
		Button button = m_trnfBg.Find("Button").GetComponent<Button>();
		button.transform.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A36_BTN_001"];
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(OnConfirm);
	}

	private void OnConfirm()
	{
		HelpConfirm();
	}
	
	//도움말 보기
	public void DisplayHelp(int nEntryId)
	{
		// Looks up the entry by id; its image comes from the loadingimages bundle.
		HelpEntry entry = Config.instance.HelpEntryList.Find(a=>a.EntryId == nEntryId);
		Sprite spImg = Config.instance.LoadBundleAsset<Sprite>("loadingimages", entry.ImageName);
		
		Transform trnfHelp = m_trnfBg.Find("ImageHelp");
		
		trnfHelp.Find("ImageIco").GetComponent<Image>().sprite = spImg;
		
		//Title
		m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = entry.Title;

		//Description
		trnfHelp.Find("TextDes").GetComponent<Text>().text = entry.Description;
	}
}
