/*
 * Shows a dialog with a question, an optional icon and up to three buttons, found by fixed paths
 * under a "Canvas2" object when Init runs from Start. Instance caches the panel component for
 * static access. Each Choice overload and NewChoice shows the dialog, then clears and rebinds the
 * listeners of the buttons it shows. They also add ClosePanel, so a click hides the dialog. Init
 * must have run before Choice or NewChoice, since they use the fields it fills.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// Label and click action of one button, as used by NewChoice.
/// </summary>
public class EventButtonDetails
{
    public string buttonTitle;
    public Sprite buttonBackground;
    public UnityAction action;
}

/// <summary>
/// Input to NewChoice. button1Details must be set; button2Details and button3Details may be null to
/// keep those buttons hidden.
/// </summary>
public class ModalPanelDetails
{
    public string title;
    public string question;

    public Sprite iconImage;
    public Sprite panelBackgroundImage;
    public EventButtonDetails button1Details;
    public EventButtonDetails button2Details;
    public EventButtonDetails button3Details;
}

public class ModalPanel : MonoBehaviour
{
    private Text question;
    private Image iconImage;
    private Button button1;
    private Button button2;
    private Button button3;

    private Text button1Text;
    private Text button2Text;
    private Text button3Text;

	/// <summary>
	/// The "Modal Panel" object that parents the dialogue; toggling it shows or hides the whole
	/// dialog.
	/// </summary>
	private GameObject modelPanelObject;

    /// <summary>
    /// Cached by Instance and read by ClosePanel.
    /// </summary>
    private static ModalPanel modalPanel;

    void Awake()
    {
    }

    void Start()
    {
		Init();
    }

	public void Init()
	{
		// Throws if Canvas2 or any of these child paths is missing.
		Transform panel = GameObject.Find("Canvas2").transform.FindChild("Modal Panel/Model Dialogue Panel");
		question = panel.Find("Question Panel/Text").GetComponent<Text>();
		iconImage = panel.Find("Question Panel/Image").GetComponent<Image>();
		button1 = panel.Find("Button Panel/Button1").GetComponent<Button>();
		button2 = panel.Find("Button Panel/Button2").GetComponent<Button>();
		button3 = panel.Find("Button Panel/Button3").GetComponent<Button>();

		button1Text = button1.transform.Find("Text").GetComponent<Text>();
		button2Text = button2.transform.Find("Text").GetComponent<Text>();
		button3Text = button3.transform.Find("Text").GetComponent<Text>();
		modelPanelObject =panel.parent.gameObject;
	}

    public static ModalPanel Instance()
    {

        // FindObjectOfType returns only an active instance; with none, this logs an error and
        // returns null.
        if (!modalPanel)
        {
            modalPanel = FindObjectOfType(typeof(ModalPanel)) as ModalPanel;
            if (!modalPanel)
                Debug.LogError("There needs to be one active ModelPanel script on GameObject in your scene.");
        }

        return modalPanel;
    }

    public void Choice(string question, UnityAction cancelEvent, Sprite iconImage = null)
    {
		modelPanelObject.SetActive(true);

        // Listeners are cleared first so repeated calls don't stack. The caller's action is added
        // before ClosePanel, so it runs before the dialog hides.
        button3.onClick.RemoveAllListeners();
        button3.onClick.AddListener(cancelEvent);
        button3.onClick.AddListener(ModalPanel.Instance().ClosePanel);

        this.question.text = question;

        if (iconImage != null)
        {
            this.iconImage.sprite = iconImage;
            this.iconImage.gameObject.SetActive(true);
        }
        else
        {
            this.iconImage.gameObject.SetActive(false);
        }

        button1.gameObject.SetActive(false);
        button2.gameObject.SetActive(false);
        button3.gameObject.SetActive(true);
    }

    public void SetQuestion(string sQst)
    {
        question.text = sQst;
    }

    public void SetButton1(bool    bActive)
    {
        // Changes only whether button1 is clickable, not whether it is shown.
        button1.interactable = bActive;
    }

    public void NewChoice(ModalPanelDetails details)
    {
		// Does nothing until Init has found the panel.
		if (modelPanelObject != null) {
			modelPanelObject.SetActive (true);
						
			// Everything is hidden first, so buttons left over from a previous call stay hidden
			// unless their details are given.
			iconImage.gameObject.SetActive (false);
			button1.gameObject.SetActive (false);
			button2.gameObject.SetActive (false);
			button3.gameObject.SetActive (false);
			
			question.text = details.question;
			
			if (details.iconImage != null) {
				iconImage.sprite = details.iconImage;
				iconImage.gameObject.SetActive (true);
			}
			
			button1.gameObject.SetActive (true);
			button1.onClick.RemoveAllListeners ();
			// Here ClosePanel is added before the action, so the dialog hides before the action
			// runs, unlike in the Choice overloads.
			button1.onClick.AddListener (ClosePanel);
			if (details.button1Details.action != null) {				
				button1.onClick.AddListener (details.button1Details.action);
			}
			
			button1Text.text = details.button1Details.buttonTitle;
			
			// When button2Details is null, its old listeners are kept but the button stays hidden.
			if (details.button2Details != null) {
				button2.onClick.RemoveAllListeners ();
				button2.onClick.AddListener (ClosePanel);
				if (details.button2Details.action != null) {
					button2.onClick.AddListener (details.button2Details.action);
				}
				button2Text.text = details.button2Details.buttonTitle;
				button2.gameObject.SetActive (true);
			}
			
			if (details.button3Details != null) {
				button3.onClick.RemoveAllListeners ();
				button3.onClick.AddListener (ClosePanel);
				if (details.button3Details.action != null) {
					button3.onClick.AddListener (details.button3Details.action);
				}
				button3Text.text = details.button3Details.buttonTitle;
				button3.gameObject.SetActive (true);
			}
		}

    }

    public void Choice(string question, UnityAction yesEvent, UnityAction noEvent)
    {
		modelPanelObject.SetActive(true);

        button1.onClick.RemoveAllListeners();
        button1.onClick.AddListener(yesEvent);
        button1.onClick.AddListener(ModalPanel.Instance().ClosePanel);

        button2.onClick.RemoveAllListeners();
        button2.onClick.AddListener(noEvent);
        button2.onClick.AddListener(ModalPanel.Instance().ClosePanel);

        this.question.text = question;

        // In this yes/no form, button1 and button2 are shown with fresh listeners, and the icon
        // and button3 are hidden.
        iconImage.gameObject.SetActive(false);
        button1.gameObject.SetActive(true);
        button2.gameObject.SetActive(true);
        button3.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same as the yes/no form, with button3 also shown and bound to cancelEvent.
    /// </summary>
    public void Choice(string question, UnityAction yesEvent, UnityAction noEvent, UnityAction cancelEvent)
    {
		modelPanelObject.SetActive(true);

        button1.onClick.RemoveAllListeners();
        button1.onClick.AddListener(yesEvent);
        button1.onClick.AddListener(ModalPanel.Instance().ClosePanel);

        button2.onClick.RemoveAllListeners();
        button2.onClick.AddListener(noEvent);
        button2.onClick.AddListener(ModalPanel.Instance().ClosePanel);

        button3.onClick.RemoveAllListeners();
        button3.onClick.AddListener(cancelEvent);
        button3.onClick.AddListener(ModalPanel.Instance().ClosePanel);

        this.question.text = question;

        iconImage.gameObject.SetActive(false);
        button1.gameObject.SetActive(true);
        button2.gameObject.SetActive(true);
        button3.gameObject.SetActive(true);
    }
		
    public void Choice(string question, Sprite iconImage, UnityAction yesEvent, UnityAction noEvent, UnityAction cancelEvent)
    {
		modelPanelObject.SetActive(true);

        button1.onClick.RemoveAllListeners();
        button1.onClick.AddListener(yesEvent);
        button1.onClick.AddListener(ModalPanel.Instance().ClosePanel);

        button2.onClick.RemoveAllListeners();
        button2.onClick.AddListener(noEvent);
        button2.onClick.AddListener(ModalPanel.Instance().ClosePanel);

        button3.onClick.RemoveAllListeners();
        button3.onClick.AddListener(cancelEvent);
        button3.onClick.AddListener(ModalPanel.Instance().ClosePanel);

        this.question.text = question;

        // The icon is shown even when the sprite passed is null.
        this.iconImage.sprite = iconImage;
        this.iconImage.gameObject.SetActive(true);
        button1.gameObject.SetActive(true);
        button2.gameObject.SetActive(true);
        button3.gameObject.SetActive(true);
    }

    public void ClosePanel()
    {
		// When the cached instance has no panel object, it is looked up by path and stored on this
		// instance. The static instance's object is then hidden.
		if (modalPanel.modelPanelObject == null)
			modelPanelObject = GameObject.Find("Canvas2/Modal Panel");

		modalPanel.modelPanelObject.gameObject.SetActive(false);
    }

}
