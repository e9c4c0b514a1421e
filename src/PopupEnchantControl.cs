/*
 * Runs a refinery popup with two left-hand panels and a right-hand gear list: display 0 merges a
 * main gear with two matching sub gears, and display 1 raises a gear's grade. EntryAction builds
 * the labels, toggles and both gear boards. Turning on a left toggle creates or shows that panel,
 * resets it and turns on an inventory toggle, which points m_nowGearList at the equipped or
 * inventory list and runs a first or second filter pass. Tapping a row fills m_selectedGear or a
 * sub-gear field, and ActivateTabEvent recomputes costs and slot visuals from m_nDisplayIndex and
 * m_nFilterPhase. Apply checks resources, queues alert codes and raises SendComposeGearEvent; the
 * host answers through UpdateComposeGear or UpdateTranscendGear. Popups, toasts, sounds and
 * shortcuts all go through events invoked directly, so each needs a subscriber before the matching
 * action runs.
 */
using ClientCommon.PacketData;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PopupEnchantControl : MonoBehaviour
{
	/// <summary>
	/// Carries the main gear's account id, the two sub gears' account ids, the use-owned flag and
	/// the checked assistant item id, which is 0 when no blessing toggle is on.
	/// </summary>
	public delegate void SendComposeGearDelegate(string sMainGearId, string sSubGearId1, string sSubGearId2, bool bUseOwn, int assistantItemId);

	public delegate void CreateInfoPopupDelegate();

	public delegate void CreateAlertPopupDelegate();

	/// <summary>
	/// Lets the host open its acquisition screen for a ShortageItem; CallGetWay is the only caller
	/// and passes m_trnfRefinery as the anchor.
	/// </summary>
	public delegate void OpenGetWayDelegate(ShortageItem shortage, Transform trnfCallPopup);

	public delegate void ToastingDelegate(string Msg, int type, ToastPosition position);

	public delegate void PlaySoundDelegate(string sSnd);

	public delegate void UpdateBattlePowerDelegate();

	public delegate void ShortCutRefineryDelegate(int nCombinationIndex);

	public delegate void ShortCutRefineryDetailDelegate(int nCombinationIndex, string sAccountHeroGearId);

	public delegate void SetPopupPageDelegate(int nPg);

	/// <summary>
	/// Answers whether a numbered menu is unlocked; buttons 1 and 2 ask it before they raise their
	/// shortcut and show a toast when it returns false.
	/// </summary>
	public delegate bool IsMenuActivate(int nActivationNo);

	/// <summary>
	/// Gear at or above this tier is hidden by the compose filter and cancels a direct entry into
	/// compose.
	/// </summary>
	private const int MAX_TIER = 8;

	/// <summary>
	/// Sizes both display arrays. Index 0 is the compose panel built by InitCompose and index 1 is
	/// the transcend panel built by InitTranscend.
	/// </summary>
	private const int k_nDisplayCount = 2;

	/// <summary>
	/// Display prefabs, filled by LoadResource or on demand in ChangeDisplay when the coroutine has
	/// not reached that index yet.
	/// </summary>
	private GameObject[] m_objDisplay = new GameObject[k_nDisplayCount];

	/// <summary>
	/// Display instances. Each is created once under LeftDisplay and after that only shown or
	/// hidden, so its button listeners are wired a single time.
	/// </summary>
	private Transform[] m_trnfDisplay = new Transform[k_nDisplayCount];

	/// <summary>
	/// Stays -1 until the first left toggle turns on. ChangeDisplay, ActivateInventory and the
	/// toggle paths index arrays and names with it, so it must be set first.
	/// </summary>
	private int m_nDisplayIndex = -1;

	/// <summary>
	/// Rows on the Inventory board line up one to one with this list, because both are built or
	/// rebuilt from the same sorted order.
	/// </summary>
	private List<HeroGear> m_invenGearList = new List<HeroGear>();

	/// <summary>
	/// Rows on the Equipped board line up one to one with this list in the same way.
	/// </summary>
	private List<HeroGear> m_equippedGearList = new List<HeroGear>();

	/// <summary>
	/// Holds a reference to one of the two lists above, not a copy. OnChangeInventoryToggleValue
	/// sets it, so the list contents RefreshGear rebuilds show through here.
	/// </summary>
	private List<HeroGear> m_nowGearList = new List<HeroGear>();

	/// <summary>
	/// Item id of the checked blessing toggle, or 0. InitComposeBotSlot clears it and
	/// SendComposeGear passes it on.
	/// </summary>
	private int TempAssistantItemId;

	/// <summary>
	/// Points at the same help popup as popupHelp once it is created, so Update can close it on the
	/// Android back key.
	/// </summary>
	private Transform trnfHelp;

	/// <summary>
	/// Grandparent of this object; PopupInfo and PopupAlert are looked up beneath it.
	/// </summary>
	private Transform m_trnfRefinery;

	private Transform popupHelp;

	private int BlessedScrollCount;

	/// <summary>
	/// Main gear. In compose it fills the top center slot; in transcend it fills both top slots.
	/// </summary>
	private HeroGear m_selectedGear;

	/// <summary>
	/// Gear shown by a preview popup. It is a reference to a slot's gear, so changes to it also
	/// change that slot's gear.
	/// </summary>
	private HeroGear m_previewGear;

	/// <summary>
	/// First sub gear. Tab clicks and the popup apply button fill it before m_subGear2.
	/// </summary>
	private HeroGear m_subGear1;

	private HeroGear m_subGear2;

	/// <summary>
	/// Index into m_nowGearList and into the children of m_trnfNowBoard; -1 means nothing is
	/// selected.
	/// </summary>
	private int m_nSelectedItemIndex;

	/// <summary>
	/// Required and held amounts for the current action. Own counts come from inventory entries
	/// whose Owned flag is set, Unown counts from entries where it is clear, and a shortage means
	/// Own plus Unown is below Require.
	/// </summary>
	private int m_nRequireResourceCount1;

	private int m_nRequireResourceCount2;

	private long m_nRequireWealth;

	private int m_nOwnResourceCount1;

	private int m_nOwnResourceCount2;

	private long m_nOwnWealth;

	/// <summary>
	/// Held counts of the checked blessing item, split by Owned flag like the resource counts;
	/// SetAlertCode reads them.
	/// </summary>
	private int m_nOwnAssistantItem;

	private int m_nUnownResourceCount1;

	private int m_nUnownResourceCount2;

	private long m_nUnownWealth;

	private int m_nUnownAssistantItem;

	/// <summary>
	/// Item ids of the two transcend resources, copied from the recipe in ActivateTranscend.
	/// </summary>
	private int m_nResourceId1;

	private int m_nResourceId2;

	/// <summary>
	/// Baseline that UpdateTranscendGear subtracts from the gear's new BattlePoint to build the
	/// change toast.
	/// </summary>
	private int m_nCurBattlePoint;

	/// <summary>
	/// Selection marker. ActivateTabEvent moves it under the chosen row's Tab, and it goes back
	/// under RightDisplay before rows are rebuilt.
	/// </summary>
	private RectTransform m_trnfSelectMark;

	private GameObject m_objRefineryItem;

	/// <summary>
	/// RightDisplay holds the Equipped and Inventory scroll views and one toggle group per display,
	/// named Toggles0 and Toggles1.
	/// </summary>
	private Transform m_trnfRightDisplay;

	/// <summary>
	/// Board of the list now shown; its child at index i is the row for m_nowGearList[i].
	/// </summary>
	private RectTransform m_trnfNowBoard;

	/// <summary>
	/// 0 selects the equipped list and 1 selects the inventory list; it also names the toggle
	/// Toggle0 or Toggle1.
	/// </summary>
	private int m_nInventoryIndex;

	/// <summary>
	/// 1 while the main gear is being picked and 2 while sub gears are picked.
	/// OnChangeInventoryToggleValue chooses the filter pass by it.
	/// </summary>
	private int m_nFilterPhase;

	/// <summary>
	/// Set by the shortcut paths. While true, InitDisplay keeps m_selectedGear and the first filter
	/// pass scrolls to it and selects it, and then clears the flag.
	/// </summary>
	private bool m_bIsDirect;

	/// <summary>
	/// Number of blessed gears among the main and sub slots, 0 to 3, recomputed by BlessedCheck.
	/// </summary>
	private int blessChackCount;

	/// <summary>
	/// While true, SecondFilterGear clicks the last matching candidate by itself. It turns false
	/// once both sub slots are filled or a sub slot is cancelled, so a manual choice is not
	/// overwritten.
	/// </summary>
	private bool m_bAutoFusion = true;

	/// <summary>
	/// The use-owned toggle of the transcend panel, found again by InitDisplay each time that panel
	/// is reset.
	/// </summary>
	private Toggle m_toggleUseOwned;

	/// <summary>
	/// Chooses which SetAlertCode checks apply. SendComposeGear forces it to true before sending.
	/// </summary>
	private bool m_bUseOwned;

	/// <summary>
	/// Shortage flags written by CheckEnoughResource for resource 1, resource 2 and wealth.
	/// </summary>
	private bool m_bShortageResource1;

	private bool m_bShortageResource2;

	private bool m_bShortageWealth;

	/// <summary>
	/// SendComposeGear sends only while this is 0. ManageEventSending sets it to 0 when no alert is
	/// queued.
	/// </summary>
	private int m_nAlertCode;

	/// <summary>
	/// Alert codes waiting for confirmation, read from the front; OnApplyAlert removes the front
	/// code and resumes sending.
	/// </summary>
	private List<int> m_nAlertCodeList = new List<int>();

	/// <summary>
	/// Row template that CreateInfoOpt clones for each stat-change and rare-option line in the gear
	/// info popup.
	/// </summary>
	private Transform m_trnfTextOpt;

	public event SendComposeGearDelegate SendComposeGearEvent;

	public event CreateInfoPopupDelegate CreateInfoPopupEvent;

	public event CreateAlertPopupDelegate CreateAlertPopupEvent;

	public event OpenGetWayDelegate OpenGetWayEvent;

	public event ToastingDelegate ToastingEvent;

	public event PlaySoundDelegate PlaySound;

	public event UpdateBattlePowerDelegate UpdateBattlePowerEvent;

	public event ShortCutRefineryDelegate ShortCutRefineryEvent;

	public event ShortCutRefineryDetailDelegate ShortCutRefineryDetailEvent;

	public event SetPopupPageDelegate SetPopupPageEvent;

	public event IsMenuActivate IsMenuActivateEvent;

	/// <summary>
	/// Prefab loading starts here and may not finish before EntryAction, which is why ChangeDisplay
	/// and CreateGearList load the same assets again when a field is still null.
	/// </summary>
	private void Awake()
	{
		StartCoroutine(LoadResource());
	}

	private void Update()
	{
		// On Android the back button arrives as KeyCode.Escape. Holding it only closes an open
		// help popup; nothing else listens here.
		if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape) && !(trnfHelp == null) && trnfHelp.gameObject.activeSelf)
		{
			trnfHelp.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Must run before every other setup step, because the filters, ActivateTabEvent and FindGear
	/// all dereference m_trnfRightDisplay and m_trnfSelectMark.
	/// </summary>
	private void InitTransform()
	{
		m_trnfRefinery = base.transform.parent.parent;
		m_trnfRightDisplay = base.transform.Find("RightDisplay");
		m_trnfSelectMark = m_trnfRightDisplay.Find("ImageSelect").GetComponent<RectTransform>();
		// Keeps the loaded asset's transform as a template; CreateInfoOpt instantiates copies of
		// it and never changes it in place.
		m_trnfTextOpt = Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "TextOpt").transform;
	}

	private void InitString()
	{
		Transform trnfToggles = base.transform.Find("Toggles");
		trnfToggles.Find("Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_020"];
		trnfToggles.Find("Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_021"];
	}

	/// <summary>
	/// Each left toggle sends its on and off transitions to separate handlers, and each gets a
	/// click sound. Toggle1 is hidden at the end, so the transcend panel opens only when code sets
	/// that toggle, and OnChangeLeftToggleValue itself returns early for index 1.
	/// </summary>
	private void InitToggle()
	{
		Transform trnfToggles = base.transform.Find("Toggles");
		trnfToggles.Find("Toggle0").GetComponent<Toggle>().onValueChanged.AddListener(delegate(bool value)
		{
			if (value)
			{
				OnChangeLeftToggleValue(0);
			}
			else
			{
				OffChangeLeftToggleValue(0);
			}
		});
		InsertSoundEvent(trnfToggles.Find("Toggle0"), 1);
		trnfToggles.Find("Toggle1").GetComponent<Toggle>().onValueChanged.AddListener(delegate(bool value)
		{
			if (value)
			{
				OnChangeLeftToggleValue(1);
			}
			else
			{
				OffChangeLeftToggleValue(1);
			}
		});
		InsertSoundEvent(trnfToggles.Find("Toggle1"), 1);
		trnfToggles.Find("Toggle1").gameObject.SetActive(false);
	}

	/// <summary>
	/// Sets up five shortcut buttons. Each raises ShortCutRefineryEvent with a fixed number, and
	/// buttons 1 and 2 first check IsMenuActivateEvent and show a toast when it returns false.
	/// </summary>
	private void InitButton()
	{
		Transform trnfToggles = base.transform.Find("Toggles");
		trnfToggles.Find("Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_005"];
		trnfToggles.Find("Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_006"];
		trnfToggles.Find("Button2/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_072"];
		trnfToggles.Find("Button3/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_026"];
		trnfToggles.Find("Button4/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_068"];
		trnfToggles.Find("Button0").GetComponent<Button>().onClick.AddListener(delegate
		{
			ShortCutRefineryEvent(11);
		});
		trnfToggles.Find("Button1").GetComponent<Button>().onClick.AddListener(delegate
		{
			if (IsMenuActivateEvent(30))
			{
				ShortCutRefineryEvent(12);
			}
			else
			{
				ToastingEvent(Config.instance.Dic["A03_TXT_280"], 1, ToastPosition.Center);
			}
		});
		trnfToggles.Find("Button2").GetComponent<Button>().onClick.AddListener(delegate
		{
			if (IsMenuActivateEvent(50))
			{
				ShortCutRefineryEvent(13);
			}
			else
			{
				ToastingEvent(Config.instance.Dic["A03_TXT_280"], 1, ToastPosition.Center);
			}
		});
		trnfToggles.Find("Button3").GetComponent<Button>().onClick.AddListener(delegate
		{
			ShortCutRefineryEvent(31);
		});
		trnfToggles.Find("Button4").GetComponent<Button>().onClick.AddListener(delegate
		{
			ShortCutRefineryEvent(44);
		});
		// Buttons 0 to 2 share the flag of activation entry 6. MenuActivationList must hold
		// entries 6, 18 and 19, because Find yields null when nothing matches.
		bool isMenuActivated = Config.instance.MenuActivationList.Find((MenuActivation no) => no.ActivationNo == 6).IsMenuActivated;
		trnfToggles.Find("Button0").gameObject.SetActive(isMenuActivated);
		trnfToggles.Find("Button1").gameObject.SetActive(isMenuActivated);
		trnfToggles.Find("Button2").gameObject.SetActive(isMenuActivated);
		trnfToggles.Find("Button3").gameObject.SetActive(Config.instance.MenuActivationList.Find((MenuActivation m) => m.ActivationNo == 18).IsMenuActivated);
		trnfToggles.Find("Button4").gameObject.SetActive(Config.instance.MenuActivationList.Find((MenuActivation m) => m.ActivationNo == 19).IsMenuActivated);
	}

	/// <summary>
	/// Waits one frame before loading, then loads each display prefab with a frame between loads,
	/// and loads the row prefab last.
	/// </summary>
	private IEnumerator LoadResource()
	{
		yield return null;
		for (int i = 0; i < k_nDisplayCount; i++)
		{
			m_objDisplay[i] = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "EnchantDisplay" + i);
			yield return null;
		}
		m_objRefineryItem = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "RefineryItem");
	}

	/// <summary>
	/// Fills the help popup's texts, rates and icons. The local trnfHelp hides the field of the
	/// same name, and the close listener captures this local.
	/// </summary>
	private void InitComposeHelp()
	{
		Transform trnfHelp = base.transform.Find("HelpPopup");
		trnfHelp.Find("TopText/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_225"];
		trnfHelp.Find("TopText/TextLeft").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_227"];
		trnfHelp.Find("TopText/TextRight").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_229"];
		trnfHelp.Find("BottomText/TextLeft").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_228"];
		trnfHelp.Find("BottomText/TextRight").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_230"];
		// Config rates are scaled by 0.01 before formatting, so a rate of 1500 reaches the format
		// string as 15.
		trnfHelp.Find("CenterLeftText/Text0").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_237"], (float)Config.instance.GameConfig.GearComposeBlessRate1 * 0.01f);
		trnfHelp.Find("CenterLeftText/Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_237"], (float)Config.instance.GameConfig.GearComposeBlessRate2 * 0.01f);
		trnfHelp.Find("CenterLeftText/Text2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_237"], (float)Config.instance.GameConfig.GearComposeBlessRate3 * 0.01f);
		// Expects at least three items of type 54 and reads the first three in list order; fewer
		// items would make the index lookups below throw.
		List<Item> items = Config.instance.ItemList.FindAll((Item a) => a.ItemType == 54);
		trnfHelp.Find("CenterRightText/Text0").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_237"], (float)items[0].Value1 * 0.01f);
		trnfHelp.Find("CenterRightText/Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_237"], (float)items[1].Value1 * 0.01f);
		trnfHelp.Find("CenterRightText/Text2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_237"], (float)items[2].Value1 * 0.01f);
		trnfHelp.Find("Item/Image0").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_50001");
		trnfHelp.Find("Item/Image1").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_50002");
		trnfHelp.Find("Item/Image2").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_50003");
		// Listeners are cleared first so that calling this setup again does not stack a second
		// close action.
		trnfHelp.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfHelp.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate
		{
			trnfHelp.gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// Creates the help popup once; after that the help button only shows it again.
	/// </summary>
	private void CreateSelectElementPopup()
	{
		if (!popupHelp)
		{
			popupHelp = UnityEngine.Object.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "HelpPopup")).transform;
			// The name must be set and the popup parented here before InitComposeHelp runs,
			// because InitComposeHelp finds the popup by the path HelpPopup under this transform.
			popupHelp.name = "HelpPopup";
			popupHelp.SetParent(base.transform);
			popupHelp.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			popupHelp.GetComponent<Transform>().localScale = Vector3.one;
			// This local position replaces the anchored position set two lines earlier and fixes
			// where the popup sits.
			popupHelp.transform.localPosition = new Vector3(-256f, 291f, 0f);
			trnfHelp = popupHelp;
			InitComposeHelp();
		}
	}

	/// <summary>
	/// Rebuilds the blessing-item toggles, one per item of type 54, each showing icon, name, held
	/// count and grade frame. Every toggle is switched off, and the bonus text and
	/// TempAssistantItemId go back to 0. UpdateComposeGear calls this again so the held counts
	/// follow the result.
	/// </summary>
	private void InitComposeBotSlot()
	{
		Transform transf = base.transform.Find("LeftDisplay/Display0/SlotBlessed");
		List<Item> items = Config.instance.ItemList.FindAll((Item a) => a.ItemType == 54);
		for (int i = 0; i < items.Count; i++)
		{
			// The closure below reads index, not i, because the lambda captures a variable and a
			// for-loop counter would hold its final value by the time a toggle fires.
			int index = i;
			transf.Find("Toggle" + i + "/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + items[i].ItemId);
			transf.Find("Toggle" + i + "/TextName").GetComponent<Text>().text = items[index].Name;
			transf.Find("Toggle" + i + "/Label").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_235"], Config.instance.SelectedPlayCharacter.GetItemCount(items[i].ItemId));
			transf.Find("Toggle" + i + "/Background/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + items[i].Grade.ToString("D2"));
			TempAssistantItemId = 0;
			transf.parent.Find("ImageBotRightBg/TextAddValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_027"], 0);
			Toggle toggle = transf.Find("Toggle" + i).GetComponent<Toggle>();
			// A toggle disabled on an earlier pass is enabled again, so an item that is back in
			// stock becomes selectable.
			if (!toggle.enabled)
			{
				toggle.enabled = true;
				toggle.transform.Find("Background/Checkmark").GetComponent<Image>().enabled = true;
			}
			// If the toggle was on, this assignment fires its current listener, which resets the
			// bonus text and TempAssistantItemId.
			toggle.isOn = false;
			// With none held, the count turns red and the toggle and its checkmark are disabled,
			// so the item cannot be chosen.
			if (Config.instance.SelectedPlayCharacter.GetItemCount(items[i].ItemId) <= 0)
			{
				transf.Find("Toggle" + i + "/Label").GetComponent<Text>().color = new Color32(byte.MaxValue, 0, 0, byte.MaxValue);
				toggle.enabled = false;
				toggle.transform.Find("Background/Checkmark").GetComponent<Image>().enabled = false;
			}
			else
			{
				toggle.onValueChanged.RemoveAllListeners();
				// When checked, this shows the item's bonus, scaled by 0.01 like the help text,
				// records the held counts of that item for SetAlertCode and stores its id for
				// sending.
				toggle.onValueChanged.AddListener(delegate(bool ison)
				{
					if (ison)
					{
						transf.parent.Find("ImageBotRightBg/TextAddValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_027"], (float)items[index].Value1 * 0.01f);
						m_nOwnAssistantItem = CatchOwnedResourceCount(items[index].ItemId);
						m_nUnownAssistantItem = CatchUnownedResourceCount(items[index].ItemId);
						TempAssistantItemId = items[index].ItemId;
					}
					else
					{
						transf.parent.Find("ImageBotRightBg/TextAddValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_027"], 0);
						TempAssistantItemId = 0;
					}
				});
			}
		}
	}

	/// <summary>
	/// Wires the compose panel. ChangeDisplay calls it only when display 0 is first instantiated.
	/// The blessing controls appear only when BlessScrollEnabled is set, and a notice text appears
	/// in their place otherwise.
	/// </summary>
	private void InitCompose()
	{
		Transform trnfDisplay = base.transform.Find("LeftDisplay/Display0");
		trnfDisplay.Find("SlotBlessed").gameObject.SetActive(Config.instance.GameConfig.BlessScrollEnabled);
		trnfDisplay.Find("ButtonHelp").gameObject.SetActive(Config.instance.GameConfig.BlessScrollEnabled);
		trnfDisplay.Find("ImageBotRightBg/TextAddValue").gameObject.SetActive(Config.instance.GameConfig.BlessScrollEnabled);
		trnfDisplay.Find("TextBackground/TextNotUseBlessScroll").gameObject.SetActive(!Config.instance.GameConfig.BlessScrollEnabled);
		trnfDisplay.Find("SlotTopCenter/TextMain").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_066"];
		trnfDisplay.Find("SlotBotLeft/TextSub").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_048"];
		trnfDisplay.Find("SlotBotRight/TextSub").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_067"];
		trnfDisplay.Find("SlotMidCenter/ImageTextFrame/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_068"];
		trnfDisplay.Find("ImageBotLeftBg/TextMagicPowder").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_069"];
		trnfDisplay.Find("ImageBotRightBg/TextSuccess").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_225"];
		trnfDisplay.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_022"];
		trnfDisplay.Find("ImageBotRightBg/TextAddValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_027"], 0);
		trnfDisplay.Find("TextBackground/TextNotUseBlessScroll").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_239"];
		InitComposeBotSlot();
		trnfDisplay.Find("ButtonHelp").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfDisplay.Find("ButtonHelp").GetComponent<Button>().onClick.AddListener(delegate
		{
			if (popupHelp != null)
			{
				popupHelp.gameObject.SetActive(true);
			}
			else
			{
				CreateSelectElementPopup();
			}
		});
		Transform trnfRightDisplay = base.transform.Find("RightDisplay");
		trnfRightDisplay.Find("Toggles0/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_050"];
		trnfDisplay.Find("SlotTopCenter").GetComponent<Button>().onClick.RemoveAllListeners();
		// The three slot buttons open a read-only preview popup of the gear in that slot, and do
		// nothing while the slot is empty.
		trnfDisplay.Find("SlotTopCenter").GetComponent<Button>().onClick.AddListener(delegate
		{
			if (m_selectedGear != null)
			{
				m_previewGear = m_selectedGear;
				OpenGearPopup(m_previewGear, bPreview: true);
			}
		});
		InsertSoundEvent(trnfDisplay.Find("SlotTopCenter"), 1);
		trnfDisplay.Find("SlotBotLeft").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfDisplay.Find("SlotBotLeft").GetComponent<Button>().onClick.AddListener(delegate
		{
			if (m_subGear1 != null)
			{
				m_previewGear = m_subGear1;
				OpenGearPopup(m_previewGear, bPreview: true);
			}
		});
		InsertSoundEvent(trnfDisplay.Find("SlotBotLeft"), 1);
		trnfDisplay.Find("SlotBotRight").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfDisplay.Find("SlotBotRight").GetComponent<Button>().onClick.AddListener(delegate
		{
			if (m_subGear2 != null)
			{
				m_previewGear = m_subGear2;
				OpenGearPopup(m_previewGear, bPreview: true);
			}
		});
		InsertSoundEvent(trnfDisplay.Find("SlotBotRight"), 1);
		trnfDisplay.Find("SlotMidCenter").GetComponent<Button>().onClick.RemoveAllListeners();
		InsertSoundEvent(trnfDisplay.Find("SlotMidCenter"), 1);
		// Delete buttons pass the slot number to OnCancelSlot: 0 for the main slot and 1 or 2 for
		// the sub slots.
		trnfDisplay.Find("SlotTopCenter/ButtonDelete").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfDisplay.Find("SlotTopCenter/ButtonDelete").GetComponent<Button>().onClick.AddListener(delegate
		{
			if (m_selectedGear != null)
			{
				OnCancelSlot(0);
			}
		});
		InsertSoundEvent(trnfDisplay.Find("SlotTopCenter/ButtonDelete"), 1);
		trnfDisplay.Find("SlotBotLeft/ButtonDelete").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfDisplay.Find("SlotBotLeft/ButtonDelete").GetComponent<Button>().onClick.AddListener(delegate
		{
			if (m_subGear1 != null)
			{
				OnCancelSlot(1);
			}
		});
		InsertSoundEvent(trnfDisplay.Find("SlotBotLeft/ButtonDelete"), 1);
		trnfDisplay.Find("SlotBotRight/ButtonDelete").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfDisplay.Find("SlotBotRight/ButtonDelete").GetComponent<Button>().onClick.AddListener(delegate
		{
			if (m_subGear2 != null)
			{
				OnCancelSlot(2);
			}
		});
		InsertSoundEvent(trnfDisplay.Find("SlotBotRight/ButtonDelete"), 1);
		trnfDisplay.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
		// Apply needs all three gears. It rebuilds the alert queue and checks wealth only, with
		// type 3, because compose costs just magic powder; then ManageEventSending decides between
		// a shortage screen, an alert or sending.
		trnfDisplay.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(delegate
		{
			if (m_selectedGear == null || m_subGear1 == null || m_subGear2 == null)
			{
				ToastingEvent(Config.instance.Dic["A05_TXT_176"], 0, ToastPosition.Center);
			}
			else
			{
				m_nAlertCodeList.Clear();
				SetAlertCode();
				CheckEnoughResource(3);
				ManageEventSending();
			}
		});
		InsertSoundEvent(trnfDisplay.Find("ButtonApply"), 1);
		// Only the inventory toggle of Toggles0 gets a listener here; compose picks its gears from
		// the inventory list.
		trnfRightDisplay.Find("Toggles0/Toggle1").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
		trnfRightDisplay.Find("Toggles0/Toggle1").GetComponent<Toggle>().onValueChanged.AddListener(delegate(bool value)
		{
			if (value)
			{
				OnChangeInventoryToggleValue(1);
			}
			else
			{
				OffChangeInventoryToggleValue(1);
			}
		});
		InsertSoundEvent(trnfRightDisplay.Find("Toggles0/Toggle1"), 1);
	}

	/// <summary>
	/// Wires the transcend panel once, when display 1 is first instantiated: labels, preview slots,
	/// the resource slot, the use-owned toggle, apply, and the two inventory toggles of Toggles1.
	/// </summary>
	private void InitTranscend()
	{
		Transform trnfDisplay = base.transform.Find("LeftDisplay/Display1");
		trnfDisplay.Find("SlotTopLeft/ImageTextFrame/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_072"];
		trnfDisplay.Find("SlotTopRight/ImageTextFrame/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_073"];
		trnfDisplay.Find("ImageMidBg/TextDescription").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_074"];
		trnfDisplay.Find("ImageBotLeftBg/TextGold").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_075"];
		trnfDisplay.Find("ImageBotRightBg/TextSuccess").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_076"];
		trnfDisplay.Find("ImageMidBg/Resource/SlotLeft/TextName").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_080"];
		trnfDisplay.Find("ImageMidBg/Resource/ToggleCenter/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_180"];
		trnfDisplay.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_023"];
		Transform trnfRightDisplay = base.transform.Find("RightDisplay");
		trnfRightDisplay.Find("Toggles1/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_024"];
		trnfRightDisplay.Find("Toggles1/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_025"];
		trnfDisplay.Find("SlotTopLeft").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfDisplay.Find("SlotTopLeft").GetComponent<Button>().onClick.AddListener(delegate
		{
			if (m_selectedGear != null)
			{
				m_previewGear = m_selectedGear;
				OpenGearPopup(m_previewGear, bPreview: true);
			}
		});
		InsertSoundEvent(trnfDisplay.Find("SlotTopLeft"), 1);
		trnfDisplay.Find("SlotTopRight").GetComponent<Button>().onClick.RemoveAllListeners();
		// m_previewGear is the same object as m_selectedGear, so this raises the grade of the
		// selected gear itself for as long as OpenGearPopup reads it, and then restores it from
		// the saved value.
		trnfDisplay.Find("SlotTopRight").GetComponent<Button>().onClick.AddListener(delegate
		{
			if (m_selectedGear != null)
			{
				int grade = m_selectedGear.Grade;
				m_previewGear = m_selectedGear;
				m_previewGear.Grade = m_selectedGear.Grade + 1;
				OpenGearPopup(m_previewGear, bPreview: true);
				m_selectedGear.Grade = grade;
			}
		});
		InsertSoundEvent(trnfDisplay.Find("SlotTopRight"), 1);
		trnfDisplay.Find("ImageMidBg/Resource/SlotLeft").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfDisplay.Find("ImageMidBg/Resource/SlotLeft").GetComponent<Button>().onClick.AddListener(delegate
		{
			if (m_selectedGear != null)
			{
				OpenItemPopup(Config.instance.ItemList.Find((Item item) => item.ItemId == 12001));
			}
		});
		InsertSoundEvent(trnfDisplay.Find("ImageMidBg/Resource/SlotLeft"), 1);
		trnfDisplay.Find("ImageMidBg/Resource/ToggleCenter").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
		// Turning the toggle on or off sets m_bUseOwned through these helpers; the check sound
		// plays only when a gear is selected.
		trnfDisplay.Find("ImageMidBg/Resource/ToggleCenter").GetComponent<Toggle>().onValueChanged.AddListener(delegate(bool value)
		{
			if (value)
			{
				UseOwnedItem();
				if (m_selectedGear != null)
				{
					PlaySound("CHK");
				}
			}
			else
			{
				NotUseOwnedItem();
			}
		});
		trnfDisplay.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
		// Apply needs only a main gear and checks all three resource types before
		// ManageEventSending.
		trnfDisplay.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(delegate
		{
			if (m_selectedGear == null)
			{
				ToastingEvent(Config.instance.Dic["A05_TXT_176"], 0, ToastPosition.Center);
			}
			else
			{
				m_nAlertCodeList.Clear();
				SetAlertCode();
				CheckEnoughResource(1);
				CheckEnoughResource(2);
				CheckEnoughResource(3);
				ManageEventSending();
			}
		});
		InsertSoundEvent(trnfDisplay.Find("ButtonApply"), 1);
		trnfRightDisplay.Find("Toggles1/Toggle0").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
		trnfRightDisplay.Find("Toggles1/Toggle0").GetComponent<Toggle>().onValueChanged.AddListener(delegate(bool value)
		{
			if (value)
			{
				OnChangeInventoryToggleValue(0);
			}
			else
			{
				OffChangeInventoryToggleValue(0);
			}
		});
		InsertSoundEvent(trnfRightDisplay.Find("Toggles1/Toggle0"), 1);
		trnfRightDisplay.Find("Toggles1/Toggle1").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
		trnfRightDisplay.Find("Toggles1/Toggle1").GetComponent<Toggle>().onValueChanged.AddListener(delegate(bool value)
		{
			if (value)
			{
				OnChangeInventoryToggleValue(1);
			}
			else
			{
				OffChangeInventoryToggleValue(1);
			}
		});
		InsertSoundEvent(trnfRightDisplay.Find("Toggles1/Toggle1"), 1);
	}

	/// <summary>
	/// Public entry point; the order matters. Transforms come first because every later step uses
	/// them. FindGear builds the board rows before Toggle0 turns on, because the toggle's handler
	/// filters those rows. bEnchantable only shows the notice mark on Button0.
	/// </summary>
	public void EntryAction(bool bEnchantable = false)
	{
		InitTransform();
		InitString();
		InitToggle();
		InitButton();
		FindGear();
		m_nInventoryIndex = 0;
		m_nFilterPhase = 1;
		// Setting isOn fires OnChangeLeftToggleValue(0) when the toggle was off, which opens the
		// compose panel and its inventory list.
		base.transform.Find("Toggles/Toggle0").GetComponent<Toggle>().isOn = true;
		base.transform.Find("Toggles/Button0/ContentsNoticeMark").gameObject.SetActive(bEnchantable);
	}

	/// <summary>
	/// Opens a left panel. Index 1 logs a message and returns before anything changes. Otherwise
	/// the index is stored before ChangeDisplay, which reads the field rather than its argument,
	/// and then InitDisplay resets state and the default list is chosen.
	/// </summary>
	private void OnChangeLeftToggleValue(int nDisplayIndex)
	{
		if (nDisplayIndex == 1)
		{
			Debug.Log("초월에 진입할 수 없습니다.");
			return;
		}
		Toggle toggle = base.transform.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();
		ChangeToggleLabel(toggle);
		m_nDisplayIndex = nDisplayIndex;
		ChangeDisplay(nDisplayIndex);
		InitDisplay(m_trnfDisplay[nDisplayIndex]);
		switch (nDisplayIndex)
		{
		// Without a shortcut, compose starts on the inventory list and transcend on the equipped
		// list; a shortcut keeps the list CheckContain found.
		case 0:
			if (!m_bIsDirect)
			{
				m_nInventoryIndex = 1;
			}
			break;
		case 1:
			if (!m_bIsDirect)
			{
				m_nInventoryIndex = 0;
			}
			break;
		}
		// Turning the inventory toggle on here is what runs the filter pass for the new panel.
		ActivateInventory();
	}

	private void OffChangeLeftToggleValue(int nDisplayIndex)
	{
		Toggle toggle = base.transform.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();
		ChangeToggleLabel(toggle);
	}

	/// <summary>
	/// The active label is 33 points, dark brown and outlined; the inactive one is 30 points, tan
	/// and without outline. resizeTextMaxSize follows fontSize so best-fit text cannot grow past
	/// it.
	/// </summary>
	private void ChangeToggleLabel(Toggle toggle)
	{
		Text txtLabel = toggle.transform.Find("Label").GetComponent<Text>();
		if (toggle.isOn)
		{
			txtLabel.fontSize = 33;
			txtLabel.resizeTextMaxSize = 33;
			txtLabel.color = new Color32(109, 60, 30, byte.MaxValue);
			txtLabel.GetComponent<Outline>().enabled = true;
		}
		else
		{
			txtLabel.fontSize = 30;
			txtLabel.resizeTextMaxSize = 30;
			txtLabel.color = new Color32(219, 167, 113, byte.MaxValue);
			txtLabel.GetComponent<Outline>().enabled = false;
		}
	}

	/// <summary>
	/// Hides every created panel, then shows the current one, instantiating it first if needed. A
	/// new instance is named Display0 or Display1 because other methods find it by that path under
	/// LeftDisplay, and its Init method wires listeners once.
	/// </summary>
	private void ChangeDisplay(int nDisplayIndex)
	{
		for (int i = 0; i < m_trnfDisplay.Length; i++)
		{
			if (m_trnfDisplay[i] != null)
			{
				m_trnfDisplay[i].gameObject.SetActive(false);
			}
		}
		if (m_trnfDisplay[m_nDisplayIndex] == null)
		{
			if (m_objDisplay[m_nDisplayIndex] == null)
			{
				m_objDisplay[m_nDisplayIndex] = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "EnchantDisplay" + m_nDisplayIndex);
			}
			m_trnfDisplay[m_nDisplayIndex] = UnityEngine.Object.Instantiate(m_objDisplay[m_nDisplayIndex]).transform;
			m_trnfDisplay[m_nDisplayIndex].name = "Display" + m_nDisplayIndex;
			m_trnfDisplay[m_nDisplayIndex].SetParent(base.transform.Find("LeftDisplay"));
			m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-450f, -21f, 0f);
			m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().localScale = Vector3.one;
			switch (m_nDisplayIndex)
			{
			case 0:
				InitCompose();
				break;
			case 1:
				InitTranscend();
				break;
			}
		}
		else
		{
			m_trnfDisplay[m_nDisplayIndex].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Returns a panel and the shared selection state to empty. Each slot block is guarded with
	/// Find because the panels differ: compose has top center, bottom left, bottom right and middle
	/// slots, while transcend has top left and top right slots and a middle resource area. A direct
	/// entry keeps the main gear and index.
	/// </summary>
	private void InitDisplay(Transform trnf)
	{
		m_nRequireResourceCount1 = 0;
		m_nRequireResourceCount2 = 0;
		m_nRequireWealth = 0L;
		m_nOwnResourceCount1 = 0;
		m_nOwnResourceCount2 = 0;
		m_nOwnWealth = 0L;
		m_nUnownResourceCount1 = 0;
		m_nUnownResourceCount2 = 0;
		m_nUnownWealth = 0L;
		if (!m_bIsDirect)
		{
			m_selectedGear = null;
			m_nSelectedItemIndex = -1;
		}
		m_subGear1 = null;
		m_subGear2 = null;
		// Auto-fusion is turned back on so the next sub-gear pass picks candidates by itself
		// again.
		m_bAutoFusion = true;
		m_previewGear = null;
		m_trnfSelectMark.gameObject.SetActive(false);
		m_nFilterPhase = 1;
		if (trnf.Find("SlotTopLeft") != null)
		{
			Transform trnfSlotTopLeft = trnf.Find("SlotTopLeft");
			trnfSlotTopLeft.Find("TextValue").gameObject.SetActive(false);
			trnfSlotTopLeft.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
			trnfSlotTopLeft.Find("ImageItem").gameObject.SetActive(false);
			trnfSlotTopLeft.Find("ImageEffect").gameObject.SetActive(false);
			trnfSlotTopLeft.Find("ImageArrow").gameObject.SetActive(true);
			trnfSlotTopLeft.Find("ImageLock").gameObject.SetActive(false);
			if (trnfSlotTopLeft.Find("ButtonDelete") != null)
			{
				trnfSlotTopLeft.Find("ButtonDelete").gameObject.SetActive(false);
			}
		}
		if (trnf.Find("SlotTopRight") != null)
		{
			Transform trnfSlotTopRight = trnf.Find("SlotTopRight");
			trnfSlotTopRight.Find("TextValue").gameObject.SetActive(false);
			trnfSlotTopRight.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
			trnfSlotTopRight.Find("ImageItem").gameObject.SetActive(false);
			trnfSlotTopRight.Find("ImageEffect").gameObject.SetActive(false);
			trnfSlotTopRight.Find("ImageLock").gameObject.SetActive(false);
			if (trnfSlotTopRight.Find("ImageArrow") != null)
			{
				trnfSlotTopRight.Find("ImageArrow").gameObject.SetActive(false);
			}
			if (trnfSlotTopRight.Find("ButtonDelete") != null)
			{
				trnfSlotTopRight.Find("ButtonDelete").gameObject.SetActive(false);
			}
		}
		if (trnf.Find("SlotTopCenter") != null)
		{
			Transform trnfSlotTopCenter = trnf.Find("SlotTopCenter");
			trnfSlotTopCenter.Find("TextValue").gameObject.SetActive(false);
			trnfSlotTopCenter.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
			trnfSlotTopCenter.Find("ImageItem").gameObject.SetActive(false);
			trnfSlotTopCenter.Find("ImageEffect").gameObject.SetActive(false);
			trnfSlotTopCenter.Find("ImageArrow").gameObject.SetActive(true);
			trnfSlotTopCenter.Find("ImageLock").gameObject.SetActive(false);
			trnfSlotTopCenter.Find("TextTier").gameObject.SetActive(false);
			if (trnfSlotTopCenter.Find("TextMain") != null)
			{
				trnfSlotTopCenter.Find("TextMain").gameObject.SetActive(true);
			}
			if (trnfSlotTopCenter.Find("ButtonDelete") != null)
			{
				trnfSlotTopCenter.Find("ButtonDelete").gameObject.SetActive(false);
			}
		}
		if (trnf.Find("SlotBotLeft") != null)
		{
			Transform trnfSlotBotLeft = trnf.Find("SlotBotLeft");
			trnfSlotBotLeft.Find("TextValue").gameObject.SetActive(false);
			trnfSlotBotLeft.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
			trnfSlotBotLeft.Find("ImageItem").gameObject.SetActive(false);
			trnfSlotBotLeft.Find("ImageEffect").gameObject.SetActive(false);
			trnfSlotBotLeft.Find("ImageArrow").gameObject.SetActive(false);
			trnfSlotBotLeft.Find("ImageLock").gameObject.SetActive(false);
			trnfSlotBotLeft.Find("TextSub").gameObject.SetActive(true);
			trnfSlotBotLeft.Find("ButtonDelete").gameObject.SetActive(false);
			trnfSlotBotLeft.Find("ImageNoItem").gameObject.SetActive(false);
			trnfSlotBotLeft.Find("TextTier").gameObject.SetActive(false);
		}
		if (trnf.Find("SlotBotRight") != null)
		{
			Transform trnfSlotBotRight = trnf.Find("SlotBotRight");
			trnfSlotBotRight.Find("TextValue").gameObject.SetActive(false);
			trnfSlotBotRight.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
			trnfSlotBotRight.Find("ImageItem").gameObject.SetActive(false);
			trnfSlotBotRight.Find("ImageEffect").gameObject.SetActive(false);
			trnfSlotBotRight.Find("ImageArrow").gameObject.SetActive(false);
			trnfSlotBotRight.Find("ImageLock").gameObject.SetActive(false);
			trnfSlotBotRight.Find("TextSub").gameObject.SetActive(true);
			trnfSlotBotRight.Find("ButtonDelete").gameObject.SetActive(false);
			trnfSlotBotRight.Find("ImageNoItem").gameObject.SetActive(false);
			trnfSlotBotRight.Find("TextTier").gameObject.SetActive(false);
		}
		if (trnf.Find("SlotMidCenter") != null)
		{
			Transform trnfSlotMidCenter = trnf.Find("SlotMidCenter");
			trnfSlotMidCenter.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
			trnfSlotMidCenter.Find("TextValue").gameObject.SetActive(false);
			trnfSlotMidCenter.Find("ImageItem").gameObject.SetActive(false);
			trnfSlotMidCenter.Find("ImageEffect").gameObject.SetActive(false);
			trnfSlotMidCenter.Find("ImageLock").gameObject.SetActive(false);
			trnfSlotMidCenter.Find("TextTier").gameObject.SetActive(false);
		}
		if (trnf.Find("TextUpBP") != null)
		{
			trnf.Find("TextUpBP").gameObject.SetActive(false);
		}
		if (trnf.Find("ImageMidBg") != null)
		{
			trnf.Find("ImageMidBg/TextDescription").gameObject.SetActive(true);
			if (trnf.Find("ImageMidBg/Resource") != null)
			{
				trnf.Find("ImageMidBg/Resource").gameObject.SetActive(false);
			}
			// The previous panel's use-owned toggle is switched off before the field is pointed at
			// the toggle found below.
			if (!m_bIsDirect && m_toggleUseOwned != null)
			{
				m_toggleUseOwned.isOn = false;
			}
			if (trnf.Find("ImageMidBg/Resource/ToggleCenter") != null)
			{
				m_toggleUseOwned = trnf.Find("ImageMidBg/Resource/ToggleCenter").GetComponent<Toggle>();
				if (!m_bIsDirect)
				{
					// Invoke is called explicitly because assigning isOn = true raises no event
					// when the toggle is already on, and m_bUseOwned has to be set to true either
					// way.
					m_toggleUseOwned.isOn = true;
					m_toggleUseOwned.onValueChanged.Invoke(true);
				}
			}
		}
		if (trnf.Find("ImageBotLeftBg") != null)
		{
			trnf.Find("ImageBotLeftBg/TextValue").GetComponent<Text>().text = "0";
		}
		if (trnf.Find("ImageBotRightBg") != null)
		{
			trnf.Find("ImageBotRightBg/TextValue").GetComponent<Text>().text = "0";
		}
	}

	/// <summary>
	/// Turns every toggle under the group off so each runs its off handler. A toggle that is
	/// already off gets Invoke(false) directly, because assigning false would not fire it. Every
	/// child must carry a Toggle.
	/// </summary>
	private void SetAllToggleOff(Transform trnfToggleGroup)
	{
		for (int i = 0; i < trnfToggleGroup.childCount; i++)
		{
			int idx = i;
			if (trnfToggleGroup.GetChild(idx).GetComponent<Toggle>().isOn)
			{
				trnfToggleGroup.GetChild(idx).GetComponent<Toggle>().isOn = false;
			}
			else
			{
				trnfToggleGroup.GetChild(idx).GetComponent<Toggle>().onValueChanged.Invoke(false);
			}
		}
	}

	/// <summary>
	/// Builds both lists from the selected character: equipped gear as is, and inventory slots of
	/// type 1 that are identified, cast to HeroGear. Both lists are sorted and then given fresh
	/// rows, so row i matches list entry i.
	/// </summary>
	private void FindGear()
	{
		m_equippedGearList.Clear();
		for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++)
		{
			m_equippedGearList.Add(Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear);
		}
		m_invenGearList.Clear();
		for (int j = 0; j < Config.instance.SelectedPlayCharacter.InventoryList.Count; j++)
		{
			if (Config.instance.SelectedPlayCharacter.InventoryList[j].SlotItemType == 1 && ((HeroGear)Config.instance.SelectedPlayCharacter.InventoryList[j].SlotItem).Identified)
			{
				m_invenGearList.Add((HeroGear)Config.instance.SelectedPlayCharacter.InventoryList[j].SlotItem);
			}
		}
		SortGearList(m_equippedGearList);
		SortGearList(m_invenGearList);
		CreateGearList(m_equippedGearList, m_trnfRightDisplay.Find("Equipped/Mask/Board"));
		CreateGearList(m_invenGearList, m_trnfRightDisplay.Find("Inventory/Mask/Board"));
	}

	/// <summary>
	/// Orders by GearType ascending; within a type, the higher combined key comes first, and then
	/// the higher GearId. Tier 3, grade 2, enchant 5, elemental 1 gives 320501, which sorts before
	/// tier 3, grade 1, enchant 9 at 310900. The weights keep the fields apart only while enchant
	/// and elemental levels stay below 100 and grade below 10.
	/// </summary>
	private void SortGearList(List<HeroGear> gearList)
	{
		gearList.Sort(delegate(HeroGear gear1, HeroGear gear2)
		{
			if (gear1.GearType < gear2.GearType)
			{
				return -1;
			}
			if (gear1.GearType == gear2.GearType)
			{
				uint gearOneValue = 0u;
				uint gearTwoValue = 0u;
				gearOneValue += (uint)(gear1.Tier * 100000);
				gearOneValue += (uint)(gear1.Grade * 10000);
				gearOneValue += (uint)(gear1.EnchantLevel * 100);
				gearOneValue += (uint)(gear1.ElementalLevel * 1);
				gearTwoValue += (uint)(gear2.Tier * 100000);
				gearTwoValue += (uint)(gear2.Grade * 10000);
				gearTwoValue += (uint)(gear2.EnchantLevel * 100);
				gearTwoValue += (uint)(gear2.ElementalLevel * 1);
				if (gearOneValue < gearTwoValue)
				{
					return 1;
				}
				if (gearOneValue == gearTwoValue)
				{
					if (gear1.GearId < gear2.GearId)
					{
						return 1;
					}
					if (gear1.GearId == gear2.GearId)
					{
						return 0;
					}
					return -1;
				}
				return -1;
			}
			return 1;
		});
	}

	/// <summary>
	/// Adds one row per gear under trnfParent, stretched to the parent with zero offsets and unit
	/// scale, and fills its Slot and Tab children. Existing rows are not removed.
	/// </summary>
	private void CreateGearList(List<HeroGear> gearList, Transform trnfParent)
	{
		if (m_objRefineryItem == null)
		{
			m_objRefineryItem = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "RefineryItem");
		}
		for (int i = 0; i < gearList.Count; i++)
		{
			GameObject objSlot = UnityEngine.Object.Instantiate(m_objRefineryItem);
			RectTransform rect = objSlot.GetComponent<RectTransform>();
			rect.SetParent(trnfParent);
			rect.anchoredPosition3D = Vector3.zero;
			rect.offsetMin = Vector2.zero;
			rect.offsetMax = Vector2.zero;
			rect.localScale = Vector3.one;
			rect.localRotation = Quaternion.Euler(Vector3.zero);
			AssembleGearSlot(objSlot.transform.Find("Slot"), gearList[i]);
			AssembleGearTab(objSlot.transform.Find("Tab"), gearList[i]);
		}
	}

	/// <summary>
	/// Adds an empty row at the end of the board; RefreshGear fills it afterwards by child index.
	/// </summary>
	private void CreateGear(Transform trnfParent)
	{
		if (m_objRefineryItem == null)
		{
			m_objRefineryItem = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "RefineryItem");
		}
		GameObject objSlot = UnityEngine.Object.Instantiate(m_objRefineryItem);
		RectTransform rect = objSlot.GetComponent<RectTransform>();
		rect.SetParent(trnfParent);
		rect.anchoredPosition3D = Vector3.zero;
		rect.offsetMin = Vector2.zero;
		rect.offsetMax = Vector2.zero;
		rect.localScale = Vector3.one;
		rect.localRotation = Quaternion.Euler(Vector3.zero);
	}

	/// <summary>
	/// The marker is moved out first because it may sit under one of these rows and would be
	/// destroyed with it. Destroy takes effect at the end of the frame, so childCount stays fixed
	/// during the loop.
	/// </summary>
	private void DestroyGear(Transform trnfBoard)
	{
		m_trnfSelectMark.gameObject.SetActive(false);
		m_trnfSelectMark.SetParent(m_trnfRightDisplay);
		for (int i = 0; i < trnfBoard.childCount; i++)
		{
			UnityEngine.Object.Destroy(trnfBoard.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Rebuilds both lists after a server result and reuses the rows already on each board. Rows
	/// beyond the list length are hidden, and new rows are added when the list grew. Unlike
	/// FindGear, this inventory pass keeps unidentified gear; both filter passes hide those rows
	/// later.
	/// </summary>
	private void RefreshGear()
	{
		m_equippedGearList.Clear();
		for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++)
		{
			m_equippedGearList.Add(Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear);
		}
		m_invenGearList.Clear();
		for (int j = 0; j < Config.instance.SelectedPlayCharacter.InventoryList.Count; j++)
		{
			if (Config.instance.SelectedPlayCharacter.InventoryList[j].SlotItemType == 1)
			{
				m_invenGearList.Add((HeroGear)Config.instance.SelectedPlayCharacter.InventoryList[j].SlotItem);
			}
		}
		SortGearList(m_equippedGearList);
		SortGearList(m_invenGearList);
		Transform trnfBoard = m_trnfRightDisplay.Find("Equipped/Mask/Board");
		for (int k = 0; k < trnfBoard.childCount; k++)
		{
			if (k < m_equippedGearList.Count)
			{
				AssembleGearSlot(trnfBoard.GetChild(k).Find("Slot"), m_equippedGearList[k]);
				AssembleGearTab(trnfBoard.GetChild(k).Find("Tab"), m_equippedGearList[k]);
			}
			else
			{
				// Hidden rows stay hidden until a filter pass reactivates them through
				// DraftActiveRefineryGear.
				trnfBoard.GetChild(k).gameObject.SetActive(false);
			}
		}
		if (trnfBoard.childCount < m_equippedGearList.Count)
		{
			for (int l = trnfBoard.childCount; l < m_equippedGearList.Count; l++)
			{
				CreateGear(trnfBoard);
				AssembleGearSlot(trnfBoard.GetChild(l).Find("Slot"), m_equippedGearList[l]);
				AssembleGearTab(trnfBoard.GetChild(l).Find("Tab"), m_equippedGearList[l]);
			}
		}
		trnfBoard = m_trnfRightDisplay.Find("Inventory/Mask/Board");
		for (int m = 0; m < trnfBoard.childCount; m++)
		{
			if (m < m_invenGearList.Count)
			{
				AssembleGearSlot(trnfBoard.GetChild(m).Find("Slot"), m_invenGearList[m]);
				AssembleGearTab(trnfBoard.GetChild(m).Find("Tab"), m_invenGearList[m]);
			}
			else
			{
				trnfBoard.GetChild(m).gameObject.SetActive(false);
			}
		}
		if (trnfBoard.childCount >= m_invenGearList.Count)
		{
			return;
		}
		for (int n = trnfBoard.childCount; n < m_invenGearList.Count; n++)
		{
			CreateGear(trnfBoard);
			AssembleGearSlot(trnfBoard.GetChild(n).Find("Slot"), m_invenGearList[n]);
			AssembleGearTab(trnfBoard.GetChild(n).Find("Tab"), m_invenGearList[n]);
		}
	}

	/// <summary>
	/// Shows the scroll view for m_nInventoryIndex, scrolled to the top, then hides rows the
	/// current panel cannot use and gives the others click handlers. With m_bIsDirect set, it also
	/// finds the preselected gear, selects it and scrolls to it.
	/// </summary>
	private void FirstFilterGear()
	{
		RectTransform trnfBoard = null;
		if (m_nInventoryIndex == 0)
		{
			m_trnfRightDisplay.Find("Inventory").gameObject.SetActive(false);
			m_trnfRightDisplay.Find("Equipped").gameObject.SetActive(true);
			trnfBoard = m_trnfNowBoard;
			m_trnfRightDisplay.Find("Equipped").GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
		}
		else if (m_nInventoryIndex == 1)
		{
			m_trnfRightDisplay.Find("Equipped").gameObject.SetActive(false);
			m_trnfRightDisplay.Find("Inventory").gameObject.SetActive(true);
			trnfBoard = m_trnfNowBoard;
			m_trnfRightDisplay.Find("Inventory").GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
		}
		switch (m_nDisplayIndex)
		{
		case 0:
			// Compose does not list equipped gear: index 0 becomes 1, the Inventory view is shown
			// and the pass runs again. m_nowGearList and m_trnfNowBoard stay as the caller set
			// them.
			if (m_nInventoryIndex == 0)
			{
				m_nInventoryIndex = 1;
				FirstFilterGear();
				break;
			}
			for (int k = 0; k < m_nowGearList.Count; k++)
			{
				// Compose rejects gear types above 500 and gear at or above MAX_TIER.
				if (m_nowGearList[k].GearType > 500 || m_nowGearList[k].Tier >= MAX_TIER)
				{
					trnfBoard.GetChild(k).gameObject.SetActive(false);
					continue;
				}
				int j = k;
				DraftActiveRefineryGear(trnfBoard.GetChild(j), j);
			}
			break;
		case 1:
			for (int i = 0; i < m_nowGearList.Count; i++)
			{
				// Transcend rejects gear types above 400 and gear already at grade 5 or higher.
				if (m_nowGearList[i].GearType > 400 || m_nowGearList[i].Grade >= 5)
				{
					trnfBoard.GetChild(i).gameObject.SetActive(false);
					continue;
				}
				int j = i;
				DraftActiveRefineryGear(trnfBoard.GetChild(j), j);
			}
			break;
		}
		for (int l = 0; l < m_nowGearList.Count; l++)
		{
			if (!m_nowGearList[l].Identified)
			{
				trnfBoard.GetChild(l).gameObject.SetActive(false);
			}
		}
		// A preselected gear that this panel would hide ends direct mode. For transcend that
		// includes GearType / 100 above 3, so type 412 gives 4 and is dropped.
		if (m_bIsDirect)
		{
			if (m_nDisplayIndex == 0)
			{
				if (!m_selectedGear.Identified || m_selectedGear.Tier >= MAX_TIER)
				{
					m_bIsDirect = false;
				}
			}
			else if (m_nDisplayIndex == 1 && (!m_selectedGear.Identified || m_selectedGear.Grade >= 5 || m_selectedGear.GearType / 100 > 3))
			{
				m_bIsDirect = false;
			}
		}
		if (!m_bIsDirect)
		{
			return;
		}
		// Counts the hidden rows that come before the selected gear. The search stops at the first
		// AccountHeroGearId match, so nOffsetCount only covers rows above it.
		int nOffsetCount = 0;
		for (int m = 0; m < m_nowGearList.Count; m++)
		{
			if (!trnfBoard.GetChild(m).gameObject.activeSelf)
			{
				nOffsetCount++;
			}
			if (m_nowGearList[m].AccountHeroGearId == m_selectedGear.AccountHeroGearId)
			{
				m_nSelectedItemIndex = m;
				break;
			}
		}
		// Selects the found row as if its tab were clicked. In compose this moves the flow on to
		// the sub-gear pass.
		ActivateTabEvent();
		// Scrolls the board so the directly selected gear sits in view. Children hidden before it
		// are counted in nOffsetCount and subtracted to get its position among visible children. The
		// normalized value runs from 1 at the top to 0 at the bottom. For example, a child at y =
		// -300 on a 1200-high board with 100-high rows gives 1 - 300/1100, about 0.73.
		trnfBoard.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f - Mathf.Abs(trnfBoard.GetChild(m_nSelectedItemIndex - nOffsetCount).GetComponent<RectTransform>().anchoredPosition.y) / (trnfBoard.GetComponent<RectTransform>().rect.height - trnfBoard.GetChild(m_nSelectedItemIndex).GetComponent<RectTransform>().rect.height);
		// Cleared so later refreshes neither scroll back nor keep the selection.
		m_bIsDirect = false;
	}

	/// <summary>
	/// Lists sub-gear candidates for compose from the inventory view. Class gear, with CharacterId
	/// above 0, must match the main gear's tier, grade, gear type and character; other gear must
	/// match GearId and grade exactly. Gear already in any slot and unidentified gear are hidden.
	/// </summary>
	private void SecondFilterGear()
	{
		RectTransform trnfBoard = null;
		m_trnfRightDisplay.Find("Equipped").gameObject.SetActive(false);
		m_trnfRightDisplay.Find("Inventory").gameObject.SetActive(true);
		trnfBoard = m_trnfNowBoard;
		m_trnfRightDisplay.Find("Inventory").GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
		for (int i = 0; i < m_nowGearList.Count; i++)
		{
			if (m_nowGearList[i].CharacterId > 0)
			{
				if (m_nowGearList[i].Tier != m_selectedGear.Tier || m_nowGearList[i].Grade != m_selectedGear.Grade || m_nowGearList[i].GearType != m_selectedGear.GearType || m_nowGearList[i].CharacterId != m_selectedGear.CharacterId || !m_nowGearList[i].Identified)
				{
					trnfBoard.GetChild(i).gameObject.SetActive(false);
				}
				else if (m_nowGearList[i] == m_selectedGear || m_nowGearList[i] == m_subGear1 || m_nowGearList[i] == m_subGear2)
				{
					trnfBoard.GetChild(i).gameObject.SetActive(false);
				}
				else
				{
					int j = i;
					DraftActiveRefineryGear(trnfBoard.GetChild(j), j);
				}
			}
			else if (m_nowGearList[i].GearId != m_selectedGear.GearId || m_nowGearList[i].Grade != m_selectedGear.Grade || !m_nowGearList[i].Identified)
			{
				trnfBoard.GetChild(i).gameObject.SetActive(false);
			}
			else if (m_nowGearList[i] == m_selectedGear || m_nowGearList[i] == m_subGear1 || m_nowGearList[i] == m_subGear2)
			{
				trnfBoard.GetChild(i).gameObject.SetActive(false);
			}
			else
			{
				int j = i;
				DraftActiveRefineryGear(trnfBoard.GetChild(j), j);
			}
		}
		if (m_bAutoFusion)
		{
			// Auto-fusion scans from the end and clicks the first match's tab. That click fills a
			// sub slot, and ExtraWorkCompose's ActivateInventory runs this pass again, which fills
			// the second slot the same way. If entries 7 and 9 match, 9 is taken first and 7
			// second.
			int nIndex = m_nowGearList.Count - 1;
			while (nIndex >= 0)
			{
				bool bMatch = false;
				if (!(m_nowGearList[nIndex].CharacterId > 0))
				{
					bMatch = m_nowGearList[nIndex].GearId == m_selectedGear.GearId && m_nowGearList[nIndex].Grade == m_selectedGear.Grade;
				}
				else if (m_nowGearList[nIndex].Tier == m_selectedGear.Tier && m_nowGearList[nIndex].Grade == m_selectedGear.Grade && m_nowGearList[nIndex].GearType == m_selectedGear.GearType && m_nowGearList[nIndex].CharacterId == m_selectedGear.CharacterId)
				{
					bMatch = true;
				}
				if (!bMatch || !m_nowGearList[nIndex].Identified || m_nowGearList[nIndex] == m_selectedGear || m_nowGearList[nIndex] == m_subGear1 || m_nowGearList[nIndex] == m_subGear2)
				{
					nIndex--;
					continue;
				}
				// Invoking the tab's onClick runs the DraftActiveRefineryGear handler, which also
				// sets m_nSelectedItemIndex.
				trnfBoard.GetChild(nIndex).Find("Tab").GetComponent<Button>().onClick.Invoke();
				break;
			}
		}
		for (int k = 0; k < m_nowGearList.Count; k++)
		{
			if (!m_nowGearList[k].Identified)
			{
				trnfBoard.GetChild(k).gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Reactivates one row and binds it to list index nListIndex, which each closure captures. The
	/// Slot opens an info popup with an apply button; the Tab selects directly, filling the main
	/// gear in phase 1 and the first empty sub slot in phase 2.
	/// </summary>
	private void DraftActiveRefineryGear(Transform trnfGear, int nListIndex)
	{
		m_trnfSelectMark.gameObject.SetActive(false);
		trnfGear.gameObject.SetActive(true);
		trnfGear.Find("Slot").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfGear.Find("Slot").GetComponent<Button>().onClick.AddListener(delegate
		{
			m_nSelectedItemIndex = nListIndex;
			OpenGearPopup(m_nowGearList[nListIndex], bPreview: false);
			PlaySound("BTN");
		});
		trnfGear.Find("Tab").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfGear.Find("Tab").GetComponent<Button>().onClick.AddListener(delegate
		{
			if (m_nFilterPhase == 1)
			{
				m_selectedGear = m_nowGearList[nListIndex];
			}
			else if (m_nFilterPhase == 2)
			{
				if (m_subGear1 == null)
				{
					m_subGear1 = m_nowGearList[nListIndex];
				}
				else
				{
					m_subGear2 = m_nowGearList[nListIndex];
				}
			}
			m_nSelectedItemIndex = nListIndex;
			ActivateTabEvent();
			PlaySound("BTN");
		});
	}

	/// <summary>
	/// Called when an inventory toggle turns on. It finds the toggle under the current panel's
	/// group, points m_nowGearList and m_trnfNowBoard at the chosen list, then runs the pass for
	/// m_nFilterPhase; phase 2 needs m_selectedGear.
	/// </summary>
	public void OnChangeInventoryToggleValue(int nInventory)
	{
		Toggle toggle = m_trnfRightDisplay.Find("Toggles" + m_nDisplayIndex + "/Toggle" + nInventory).GetComponent<Toggle>();
		ChangeInventoryToggleLabel(toggle);
		m_nInventoryIndex = nInventory;
		switch (nInventory)
		{
		case 0:
			m_nowGearList = m_equippedGearList;
			m_trnfNowBoard = m_trnfRightDisplay.Find("Equipped/Mask/Board").GetComponent<RectTransform>();
			break;
		case 1:
			m_nowGearList = m_invenGearList;
			m_trnfNowBoard = m_trnfRightDisplay.Find("Inventory/Mask/Board").GetComponent<RectTransform>();
			break;
		}
		switch (m_nFilterPhase)
		{
		case 1:
			FirstFilterGear();
			break;
		case 2:
			SecondFilterGear();
			break;
		}
	}

	public void OffChangeInventoryToggleValue(int nInventory)
	{
		Toggle toggle = m_trnfRightDisplay.Find("Toggles" + m_nDisplayIndex + "/Toggle" + nInventory).GetComponent<Toggle>();
		ChangeInventoryToggleLabel(toggle);
	}

	/// <summary>
	/// Only the color and outline change here; unlike the left toggles, the font size stays.
	/// </summary>
	public void ChangeInventoryToggleLabel(Toggle toggle)
	{
		Text txtLabel = toggle.transform.Find("Label").GetComponent<Text>();
		if (toggle.isOn)
		{
			txtLabel.color = new Color32(109, 60, 30, byte.MaxValue);
			txtLabel.GetComponent<Outline>().enabled = true;
		}
		else
		{
			txtLabel.color = new Color32(247, 215, 146, byte.MaxValue);
			txtLabel.GetComponent<Outline>().enabled = false;
		}
	}

	/// <summary>
	/// Shows only the current panel's toggle group. All its toggles go off first, so turning the
	/// chosen one on is always a real change and fires the filter pass even when that toggle was
	/// already on.
	/// </summary>
	private void ActivateInventory()
	{
		for (int i = 0; i < m_trnfDisplay.Length; i++)
		{
			if (i == m_nDisplayIndex)
			{
				SetAllToggleOff(m_trnfRightDisplay.Find("Toggles" + i));
				m_trnfRightDisplay.Find("Toggles" + i + "/Toggle" + m_nInventoryIndex).GetComponent<Toggle>().isOn = true;
				m_trnfRightDisplay.Find("Toggles" + i).gameObject.SetActive(true);
			}
			else
			{
				m_trnfRightDisplay.Find("Toggles" + i).gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Moves the marker onto the selected row, 6 units right, then clears the cost, held-count and
	/// shortage fields before the panel-specific step fills them again. m_trnfNowBoard must be set
	/// and m_nSelectedItemIndex must be a valid child index.
	/// </summary>
	private void ActivateTabEvent()
	{
		m_trnfSelectMark.SetParent(m_trnfNowBoard.GetChild(m_nSelectedItemIndex).Find("Tab"));
		m_trnfSelectMark.anchoredPosition3D = Vector3.right * 6f;
		m_trnfSelectMark.localScale = Vector3.one;
		if (!m_trnfSelectMark.gameObject.activeSelf)
		{
			m_trnfSelectMark.gameObject.SetActive(true);
		}
		m_nRequireResourceCount1 = 0;
		m_nRequireResourceCount2 = 0;
		m_nOwnResourceCount1 = 0;
		m_nOwnResourceCount2 = 0;
		m_nOwnWealth = 0L;
		m_nUnownResourceCount1 = 0;
		m_nUnownResourceCount2 = 0;
		m_nUnownWealth = 0L;
		m_bShortageResource1 = false;
		m_bShortageResource2 = false;
		m_bShortageWealth = false;
		m_nResourceId1 = 0;
		m_nResourceId2 = 0;
		switch (m_nDisplayIndex)
		{
		case 0:
			if (m_nFilterPhase == 1)
			{
				ActivateCompose();
			}
			else if (m_nFilterPhase == 2)
			{
				ExtraWorkCompose();
			}
			break;
		case 1:
			ActivateTranscend();
			break;
		}
	}

	/// <summary>
	/// Shows the chosen main gear and its magic powder cost, taken from the recipe for the next
	/// tier. Gear reaching here is below MAX_TIER because the first pass hides the rest. It ends by
	/// moving to phase 2 and refreshing the inventory toggle, which starts the sub-gear pass.
	/// </summary>
	private void ActivateCompose()
	{
		GearComposeRecipe gearComposeRecipe = Config.instance.GearComposeRecipeList.Find((GearComposeRecipe item) => item.Tier == m_selectedGear.Tier + 1);
		m_nRequireWealth = gearComposeRecipe.MagicPowder;
		m_nOwnWealth = Config.instance.SelectedPlayCharacter.MagicPowder;
		m_nUnownWealth = 0L;
		Transform trnf = m_trnfDisplay[0].Find("SlotTopCenter");
		AssembleGearSlot(trnf, m_selectedGear);
		BlessedCheck();
		Debug.Log("ActivateCompose : " + m_selectedGear.AccountHeroGearId + ":" + m_selectedGear.GearId);
		trnf.Find("ImageArrow").gameObject.SetActive(false);
		trnf.Find("ButtonDelete").gameObject.SetActive(true);
		trnf.Find("TextMain").gameObject.SetActive(false);
		trnf = m_trnfDisplay[0].Find("SlotBotLeft");
		trnf.Find("ImageNoItem").gameObject.SetActive(true);
		trnf.Find("TextSub").gameObject.SetActive(false);
		trnf.Find("ButtonDelete").gameObject.SetActive(false);
		trnf.Find("ImageArrow").gameObject.SetActive(true);
		trnf = m_trnfDisplay[0].Find("SlotBotRight");
		trnf.Find("ImageNoItem").gameObject.SetActive(true);
		trnf.Find("TextSub").gameObject.SetActive(false);
		trnf.Find("ButtonDelete").gameObject.SetActive(false);
		trnf = m_trnfDisplay[0].Find("ImageBotLeftBg");
		// The format groups digits with commas, so 12345 shows as 12,345; the text turns red when
		// held powder is below the cost.
		trnf.Find("TextValue").GetComponent<Text>().text = m_nRequireWealth.ToString("###,###,##0");
		ChangeTextColorTroughCompare(m_nOwnWealth + m_nUnownWealth, m_nRequireWealth, trnf.Find("TextValue").GetComponent<Text>());
		m_nFilterPhase = 2;
		ActivateInventory();
	}

	/// <summary>
	/// Updates the compose panel from the sub-gear state. With no sub gear it returns to phase 1.
	/// With only the first it fills the left slot and points the arrow at the right slot. With both
	/// it fills both, stops auto-fusion and previews the result. When only m_subGear2 is set, none
	/// of these branches runs.
	/// </summary>
	private void ExtraWorkCompose()
	{
		Transform trnf = m_trnfDisplay[0].Find("SlotBotRight");
		if (m_subGear1 == null && m_subGear2 == null)
		{
			m_nFilterPhase = 1;
			ActivateInventory();
			return;
		}
		if (m_subGear1 != null && m_subGear2 == null)
		{
			trnf = m_trnfDisplay[0].Find("SlotBotLeft");
			AssembleGearSlot(trnf, m_subGear1);
			BlessedCheck();
			trnf.Find("ImageArrow").gameObject.SetActive(false);
			trnf.Find("ButtonDelete").gameObject.SetActive(true);
			trnf.Find("TextSub").gameObject.SetActive(false);
			trnf.Find("ImageNoItem").gameObject.SetActive(false);
			m_trnfDisplay[0].Find("SlotBotRight/ImageArrow").gameObject.SetActive(true);
			ActivateInventory();
			Debug.Log(m_subGear1 + "m_subGear1");
			return;
		}
		if (m_subGear1 != null && m_subGear2 != null)
		{
			m_bAutoFusion = false;
			trnf = m_trnfDisplay[0].Find("SlotBotLeft");
			AssembleGearSlot(trnf, m_subGear1);
			trnf.Find("ImageArrow").gameObject.SetActive(false);
			trnf.Find("ButtonDelete").gameObject.SetActive(true);
			trnf.Find("TextSub").gameObject.SetActive(false);
			trnf.Find("ImageNoItem").gameObject.SetActive(false);
			trnf = m_trnfDisplay[0].Find("SlotBotRight");
			AssembleGearSlot(trnf, m_subGear2);
			trnf.Find("ImageArrow").gameObject.SetActive(false);
			trnf.Find("ButtonDelete").gameObject.SetActive(true);
			trnf.Find("TextSub").gameObject.SetActive(false);
			trnf.Find("ImageNoItem").gameObject.SetActive(false);
			ActivateInventory();
			int gearId = m_selectedGear.GearId;
			// heroGear is the same object as m_selectedGear, so the preview temporarily writes
			// NextTierGearId into the selected gear, draws the middle slot and restores the saved
			// id.
			HeroGear heroGear = m_selectedGear;
			trnf = m_trnfDisplay[0].Find("SlotMidCenter");
			heroGear.GearId = m_selectedGear.NextTierGearId;
			AssembleGearSlot(trnf, heroGear);
			// Runs after AssembleGearSlot so its rule wins: the middle effect stays on only when
			// all three gears are blessed.
			BlessedCheck();
			m_selectedGear.GearId = gearId;
			if (m_subGear1.Owned || m_subGear2.Owned)
			{
				// The result slot shows a lock when either sub gear has its Owned flag set.
				trnf.Find("ImageLock").gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Counts the blessed gears among the three slots and shows the matching compose rate. Integer
	/// division turns a config rate of 2550 into 25. The middle effect is hidden unless all three
	/// are blessed.
	/// </summary>
	private void BlessedCheck()
	{
		Transform trnfSlotMidCenter = m_trnfDisplay[0].Find("SlotMidCenter");
		Transform trnfBotRightBg = m_trnfDisplay[0].Find("ImageBotRightBg");
		blessChackCount = 0;
		if (m_selectedGear != null && GetIsBlessed(m_selectedGear))
		{
			blessChackCount++;
		}
		if (m_subGear1 != null && GetIsBlessed(m_subGear1))
		{
			blessChackCount++;
		}
		if (m_subGear2 != null && GetIsBlessed(m_subGear2))
		{
			blessChackCount++;
		}
		if (blessChackCount != 3)
		{
			trnfSlotMidCenter.Find("ImageEffect").gameObject.SetActive(false);
		}
		switch (blessChackCount)
		{
		case 0:
			trnfBotRightBg.Find("TextValue").GetComponent<Text>().text = "0%";
			break;
		case 1:
			trnfBotRightBg.Find("TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_071"], (Config.instance.GameConfig.GearComposeBlessRate1 / 100).ToString());
			break;
		case 2:
			trnfBotRightBg.Find("TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_071"], (Config.instance.GameConfig.GearComposeBlessRate2 / 100).ToString());
			break;
		case 3:
			trnfBotRightBg.Find("TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_071"], (Config.instance.GameConfig.GearComposeBlessRate3 / 100).ToString());
			break;
		}
	}

	/// <summary>
	/// Fills the transcend panel from the recipe for the next grade. Gold comes from OwnGold and
	/// Gold, and resources from owned and unowned inventory counts. Both slots show the gear, and
	/// the right slot takes the recipe grade's frame and effect. The success rate is shown in whole
	/// units, so 3000 becomes 30, and a VIP bonus is appended in green when the character's VIP
	/// level is above 0.
	/// </summary>
	private void ActivateTranscend()
	{
		GearTranscendRecipe recipe = Config.instance.GearTranscendRecipeList.Find((GearTranscendRecipe item) => item.Grade == m_selectedGear.Grade + 1);
		Transform trnf = m_trnfDisplay[1].Find("SlotTopLeft");
		int num = 0;
		int num2 = 0;
		int nSuccessRate = recipe.SuccessRate / 100;
		m_nRequireWealth = recipe.Gold;
		m_nRequireResourceCount1 = recipe.ShineOrichalcumCount;
		m_nRequireResourceCount2 = recipe.JewelCount;
		m_nOwnResourceCount1 = CatchOwnedResourceCount(recipe.ShineOrichalcumId);
		m_nOwnResourceCount2 = CatchOwnedResourceCount(recipe.JewelId);
		m_nOwnWealth = Config.instance.SelectedPlayCharacter.OwnGold;
		m_nUnownResourceCount1 = CatchUnownedResourceCount(recipe.ShineOrichalcumId);
		m_nUnownResourceCount2 = CatchUnownedResourceCount(recipe.JewelId);
		m_nUnownWealth = Config.instance.SelectedPlayCharacter.Gold;
		m_nResourceId1 = recipe.ShineOrichalcumId;
		m_nResourceId2 = recipe.JewelId;
		num = m_nOwnResourceCount1 + m_nUnownResourceCount1;
		num2 = m_nOwnResourceCount2 + m_nUnownResourceCount2;
		AssembleGearSlot(trnf, m_selectedGear);
		if (m_selectedGear.EnchantLevel > 0)
		{
			trnf.Find("TextValue").gameObject.SetActive(true);
		}
		else
		{
			trnf.Find("TextValue").gameObject.SetActive(false);
		}
		trnf.Find("ImageArrow").gameObject.SetActive(false);
		trnf = m_trnfDisplay[1].Find("SlotTopRight");
		AssembleGearSlot(trnf, m_selectedGear);
		if (m_selectedGear.EnchantLevel > 0)
		{
			trnf.Find("TextValue").gameObject.SetActive(true);
		}
		else
		{
			trnf.Find("TextValue").gameObject.SetActive(false);
		}
		trnf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + recipe.Grade.ToString("D2"));
		trnf.Find("ImageEffect").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + recipe.Grade.ToString("D2"));
		trnf = m_trnfDisplay[1].Find("TextUpBP");
		trnf.GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_079"], m_selectedGear.BattlePoint.ToString("#,###,##0"));
		trnf.gameObject.SetActive(true);
		trnf = m_trnfDisplay[1].Find("ImageMidBg");
		trnf.Find("TextDescription").gameObject.SetActive(false);
		trnf.Find("Resource").gameObject.SetActive(true);
		trnf = m_trnfDisplay[1].Find("ImageMidBg/Resource");
		// Resource 1 turns red when owned plus unowned is below the requirement.
		if (num < m_nRequireResourceCount1)
		{
			trnf.Find("SlotLeft/TextCount").GetComponent<Text>().text = CoverColorToString(8, string.Format(Config.instance.Dic["A05_TXT_082"], num, m_nRequireResourceCount1));
		}
		else
		{
			trnf.Find("SlotLeft/TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_082"], num, m_nRequireResourceCount1);
		}
		AssembleResourceSlot(trnf.Find("SlotRight"), num2, recipe.JewelCount, Config.instance.ItemList.Find((Item item) => item.ItemId == recipe.JewelId).Name, recipe.JewelId);
		trnf = m_trnfDisplay[1].Find("ImageBotLeftBg");
		trnf.Find("TextValue").GetComponent<Text>().text = m_nRequireWealth.ToString("###,###,##0");
		ChangeTextColorTroughCompare(m_nOwnWealth + m_nUnownWealth, m_nRequireWealth, trnf.Find("TextValue").GetComponent<Text>());
		trnf = m_trnfDisplay[1].Find("ImageBotRightBg");
		trnf.Find("TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_077"], nSuccessRate.ToString());
		if (Config.instance.SelectedPlayCharacter.VIPLevel > 0)
		{
			int nAdditionalRate = Config.instance.SelectedPlayCharacter.GetMyVIPLevel().AdditionalEnchantSuccessRate / 100;
			trnf.Find("TextValue").GetComponent<Text>().text += CoverColorToString(6, string.Format(Config.instance.Dic["A05_TXT_078"], nAdditionalRate));
		}
	}

	private void UseOwnedItem()
	{
		m_bUseOwned = true;
	}

	private void NotUseOwnedItem()
	{
		m_bUseOwned = false;
	}

	/// <summary>
	/// Builds the alert queue. Code 1 is added when owned items are used and owned stock alone is
	/// short while the total covers the need; with need 5, owned 3 and unowned 4, 7 &gt; 5 and 5
	/// &gt; 3, so code 1 is queued. An exactly equal total does not qualify. Nothing further is
	/// checked when the main gear is already Owned.
	/// </summary>
	private void SetAlertCode()
	{
		m_nAlertCodeList.Clear();
		long num = 0L;
		int num2 = 0;
		if (m_bUseOwned)
		{
			num = m_nOwnResourceCount1 + m_nUnownResourceCount1;
			if (num > m_nRequireResourceCount1 && m_nRequireResourceCount1 > m_nOwnResourceCount1)
			{
				num2 = 1;
				Debug.Log("Shortage Own Resource1");
			}
			num = 0L;
			num = m_nOwnResourceCount2 + m_nUnownResourceCount2;
			if (num > m_nRequireResourceCount2 && m_nRequireResourceCount2 > m_nOwnResourceCount2)
			{
				num2 = 1;
				Debug.Log("Shortage Own Resource2");
			}
			num = 0L;
			num = m_nOwnWealth + m_nUnownWealth;
			if (num > m_nRequireWealth && m_nRequireWealth > m_nOwnWealth)
			{
				num2 = 1;
				Debug.Log("Shortage Own Wealth");
			}
			if (num2 != 0)
			{
				m_nAlertCodeList.Add(num2);
			}
		}
		if (m_selectedGear.Owned)
		{
			return;
		}
		num2 = 0;
		// Code 2 is set when owned items are used and any owned resource is held, or otherwise
		// when unowned stock alone is short but the total suffices, or when the checked assistant
		// item has owned copies. It is queued only inside the assistant-item check, so with
		// TempAssistantItemId at 0 nothing beyond code 1 is added.
		if (m_bUseOwned)
		{
			if (m_nOwnResourceCount1 + m_nOwnResourceCount2 > 0)
			{
				num2 = 2;
			}
		}
		else
		{
			num = 0L;
			num = m_nOwnResourceCount1 + m_nUnownResourceCount1;
			if (num > m_nRequireResourceCount1 && m_nRequireResourceCount1 > m_nUnownResourceCount1)
			{
				num2 = 2;
			}
			num = 0L;
			num = m_nOwnResourceCount2 + m_nUnownResourceCount2;
			if (num > m_nRequireResourceCount2 && m_nRequireResourceCount2 > m_nUnownResourceCount2)
			{
				num2 = 2;
			}
			num = 0L;
			num = m_nOwnWealth + m_nUnownWealth;
			if (num > m_nRequireWealth && m_nRequireWealth > m_nUnownWealth)
			{
				num2 = 2;
			}
		}
		if (TempAssistantItemId != 0)
		{
			if (m_nOwnAssistantItem + m_nUnownAssistantItem > 0 && m_nOwnAssistantItem > 0)
			{
				num2 = 2;
			}
			if (num2 != 0)
			{
				m_nAlertCodeList.Add(num2);
			}
		}
	}

	/// <summary>
	/// Compares the total held against the requirement for type 1 (resource 1), 2 (resource 2) or 3
	/// (wealth) and sets or clears the matching shortage flag. Other types change nothing.
	/// </summary>
	private void CheckEnoughResource(int nResourceType)
	{
		long num = 0L;
		long num2 = 0L;
		switch (nResourceType)
		{
		case 1:
			num = m_nOwnResourceCount1 + m_nUnownResourceCount1;
			num2 = m_nRequireResourceCount1;
			break;
		case 2:
			num = m_nOwnResourceCount2 + m_nUnownResourceCount2;
			num2 = m_nRequireResourceCount2;
			break;
		case 3:
			num = m_nOwnWealth + m_nUnownWealth;
			num2 = m_nRequireWealth;
			break;
		}
		if (num < num2)
		{
			switch (nResourceType)
			{
			case 1:
				m_bShortageResource1 = true;
				break;
			case 2:
				m_bShortageResource2 = true;
				break;
			case 3:
				m_bShortageWealth = true;
				break;
			}
		}
		else
		{
			switch (nResourceType)
			{
			case 1:
				m_bShortageResource1 = false;
				break;
			case 2:
				m_bShortageResource2 = false;
				break;
			case 3:
				m_bShortageWealth = false;
				break;
			}
		}
	}

	/// <summary>
	/// Opens compose with a given gear preselected. CheckContain stores the gear, and only
	/// inventory gear (result 1) goes on. If compose is already shown the list is refiltered at
	/// once; otherwise turning Toggle0 on opens it. m_selectedGear must be non-null here, because
	/// the log reads it before the index check.
	/// </summary>
	public void ShortCutCompose(string sAccountHeroGearId)
	{
		int nIndex = CheckContain(sAccountHeroGearId, bSelection: true);
		Debug.Log("m_selectedGear.gearName : " + m_selectedGear.ItemName);
		if (nIndex == 1)
		{
			m_bIsDirect = true;
			m_nInventoryIndex = nIndex;
			if (m_nDisplayIndex == 0)
			{
				OnChangeInventoryToggleValue(m_nInventoryIndex);
				return;
			}
			Debug.Log("m_selectedGear.gearName : " + m_selectedGear.ItemName);
			base.transform.Find("Toggles/Toggle0").GetComponent<Toggle>().isOn = true;
		}
	}

	/// <summary>
	/// Opens transcend with a given gear preselected in direct mode, on the list CheckContain
	/// reports. When transcend is shown on the same list it reruns OnChangeLeftToggleValue; on the
	/// other list it switches that inventory toggle; otherwise it turns the hidden left Toggle1 on.
	/// </summary>
	public void ShortCutTranscend(string sAccountHeroGearId)
	{
		int nIndex = CheckContain(sAccountHeroGearId, bSelection: true);
		m_bIsDirect = true;
		if (m_nDisplayIndex == 1)
		{
			if (m_nInventoryIndex == nIndex)
			{
				OnChangeLeftToggleValue(m_nInventoryIndex);
				return;
			}
			m_nInventoryIndex = nIndex;
			m_trnfRightDisplay.Find("Toggles1/Toggle" + nIndex).GetComponent<Toggle>().isOn = true;
		}
		else
		{
			m_nInventoryIndex = nIndex;
			base.transform.Find("Toggles/Toggle1").GetComponent<Toggle>().isOn = true;
		}
	}

	/// <summary>
	/// Used by the rare-option button in the gear popup after that button has set m_selectedGear.
	/// </summary>
	public void ShortCutTranscend(bool isDirect)
	{
		m_bIsDirect = isDirect;
		base.transform.Find("Toggles/Toggle1").GetComponent<Toggle>().isOn = true;
	}

	/// <summary>
	/// Writes one server attribute into the selected gear. Type 1 targets base stats, type 2 the
	/// Opt stats and type 3 the Bless stats, and unknown ids are ignored. Values are truncated to
	/// int except the two speeds, so 12.9 becomes 12.
	/// </summary>
	private void UpdateSelectedGearAttribute(int nId, int nType, float nValue)
	{
		switch (nType)
		{
		case 1:
			switch (nId)
			{
			case 1:
				m_selectedGear.Strength = (int)nValue;
				break;
			case 2:
				m_selectedGear.Agility = (int)nValue;
				break;
			case 3:
				m_selectedGear.Intelligence = (int)nValue;
				break;
			case 4:
				m_selectedGear.Stamina = (int)nValue;
				break;
			case 5:
				m_selectedGear.MaxHp = (int)nValue;
				break;
			case 6:
				m_selectedGear.MaxMp = (int)nValue;
				break;
			case 7:
				m_selectedGear.PhysicalOffense = (int)nValue;
				break;
			case 8:
				m_selectedGear.MagicalOffense = (int)nValue;
				break;
			case 9:
				m_selectedGear.PhysicalDefense = (int)nValue;
				break;
			case 10:
				m_selectedGear.MagicalDefense = (int)nValue;
				break;
			case 11:
				m_selectedGear.Accuracy = (int)nValue;
				break;
			case 12:
				m_selectedGear.Dodge = (int)nValue;
				break;
			case 13:
				m_selectedGear.Critical = (int)nValue;
				break;
			case 14:
				m_selectedGear.Block = (int)nValue;
				break;
			case 15:
				m_selectedGear.AttackSpeed = nValue;
				break;
			case 16:
				m_selectedGear.MoveSpeed = nValue;
				break;
			case 17:
				m_selectedGear.PhysicalOffenseAmp = (int)nValue;
				break;
			case 18:
				m_selectedGear.MagicalOffenseAmp = (int)nValue;
				break;
			case 19:
				m_selectedGear.HpAmp = (int)nValue;
				break;
			case 29:
				m_selectedGear.PhysicalDefenseAmp = (int)nValue;
				break;
			case 30:
				m_selectedGear.MagicalDefenseAmp = (int)nValue;
				break;
			}
			break;
		case 2:
			switch (nId)
			{
			case 1:
				m_selectedGear.OptStrength = (int)nValue;
				break;
			case 2:
				m_selectedGear.OptAgility = (int)nValue;
				break;
			case 3:
				m_selectedGear.OptIntelligence = (int)nValue;
				break;
			case 4:
				m_selectedGear.OptStamina = (int)nValue;
				break;
			case 5:
				m_selectedGear.OptMaxHp = (int)nValue;
				break;
			case 6:
				m_selectedGear.OptMaxMp = (int)nValue;
				break;
			case 7:
				m_selectedGear.OptPhysicalOffense = (int)nValue;
				break;
			case 8:
				m_selectedGear.OptMagicalOffense = (int)nValue;
				break;
			case 9:
				m_selectedGear.OptPhysicalDefense = (int)nValue;
				break;
			case 10:
				m_selectedGear.OptMagicalDefense = (int)nValue;
				break;
			case 11:
				m_selectedGear.OptAccuracy = (int)nValue;
				break;
			case 12:
				m_selectedGear.OptDodge = (int)nValue;
				break;
			case 13:
				m_selectedGear.OptCritical = (int)nValue;
				break;
			case 14:
				m_selectedGear.OptBlock = (int)nValue;
				break;
			case 15:
				m_selectedGear.OptAttackSpeed = nValue;
				break;
			case 16:
				m_selectedGear.OptMoveSpeed = nValue;
				break;
			case 17:
				m_selectedGear.OptPhysicalOffenseAmp = (int)nValue;
				break;
			case 18:
				m_selectedGear.OptMagicalOffenseAmp = (int)nValue;
				break;
			case 19:
				m_selectedGear.OptHpAmp = (int)nValue;
				break;
			case 20:
				m_selectedGear.OptMpAmp = (int)nValue;
				break;
			case 21:
				m_selectedGear.OptHpPerSecond = (int)nValue;
				break;
			case 22:
				m_selectedGear.OptMpPerSecond = (int)nValue;
				break;
			case 23:
				m_selectedGear.OptHpPerHit = (int)nValue;
				break;
			case 24:
				m_selectedGear.OptMpPerHit = (int)nValue;
				break;
			case 25:
				m_selectedGear.OptAddDamage = (int)nValue;
				break;
			case 26:
				m_selectedGear.OptDamageReduction = (int)nValue;
				break;
			case 27:
				m_selectedGear.OptDamageReflex = (int)nValue;
				break;
			case 28:
				m_selectedGear.OptAllStat = (int)nValue;
				break;
			case 29:
				m_selectedGear.OptPhysicalDefenseAmp = (int)nValue;
				break;
			case 30:
				m_selectedGear.OptMagicalDefenseAmp = (int)nValue;
				break;
			}
			break;
		case 3:
			switch (nId)
			{
			case 1:
				m_selectedGear.BlessStrength = (int)nValue;
				break;
			case 2:
				m_selectedGear.BlessAgility = (int)nValue;
				break;
			case 3:
				m_selectedGear.BlessIntelligence = (int)nValue;
				break;
			case 4:
				m_selectedGear.BlessStamina = (int)nValue;
				break;
			case 13:
				m_selectedGear.BlessCritical = (int)nValue;
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Zeroes the selected gear's stats before a server result is applied, so any stat missing from
	/// the response ends at 0. The base Amp fields are not among them and keep their values.
	/// </summary>
	private void ReSetUpdateGearAttr()
	{
		float nResetValue = 0f;
		m_selectedGear.Strength = (int)nResetValue;
		m_selectedGear.Agility = (int)nResetValue;
		m_selectedGear.Intelligence = (int)nResetValue;
		m_selectedGear.Stamina = (int)nResetValue;
		m_selectedGear.MaxHp = (int)nResetValue;
		m_selectedGear.MaxMp = (int)nResetValue;
		m_selectedGear.PhysicalOffense = (int)nResetValue;
		m_selectedGear.MagicalOffense = (int)nResetValue;
		m_selectedGear.PhysicalDefense = (int)nResetValue;
		m_selectedGear.MagicalDefense = (int)nResetValue;
		m_selectedGear.Accuracy = (int)nResetValue;
		m_selectedGear.Dodge = (int)nResetValue;
		m_selectedGear.Critical = (int)nResetValue;
		m_selectedGear.Block = (int)nResetValue;
		m_selectedGear.AttackSpeed = nResetValue;
		m_selectedGear.MoveSpeed = nResetValue;
		m_selectedGear.OptStrength = (int)nResetValue;
		m_selectedGear.OptAgility = (int)nResetValue;
		m_selectedGear.OptIntelligence = (int)nResetValue;
		m_selectedGear.OptStamina = (int)nResetValue;
		m_selectedGear.OptMaxHp = (int)nResetValue;
		m_selectedGear.OptMaxMp = (int)nResetValue;
		m_selectedGear.OptPhysicalOffense = (int)nResetValue;
		m_selectedGear.OptMagicalOffense = (int)nResetValue;
		m_selectedGear.OptPhysicalDefense = (int)nResetValue;
		m_selectedGear.OptMagicalDefense = (int)nResetValue;
		m_selectedGear.OptAccuracy = (int)nResetValue;
		m_selectedGear.OptDodge = (int)nResetValue;
		m_selectedGear.OptCritical = (int)nResetValue;
		m_selectedGear.OptBlock = (int)nResetValue;
		m_selectedGear.OptAttackSpeed = nResetValue;
		m_selectedGear.OptMoveSpeed = nResetValue;
		m_selectedGear.OptPhysicalOffenseAmp = (int)nResetValue;
		m_selectedGear.OptMagicalOffenseAmp = (int)nResetValue;
		m_selectedGear.OptHpAmp = (int)nResetValue;
		m_selectedGear.OptMpAmp = (int)nResetValue;
		m_selectedGear.OptHpPerSecond = (int)nResetValue;
		m_selectedGear.OptMpPerSecond = (int)nResetValue;
		m_selectedGear.OptHpPerHit = (int)nResetValue;
		m_selectedGear.OptMpPerHit = (int)nResetValue;
		m_selectedGear.OptAddDamage = (int)nResetValue;
		m_selectedGear.OptDamageReduction = (int)nResetValue;
		m_selectedGear.OptDamageReflex = (int)nResetValue;
		m_selectedGear.OptAllStat = (int)nResetValue;
		m_selectedGear.BlessStrength = (int)nResetValue;
		m_selectedGear.BlessAgility = (int)nResetValue;
		m_selectedGear.BlessIntelligence = (int)nResetValue;
		m_selectedGear.BlessStamina = (int)nResetValue;
		m_selectedGear.BlessCritical = (int)nResetValue;
	}

	/// <summary>
	/// Reports where a gear with this account id sits: 0 for equipped and 1 for inventory. A
	/// missing gear also returns 0 and leaves m_selectedGear untouched. With bSelection set, a
	/// found gear becomes m_selectedGear.
	/// </summary>
	private int CheckContain(string sAccountHeroGearId, bool bSelection)
	{
		for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++)
		{
			HeroGear heroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear;
			if (heroGear.AccountHeroGearId == sAccountHeroGearId)
			{
				if (bSelection)
				{
					m_selectedGear = heroGear;
				}
				return 0;
			}
		}
		for (int j = 0; j < Config.instance.SelectedPlayCharacter.InventoryList.Count; j++)
		{
			if (Config.instance.SelectedPlayCharacter.InventoryList[j].SlotItemType == 1)
			{
				HeroGear heroGear = (HeroGear)Config.instance.SelectedPlayCharacter.InventoryList[j].SlotItem;
				if (heroGear.AccountHeroGearId == sAccountHeroGearId)
				{
					if (bSelection)
					{
						m_selectedGear = heroGear;
					}
					return 1;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Sums slot counts of item slots (type 2) holding nItemID with the Owned flag set;
	/// CatchUnownedResourceCount below is the same with the flag clear.
	/// </summary>
	private int CatchOwnedResourceCount(int nItemID)
	{
		List<InventorySlot> inventoryList = Config.instance.SelectedPlayCharacter.InventoryList;
		int num = 0;
		for (int i = 0; i < inventoryList.Count; i++)
		{
			if (inventoryList[i].SlotItemType == 2)
			{
				HeroItem heroItem = (HeroItem)inventoryList[i].SlotItem;
				if (heroItem.Item.ItemId == nItemID && heroItem.Owned)
				{
					num += inventoryList[i].Count;
				}
			}
		}
		return num;
	}

	private int CatchUnownedResourceCount(int nItemID)
	{
		List<InventorySlot> inventoryList = Config.instance.SelectedPlayCharacter.InventoryList;
		int num = 0;
		for (int i = 0; i < inventoryList.Count; i++)
		{
			if (inventoryList[i].SlotItemType == 2)
			{
				HeroItem heroItem = (HeroItem)inventoryList[i].SlotItem;
				if (heroItem.Item.ItemId == nItemID && !heroItem.Owned)
				{
					num += inventoryList[i].Count;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Empties a compose slot. Slot 0 reopens the whole panel, which clears all three gears unless
	/// in direct mode. Slots 1 and 2 stop auto-fusion so the refilter does not refill them, clear
	/// the slot and fix the right slot's arrow. Every case hides the marker and clears the result
	/// preview.
	/// </summary>
	private void OnCancelSlot(int nCancelIndex)
	{
		switch (nCancelIndex)
		{
		case 0:
			OnChangeLeftToggleValue(0);
			break;
		case 1:
			m_bAutoFusion = false;
			DisassembleItemSlot(m_trnfDisplay[0].Find("SlotBotLeft"));
			m_trnfDisplay[0].Find("SlotBotLeft/ImageNoItem").gameObject.SetActive(true);
			m_trnfDisplay[0].Find("SlotBotLeft/ImageArrow").gameObject.SetActive(true);
			m_subGear1 = null;
			if (m_subGear2 == null)
			{
				m_trnfDisplay[0].Find("SlotBotRight/ImageArrow").gameObject.SetActive(false);
			}
			ActivateInventory();
			break;
		case 2:
			m_bAutoFusion = false;
			DisassembleItemSlot(m_trnfDisplay[0].Find("SlotBotRight"));
			m_trnfDisplay[0].Find("SlotBotRight/ImageNoItem").gameObject.SetActive(true);
			if (m_subGear1 == null)
			{
				m_trnfDisplay[0].Find("SlotBotRight/ImageArrow").gameObject.SetActive(false);
			}
			else
			{
				m_trnfDisplay[0].Find("SlotBotRight/ImageArrow").gameObject.SetActive(true);
			}
			m_subGear2 = null;
			ActivateInventory();
			break;
		}
		m_trnfSelectMark.gameObject.SetActive(false);
		DisassembleItemSlot(m_trnfDisplay[0].Find("SlotMidCenter"));
	}

	/// <summary>
	/// A gear counts as blessed when its five bless stats add up to more than 0.
	/// </summary>
	private bool GetIsBlessed(HeroGear heroGear)
	{
		if (heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStrength + heroGear.BlessStamina + heroGear.BlessCritical > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Shows the value red when the held amount is below the target and white otherwise.
	/// </summary>
	private void ChangeTextColorTroughCompare(long origin, long target, Text text)
	{
		if (origin < target)
		{
			text.color = GetColor32(8);
		}
		else
		{
			text.color = GetColor32(1);
		}
	}

	/// <summary>
	/// Draws a gear into a slot. The sprite names are built from ids, so GearId 1203 loads
	/// eqmt_1203 and grade 3 loads grd_03. The enchant label shows only above level 0; the bless
	/// effect, the lock for Owned and the tier text follow the gear.
	/// </summary>
	private void AssembleGearSlot(Transform trnf, HeroGear gear)
	{
		trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + gear.GearId);
		trnf.Find("ImageItem").gameObject.SetActive(true);
		trnf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + gear.Grade.ToString("D2"));
		trnf.Find("TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_131"], gear.EnchantLevel);
		if (gear.EnchantLevel > 0)
		{
			trnf.Find("TextValue").gameObject.SetActive(true);
		}
		else
		{
			trnf.Find("TextValue").gameObject.SetActive(false);
		}
		if (GetIsBlessed(gear))
		{
			trnf.Find("ImageEffect").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + gear.Grade.ToString("D2"));
			trnf.Find("ImageEffect").gameObject.SetActive(true);
		}
		else
		{
			trnf.Find("ImageEffect").gameObject.SetActive(false);
		}
		if (gear.Owned)
		{
			trnf.Find("ImageLock").gameObject.SetActive(true);
		}
		else
		{
			trnf.Find("ImageLock").gameObject.SetActive(false);
		}
		SetTierTextColor(trnf.Find("TextTier"), gear.Tier);
	}

	private void AssembleGearTab(Transform trnf, HeroGear gear)
	{
		trnf.Find("TextName").GetComponent<Text>().text = gear.ItemName;
		// Only gear types below 400 can show an element, and only when AttrEnchantLevel is above
		// 0.
		if (gear.GearType < 400)
		{
			if (gear.AttrEnchantLevel > 0)
			{
				// Writes ElementalId into the gear itself as the last two digits of its material
				// id; a material id ending in 12 gives 12 and loads elem_12.
				gear.ElementalId = gear.attrEnchantMaterialItemId % 100;
				trnf.Find("TextNoElement").gameObject.SetActive(false);
				trnf.Find("ImageElement").gameObject.SetActive(true);
				trnf.Find("TextElement").gameObject.SetActive(true);
				trnf.Find("ImageElement").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + gear.ElementalId);
				trnf.Find("TextElement").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_041"], gear.ElementalName, gear.AttrEnchantLevel);
			}
			else
			{
				trnf.Find("TextNoElement").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_177"];
				trnf.Find("TextNoElement").gameObject.SetActive(true);
				trnf.Find("ImageElement").gameObject.SetActive(false);
				trnf.Find("TextElement").gameObject.SetActive(false);
			}
		}
		else
		{
			trnf.Find("TextNoElement").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_177"];
			trnf.Find("TextNoElement").gameObject.SetActive(true);
			trnf.Find("ImageElement").gameObject.SetActive(false);
			trnf.Find("TextElement").gameObject.SetActive(false);
		}
	}

	private void AssembleItemSlot(Transform trnf, HeroItem item)
	{
		trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
		trnf.Find("ImageItem").gameObject.SetActive(true);
		if (item.Owned)
		{
			trnf.Find("ImageLock").gameObject.SetActive(true);
		}
		else
		{
			trnf.Find("ImageLock").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Fills a resource slot with icon, name and held/required count, red when short. A click opens
	/// that item's info popup, and the listener is replaced on each call.
	/// </summary>
	private void AssembleResourceSlot(Transform trnf, int nResourceCount, int nRequireCount, string sName, int nItemId)
	{
		trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + nItemId);
		trnf.Find("TextName").GetComponent<Text>().text = sName;
		if (nResourceCount < nRequireCount)
		{
			trnf.Find("TextCount").GetComponent<Text>().color = GetColor32(8);
		}
		else
		{
			trnf.Find("TextCount").GetComponent<Text>().color = GetColor32(1);
		}
		trnf.Find("TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_101"], nResourceCount, nRequireCount);
		trnf.GetComponent<Button>().onClick.RemoveAllListeners();
		trnf.GetComponent<Button>().onClick.AddListener(delegate
		{
			OpenItemPopup(Config.instance.ItemList.Find((Item item) => item.ItemId == nItemId));
		});
		trnf.gameObject.SetActive(true);
	}

	/// <summary>
	/// Returns a slot to its empty look with the base grade frame; TextTier is optional because not
	/// every slot has one.
	/// </summary>
	private void DisassembleItemSlot(Transform trnf)
	{
		trnf.Find("ImageItem").gameObject.SetActive(false);
		trnf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
		trnf.Find("TextValue").gameObject.SetActive(false);
		trnf.Find("ImageEffect").gameObject.SetActive(false);
		trnf.Find("ImageLock").gameObject.SetActive(false);
		if (trnf.Find("TextTier") != null)
		{
			trnf.Find("TextTier").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Wraps text in a rich-text color tag. Types other than 1, 4, 6 and 8 return an empty string,
	/// so the text is dropped.
	/// </summary>
	private string CoverColorToString(int nColorType, string sContents)
	{
		string result = string.Empty;
		switch (nColorType)
		{
		case 1:
			result = "<color=#FFFFFFFF>" + sContents + "</color>";
			break;
		case 4:
			result = "<color=#DBA771FF>" + sContents + "</color>";
			break;
		case 6:
			result = "<color=#74E521FF>" + sContents + "</color>";
			break;
		case 8:
			result = "<color=#FF0000FF>" + sContents + "</color>";
			break;
		}
		return result;
	}

	/// <summary>
	/// Gives the color without a leading #, for format strings that build their own tag. Only types
	/// 4, 6 and 8 are mapped; others return an empty string.
	/// </summary>
	private string GetHexColor(int nColorType)
	{
		string result = string.Empty;
		switch (nColorType)
		{
		case 4:
			result = "DBA771FF";
			break;
		case 6:
			result = "74E521FF";
			break;
		case 8:
			result = "FF0000FF";
			break;
		}
		return result;
	}

	/// <summary>
	/// Unmapped types fall back to opaque white, the same value as type 1.
	/// </summary>
	private Color32 GetColor32(int nColorType)
	{
		Color32 result = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		switch (nColorType)
		{
		case 1:
			result = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			break;
		case 4:
			result = new Color32(219, 167, 113, byte.MaxValue);
			break;
		case 5:
			result = new Color32(byte.MaxValue, 213, 44, byte.MaxValue);
			break;
		case 6:
			result = new Color32(116, 229, 33, byte.MaxValue);
			break;
		case 7:
			result = new Color32(252, 41, byte.MaxValue, byte.MaxValue);
			break;
		case 8:
			result = new Color32(byte.MaxValue, 0, 0, byte.MaxValue);
			break;
		case 9:
			result = new Color32(16, 213, byte.MaxValue, byte.MaxValue);
			break;
		case 10:
			result = new Color32(byte.MaxValue, 114, 0, byte.MaxValue);
			break;
		case 17:
			result = new Color32(byte.MaxValue, 100, 184, byte.MaxValue);
			break;
		}
		return result;
	}

	/// <summary>
	/// Replaces every trigger on the target's EventTrigger with a single click entry, so calling it
	/// again never stacks sounds. Type 1 plays the button sound, type 2 the toggle sound, and any
	/// other type adds an entry with no action. The target must carry an EventTrigger.
	/// </summary>
	private void InsertSoundEvent(Transform trnf, int nType)
	{
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.callback.RemoveAllListeners();
		entry.eventID = EventTriggerType.PointerClick;
		switch (nType)
		{
		case 1:
			entry.callback.AddListener(PlayButtonSound);
			break;
		case 2:
			entry.callback.AddListener(PlayToggleSound);
			break;
		}
		trnf.GetComponent<EventTrigger>().triggers.Clear();
		trnf.GetComponent<EventTrigger>().triggers.Add(entry);
	}

	private void PlayButtonSound(BaseEventData data)
	{
		PlaySound("BTN");
	}

	private void PlayToggleSound(BaseEventData data)
	{
		PlaySound("CHK");
	}

	/// <summary>
	/// The host creates the alert popup first, then its text is looked up under m_trnfRefinery.
	/// Apply removes the front code and resumes sending, so queued alerts appear one after another;
	/// close and cancel only hide the popup and leave the queue as it is.
	/// </summary>
	private void OpenAlert(int nAlertCode)
	{
		CreateAlertPopupEvent();
		Transform trnf = m_trnfRefinery.Find("PopupAlert/PopupBackground");
		switch (nAlertCode)
		{
		case 1:
			trnf.Find("ImageBoard/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_058"];
			break;
		case 2:
			trnf.Find("ImageBoard/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_059"];
			break;
		case 3:
			trnf.Find("ImageBoard/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_060"];
			break;
		}
		trnf.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
		trnf.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(delegate
		{
			OnApplyAlert();
		});
		trnf.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		trnf.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate
		{
			OnCloseAlert();
		});
		trnf.Find("ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
		trnf.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(delegate
		{
			OnCancelAlert();
		});
		InsertSoundEvent(trnf.Find("ButtonApply"), 1);
		InsertSoundEvent(trnf.Find("ButtonClose"), 1);
		InsertSoundEvent(trnf.Find("ButtonCancel"), 1);
		trnf.parent.gameObject.SetActive(true);
	}

	private void OnApplyAlert()
	{
		Transform trnf = m_trnfRefinery.Find("PopupAlert/PopupBackground");
		trnf.parent.gameObject.SetActive(false);
		m_nAlertCodeList.RemoveAt(0);
		ManageEventSending();
	}

	private void OnCancelAlert()
	{
		Transform trnf = m_trnfRefinery.Find("PopupAlert/PopupBackground");
		trnf.parent.gameObject.SetActive(false);
	}

	private void OnCloseAlert()
	{
		Transform trnf = m_trnfRefinery.Find("PopupAlert/PopupBackground");
		trnf.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Maps a shortage id to the acquisition screen: 0, 1 and 2 are fixed kinds, a range of four
	/// item ids and one single item id map to theirs, and any other id opens nothing.
	/// </summary>
	private void CallGetWay(int nItemId)
	{
		switch (nItemId)
		{
		case 0:
			OpenGetWayEvent(ShortageItem.TotalGold, m_trnfRefinery);
			break;
		case 1:
			OpenGetWayEvent(ShortageItem.Dia, m_trnfRefinery);
			break;
		case 2:
			OpenGetWayEvent(ShortageItem.MagicPowder, m_trnfRefinery);
			break;
		case 9001:
		case 9002:
		case 9003:
		case 9004:
			OpenGetWayEvent(ShortageItem.Jewel, m_trnfRefinery);
			break;
		case 12001:
			OpenGetWayEvent(ShortageItem.ShiningOrichalcum, m_trnfRefinery);
			break;
		}
	}

	/// <summary>
	/// Fills and shows the gear info popup: item header, requirements, up to three base stats, the
	/// difference from the gear equipped in the same slot, rare options, attribute enchant, runes
	/// and blessing. With bPreview false it also wires the apply and shortcut buttons. The host
	/// creates the popup before anything is looked up.
	/// </summary>
	private void OpenGearPopup(HeroGear heroGear, bool bPreview)
	{
		CreateInfoPopupEvent();
		Transform trnfOpt = m_trnfRefinery.Find("PopupInfo/ImageEquipmentOptions/Scroll View/Viewport/Content");
		Transform trnfRightDisplay = m_trnfRefinery.Find("PopupInfo/ImageEquipmentInfo");
		int nCurrentRow = 1;
		Dictionary<Attribute, float> attrPairs = new Dictionary<Attribute, float>();
		trnfRightDisplay.Find("ItemName").GetComponent<Text>().text = heroGear.ItemName;
		trnfRightDisplay.Find("ItemName").GetComponent<Text>().text = heroGear.ItemName;
		Transform trnfSection = trnfRightDisplay.Find("Sections/ItemSection");
		trnfSection.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade.ToString("D2"));
		trnfSection.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);
		SetTierTextColor(trnfSection.Find("Item/TextCount"), heroGear.Tier);
		if (GetIsBlessed(heroGear))
		{
			trnfSection.Find("Item/ImageOption").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + heroGear.Grade.ToString("D2"));
			trnfSection.Find("Item/ImageOption").gameObject.SetActive(true);
		}
		else
		{
			trnfSection.Find("Item/ImageOption").gameObject.SetActive(false);
		}
		trnfSection.Find("Item/ImageEquipment").gameObject.SetActive(true);
		trnfSection.Find("Item/ImageBelong").gameObject.SetActive(heroGear.Owned);
		trnfSection.Find("TextBattlePower/Text").GetComponent<Text>().text = heroGear.BattlePoint.ToString();
		trnfSection.Find("TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_051"], heroGear.ItemColor, heroGear.Tier, heroGear.GradeName);
		// Only weapons, whose GearType / 100 is 1 (105 gives 1), show the hand and weapon-type
		// lines.
		if (heroGear.GearType / 100 == 1)
		{
			trnfSection.Find("TextHand").GetComponent<Text>().text = (heroGear.TwoHand ? Config.instance.Dic["A03_TXT_206"] : Config.instance.Dic["A03_TXT_205"]);
			trnfSection.Find("TextWeapon").GetComponent<Text>().text = heroGear.GearTypeName;
			trnfSection.Find("TextHand").gameObject.SetActive(true);
			trnfSection.Find("TextWeapon").gameObject.SetActive(true);
			trnfSection.Find("Image").gameObject.SetActive(true);
		}
		else
		{
			trnfSection.Find("TextHand").gameObject.SetActive(false);
			trnfSection.Find("TextWeapon").gameObject.SetActive(false);
			trnfSection.Find("Image").gameObject.SetActive(false);
		}
		trnfSection = trnfRightDisplay.Find("Sections/QualificationSection");
		// CharacterId 0 means any character can use the gear, so it shares the white style of a
		// match; a different character turns the line red.
		if (heroGear.CharacterId == 0)
		{
			trnfSection.Find("TextJob").GetComponent<Text>().color = GetColor32(1);
			trnfSection.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(1);
		}
		else if (heroGear.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId)
		{
			trnfSection.Find("TextJob").GetComponent<Text>().color = GetColor32(1);
			trnfSection.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(1);
		}
		else
		{
			trnfSection.Find("TextJob").GetComponent<Text>().color = GetColor32(8);
			trnfSection.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(8);
		}
		trnfSection.Find("TextJob/Text").GetComponent<Text>().text = heroGear.CharacterName;
		if (heroGear.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
		{
			trnfSection.Find("TextLvl").GetComponent<Text>().color = GetColor32(8);
			trnfSection.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(8);
		}
		else
		{
			trnfSection.Find("TextLvl").GetComponent<Text>().color = GetColor32(1);
			trnfSection.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(1);
		}
		trnfSection.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_187"], heroGear.RequiredHeroLevel.ToString());
		// Required stats fill at most two rows, TextStat1 and then TextStat2. A third positive
		// requirement overwrites TextStat2, and the stamina block is last, so it does not advance
		// the count.
		nCurrentRow = 0;
		trnfSection.Find("TextStat1").gameObject.SetActive(false);
		trnfSection.Find("TextStat2").gameObject.SetActive(false);
		if (heroGear.RequiredStrength > 0)
		{
			string sInputColor = "FFFFFF";
			if (heroGear.RequiredStrength > Config.instance.SelectedPlayCharacter.CharacterStrength)
			{
				sInputColor = "FF0000";
			}
			if (nCurrentRow == 0)
			{
				trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(1));
				trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredStrength);
				trnfSection.Find("TextStat1").gameObject.SetActive(true);
			}
			else
			{
				trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(1));
				trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredStrength);
				trnfSection.Find("TextStat2").gameObject.SetActive(true);
			}
			nCurrentRow++;
		}
		if (heroGear.RequiredAgility > 0)
		{
			string sInputColor = "FFFFFF";
			if (heroGear.RequiredAgility > Config.instance.SelectedPlayCharacter.CharacterAgility)
			{
				sInputColor = "FF0000";
			}
			if (nCurrentRow == 0)
			{
				trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(2));
				trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredAgility);
				trnfSection.Find("TextStat1").gameObject.SetActive(true);
			}
			else
			{
				trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(2));
				trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredAgility);
				trnfSection.Find("TextStat2").gameObject.SetActive(true);
			}
			nCurrentRow++;
		}
		if (heroGear.RequiredIntelligence > 0)
		{
			string sInputColor = "FFFFFF";
			if (heroGear.RequiredIntelligence > Config.instance.SelectedPlayCharacter.CharacterIntelligence)
			{
				sInputColor = "FF0000";
			}
			if (nCurrentRow == 0)
			{
				trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(3));
				trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredIntelligence);
				trnfSection.Find("TextStat1").gameObject.SetActive(true);
			}
			else
			{
				trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(3));
				trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredIntelligence);
				trnfSection.Find("TextStat2").gameObject.SetActive(true);
			}
			nCurrentRow++;
		}
		if (heroGear.RequiredStamina > 0)
		{
			string sInputColor = "FFFFFF";
			if (heroGear.RequiredStamina > Config.instance.SelectedPlayCharacter.CharacterStamina)
			{
				sInputColor = "FF0000";
			}
			if (nCurrentRow == 0)
			{
				trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(4));
				trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredStamina);
				trnfSection.Find("TextStat1").gameObject.SetActive(true);
			}
			else
			{
				trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(4));
				trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredStamina);
				trnfSection.Find("TextStat2").gameObject.SetActive(true);
			}
		}
		trnfSection = trnfRightDisplay.Find("Sections/OptionSection");
		nCurrentRow = 1;
		attrPairs.Clear();
		attrPairs.Add(Attribute.Strength, heroGear.Strength);
		attrPairs.Add(Attribute.Agility, heroGear.Agility);
		attrPairs.Add(Attribute.Intelligence, heroGear.Intelligence);
		attrPairs.Add(Attribute.Stamina, heroGear.Stamina);
		attrPairs.Add(Attribute.MaxHp, heroGear.MaxHp);
		attrPairs.Add(Attribute.MaxMp, heroGear.MaxMp);
		attrPairs.Add(Attribute.PhysicalOffense, heroGear.PhysicalOffense);
		attrPairs.Add(Attribute.MagicalOffense, heroGear.MagicalOffense);
		attrPairs.Add(Attribute.PhysicalDefense, heroGear.PhysicalDefense);
		attrPairs.Add(Attribute.MagicalDefense, heroGear.MagicalDefense);
		attrPairs.Add(Attribute.Accuracy, heroGear.Accuracy);
		attrPairs.Add(Attribute.Dodge, heroGear.Dodge);
		attrPairs.Add(Attribute.Critical, heroGear.Critical);
		attrPairs.Add(Attribute.Block, heroGear.Block);
		attrPairs.Add(Attribute.AttackSpeed, heroGear.AttackSpeed);
		attrPairs.Add(Attribute.MoveSpeed, heroGear.MoveSpeed);
		attrPairs.Add(Attribute.PhysicalOffenseAmp, heroGear.PhysicalOffenseAmp);
		attrPairs.Add(Attribute.MagicalOffenseAmp, heroGear.MagicalOffenseAmp);
		attrPairs.Add(Attribute.PhysicalDefenseAmp, heroGear.PhysicalDefenseAmp);
		attrPairs.Add(Attribute.MagicalDefenseAmp, heroGear.MagicalDefenseAmp);
		attrPairs.Add(Attribute.HpAmp, heroGear.HpAmp);
		// Rows TextOpt1 to TextOpt3 are hidden first; the loop then shows positive base stats in
		// the dictionary's enumeration order and stops once three are shown.
		for (int i = 1; i < 4; i++)
		{
			trnfSection.Find("TextOpt" + i).gameObject.SetActive(false);
		}
		Dictionary<Attribute, float>.Enumerator itrOpt = attrPairs.GetEnumerator();
		while (itrOpt.MoveNext())
		{
			KeyValuePair<Attribute, float> pair = itrOpt.Current;
			if (pair.Value > 0f)
			{
				AssembleInfoOpt(trnfSection.Find("TextOpt" + nCurrentRow), (int)pair.Key, pair.Value);
				trnfSection.Find("TextOpt" + nCurrentRow).gameObject.SetActive(true);
				nCurrentRow++;
				if (nCurrentRow >= 4)
				{
					break;
				}
			}
		}
		trnfSection = trnfRightDisplay.Find("Sections/DisassembleSection");
		trnfSection.Find("TextDisassemble/Text").GetComponent<Text>().text = heroGear.MagicPowderCount.ToString("#,###,##0");
		HeroGear equippedGear = null;
		// Compares against the gear equipped in this gear's slot. For the equipped gear itself
		// every difference is 0, so no rows are added but the section still shows.
		if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find((EquippedHeroGear gear) => gear.SlotId == heroGear.EquippedSlotId) != null)
		{
			equippedGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find((EquippedHeroGear gear) => gear.SlotId == heroGear.EquippedSlotId).HeroGear;
		}
		if (equippedGear != null)
		{
			attrPairs.Clear();
			attrPairs.Add(Attribute.Strength, heroGear.TotalStrength - equippedGear.TotalStrength);
			attrPairs.Add(Attribute.Agility, heroGear.TotalAgility - equippedGear.TotalAgility);
			attrPairs.Add(Attribute.Intelligence, heroGear.TotalIntelligence - equippedGear.TotalIntelligence);
			attrPairs.Add(Attribute.Stamina, heroGear.TotalStamina - equippedGear.TotalStamina);
			attrPairs.Add(Attribute.MaxHp, heroGear.TotalMaxHp - equippedGear.TotalMaxHp);
			attrPairs.Add(Attribute.MaxMp, heroGear.TotalMaxMp - equippedGear.TotalMaxMp);
			attrPairs.Add(Attribute.PhysicalOffense, heroGear.TotalPhysicalOffense - equippedGear.TotalPhysicalOffense);
			attrPairs.Add(Attribute.MagicalOffense, heroGear.TotalMagicalOffense - equippedGear.TotalMagicalOffense);
			attrPairs.Add(Attribute.PhysicalDefense, heroGear.TotalPhysicalDefense - equippedGear.TotalPhysicalDefense);
			attrPairs.Add(Attribute.MagicalDefense, heroGear.TotalMagicalDefense - equippedGear.TotalMagicalDefense);
			attrPairs.Add(Attribute.Accuracy, heroGear.TotalAccuracy - equippedGear.TotalAccuracy);
			attrPairs.Add(Attribute.Dodge, heroGear.TotalDodge - equippedGear.TotalDodge);
			attrPairs.Add(Attribute.Critical, heroGear.TotalCritical - equippedGear.TotalCritical);
			attrPairs.Add(Attribute.Block, heroGear.TotalBlock - equippedGear.TotalBlock);
			attrPairs.Add(Attribute.AttackSpeed, heroGear.TotalAttackSpeed - equippedGear.TotalAttackSpeed);
			attrPairs.Add(Attribute.MoveSpeed, heroGear.TotalMoveSpeed - equippedGear.TotalMoveSpeed);
			// Amp differences are scaled by 10000 before formatting, so a difference of 0.015
			// becomes 150.
			attrPairs.Add(Attribute.PhysicalOffenseAmp, (heroGear.TotalPhysicalOffenseAmp - equippedGear.TotalPhysicalOffenseAmp) * 10000f);
			attrPairs.Add(Attribute.MagicalOffenseAmp, (heroGear.TotalMagicalOffenseAmp - equippedGear.TotalMagicalOffenseAmp) * 10000f);
			attrPairs.Add(Attribute.HpAmp, (heroGear.TotalHpAmp - equippedGear.TotalHpAmp) * 10000f);
			attrPairs.Add(Attribute.MpAmp, (heroGear.TotalMpAmp - equippedGear.TotalMpAmp) * 10000f);
			attrPairs.Add(Attribute.HpPerSecond, heroGear.TotalHpPerSecond - equippedGear.TotalHpPerSecond);
			attrPairs.Add(Attribute.MpPerSecond, heroGear.TotalMpPerSecond - equippedGear.TotalMpPerSecond);
			attrPairs.Add(Attribute.HpPerHit, heroGear.TotalHpPerHit - equippedGear.TotalHpPerHit);
			attrPairs.Add(Attribute.MpPerHit, heroGear.TotalMpPerHit - equippedGear.TotalMpPerHit);
			attrPairs.Add(Attribute.AddDamage, heroGear.TotalAddDamage - equippedGear.TotalAddDamage);
			attrPairs.Add(Attribute.DamageReduction, heroGear.TotalDamageReduction - equippedGear.TotalDamageReduction);
			attrPairs.Add(Attribute.DamageReflex, heroGear.TotalOptDamageReflex - equippedGear.TotalOptDamageReflex);
			attrPairs.Add(Attribute.AllStat, heroGear.TotalAllStat - equippedGear.TotalAllStat);
			// Each nonzero difference gets a new row, green when positive and red when negative.
			// CloseGearPopup destroys these rows, so they do not pile up across openings.
			Dictionary<Attribute, float>.Enumerator itrChange = attrPairs.GetEnumerator();
			while (itrChange.MoveNext())
			{
				KeyValuePair<Attribute, float> pair = itrChange.Current;
				if (pair.Value > 0f)
				{
					CreateInfoOpt(trnfOpt.Find("TextOptionChange"), (int)pair.Key, pair.Value, 6);
				}
				else if (pair.Value < 0f)
				{
					CreateInfoOpt(trnfOpt.Find("TextOptionChange"), (int)pair.Key, pair.Value, 8);
				}
			}
			trnfOpt.Find("TextOptionChange").gameObject.SetActive(true);
			trnfOpt.Find("ImageSplit1").gameObject.SetActive(true);
		}
		else
		{
			trnfOpt.Find("TextOptionChange").gameObject.SetActive(false);
			trnfOpt.Find("ImageSplit1").gameObject.SetActive(false);
		}
		// Rare options exist only above grade 1. nCurrentRow counts the rows added so the
		// no-option text can be shown when none were.
		if (heroGear.Grade > 1)
		{
			nCurrentRow = 0;
			attrPairs.Clear();
			attrPairs.Add(Attribute.Strength, heroGear.OptStrength);
			attrPairs.Add(Attribute.Agility, heroGear.OptAgility);
			attrPairs.Add(Attribute.Intelligence, heroGear.OptIntelligence);
			attrPairs.Add(Attribute.Stamina, heroGear.OptStamina);
			attrPairs.Add(Attribute.MaxHp, heroGear.OptMaxHp);
			attrPairs.Add(Attribute.MaxMp, heroGear.OptMaxMp);
			attrPairs.Add(Attribute.PhysicalOffense, heroGear.OptPhysicalOffense);
			attrPairs.Add(Attribute.MagicalOffense, heroGear.OptMagicalOffense);
			attrPairs.Add(Attribute.PhysicalDefense, heroGear.OptPhysicalDefense);
			attrPairs.Add(Attribute.MagicalDefense, heroGear.OptMagicalDefense);
			attrPairs.Add(Attribute.Accuracy, heroGear.OptAccuracy);
			attrPairs.Add(Attribute.Dodge, heroGear.OptDodge);
			attrPairs.Add(Attribute.Critical, heroGear.OptCritical);
			attrPairs.Add(Attribute.Block, heroGear.OptBlock);
			attrPairs.Add(Attribute.AttackSpeed, heroGear.OptAttackSpeed);
			attrPairs.Add(Attribute.MoveSpeed, heroGear.OptMoveSpeed);
			attrPairs.Add(Attribute.PhysicalOffenseAmp, heroGear.OptPhysicalOffenseAmp);
			attrPairs.Add(Attribute.MagicalOffenseAmp, heroGear.OptMagicalOffenseAmp);
			attrPairs.Add(Attribute.HpAmp, heroGear.OptHpAmp);
			attrPairs.Add(Attribute.MpAmp, heroGear.OptMpAmp);
			attrPairs.Add(Attribute.HpPerSecond, heroGear.OptHpPerSecond);
			attrPairs.Add(Attribute.MpPerSecond, heroGear.OptMpPerSecond);
			attrPairs.Add(Attribute.HpPerHit, heroGear.OptHpPerHit);
			attrPairs.Add(Attribute.MpPerHit, heroGear.OptMpPerHit);
			attrPairs.Add(Attribute.AddDamage, heroGear.OptAddDamage);
			attrPairs.Add(Attribute.DamageReduction, heroGear.OptDamageReduction);
			attrPairs.Add(Attribute.DamageReflex, heroGear.OptDamageReflex);
			attrPairs.Add(Attribute.AllStat, heroGear.OptAllStat);
			Dictionary<Attribute, float>.Enumerator itrRare = attrPairs.GetEnumerator();
			while (itrRare.MoveNext())
			{
				KeyValuePair<Attribute, float> pair = itrRare.Current;
				if (pair.Value > 0f)
				{
					CreateInfoOpt(trnfOpt.Find("TextOptionRare"), (int)pair.Key, pair.Value);
					nCurrentRow++;
				}
			}
			if (nCurrentRow > 0)
			{
				trnfOpt.Find("TextOptionRare/TextNo").gameObject.SetActive(false);
			}
			else
			{
				trnfOpt.Find("TextOptionRare/TextNo").gameObject.SetActive(true);
			}
		}
		else
		{
			trnfOpt.Find("TextOptionRare/TextNo").gameObject.SetActive(true);
		}
		Transform trnfAttrEnchant = trnfOpt.Find("TextOptionAttr");
		// The maximum level comes from the grade table. Up to two attribute rows are shown, and
		// rows beyond the list are hidden.
		if (heroGear.attrEnchantEnabled)
		{
			int nAttrEnchantMaxLevel = Config.instance.GradeList.Find((Grade a) => a.GradeId == heroGear.Grade).MaxGearAttrEnchantLevel;
			trnfAttrEnchant.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_138"], heroGear.AttrEnchantLevel, nAttrEnchantMaxLevel);
			trnfAttrEnchant.Find("TextNo/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_179"];
			trnfAttrEnchant.gameObject.SetActive(true);
			trnfOpt.Find("ImageSplit2").gameObject.SetActive(true);
			if (heroGear.AttrEnchantLevel == 0)
			{
				trnfAttrEnchant.Find("TextNo").gameObject.SetActive(true);
				for (int j = 0; j < 2; j++)
				{
					trnfAttrEnchant.Find("TextAttr" + j).gameObject.SetActive(false);
				}
			}
			else
			{
				trnfAttrEnchant.Find("TextNo").gameObject.SetActive(false);
				List<GearAttrEnchantLevelAttr> gearAttrEnchantLevelAttrList = heroGear.GetGearAttrEnchantLevelAttrList();
				for (int k = 0; k < 2; k++)
				{
					if (k < gearAttrEnchantLevelAttrList.Count)
					{
						Transform trnfAttr = trnfAttrEnchant.Find("TextAttr" + k);
						trnfAttr.gameObject.SetActive(true);
						trnfAttr.GetComponent<Text>().text = Config.instance.GetAttrName(gearAttrEnchantLevelAttrList[k].AttrId);
						trnfAttr.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + Config.instance.GearTypeList.Find((GearType a) => a.GearTypeId == heroGear.GearType).AttrEnchantMaterialItemId % 100);
						trnfAttr.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(gearAttrEnchantLevelAttrList[k].AttrId, gearAttrEnchantLevelAttrList[k].Value));
					}
					else
					{
						trnfAttrEnchant.Find("TextAttr" + k).gameObject.SetActive(false);
					}
				}
			}
		}
		else
		{
			trnfAttrEnchant.gameObject.SetActive(false);
			trnfOpt.Find("ImageSplit2").gameObject.SetActive(false);
		}
		Transform trnfPiercing = trnfOpt.Find("TextOptionPiercing");
		Grade grade = Config.instance.GradeList.Find((Grade a) => a.GradeId == heroGear.Grade);
		// The rune section needs both the gear and its grade to allow rune enchanting. One row
		// TextP{i} is shown per rune defined for the gear type, so the prefab needs at least that
		// many rows.
		if (heroGear.RuneEnchantEnabled && grade.RuneEnchantEnabled)
		{
			trnfPiercing.gameObject.SetActive(true);
			trnfOpt.Find("ImageSplit3").gameObject.SetActive(true);
			trnfPiercing.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_401"];
			List<GearTypeRune> listRune = Config.instance.GearTypeRuneList.FindAll((GearTypeRune a) => a.GearType == heroGear.GearType);
			trnfOpt.Find("ImageSplit3").gameObject.SetActive(true);
			trnfPiercing.gameObject.SetActive(true);
			// Rows shown for an earlier gear with more runes are hidden first.
			for (int i = 0; i < trnfPiercing.childCount; i++)
			{
				if (trnfPiercing.GetChild(i).name.StartsWith("TextP"))
				{
					trnfPiercing.GetChild(i).gameObject.SetActive(false);
				}
			}
			for (int i = 0; i < listRune.Count; i++)
			{
				Transform trnfSocket = trnfPiercing.Find("TextP" + i);
				trnfSocket.gameObject.SetActive(true);
				HeroGearRune heroGearRune = heroGear.HeroGearRuneList.Find((HeroGearRune a) => a.RuneId == listRune[i].RuneId);
				// A rune already on the gear shows its attribute and value; a missing one shows
				// the rune's attribute with 0. Either way the max text comes from the settings for
				// this gear, grade and rune, and a missing setting or a max of 0 or less shows a
				// fixed text.
				if (heroGearRune != null)
				{
					trnfSocket.GetComponent<Text>().text = Config.instance.GetAttrName(heroGearRune.AttrId);
					GearRune gearRune = Config.instance.GearRuneList.Find((GearRune a) => a.RuneId == heroGearRune.RuneId);
					trnfSocket.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + gearRune.MaterialItemId % 100);
					trnfSocket.Find("Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(heroGearRune.AttrId, heroGearRune.Value);
					GearRuneEnchantSetting gearRuneEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find((GearRuneEnchantSetting a) => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == heroGearRune.RuneId);
					if (gearRuneEnchantSetting != null)
					{
						trnfSocket.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(heroGearRune.AttrId, gearRuneEnchantSetting.MaxValue));
						if (gearRuneEnchantSetting.MaxValue <= 0f)
						{
							trnfSocket.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
						}
					}
					else
					{
						trnfSocket.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
					}
				}
				else
				{
					GearRune rune = Config.instance.GearRuneList.Find((GearRune a) => a.RuneId == listRune[i].RuneId);
					trnfSocket.GetComponent<Text>().text = Config.instance.GetAttrName(rune.AttrId);
					trnfSocket.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + rune.MaterialItemId % 100);
					trnfSocket.Find("Text").GetComponent<Text>().text = "0";
					GearRuneEnchantSetting gearRuneEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find((GearRuneEnchantSetting a) => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == listRune[i].RuneId);
					if (gearRuneEnchantSetting != null)
					{
						trnfSocket.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(rune.AttrId, gearRuneEnchantSetting.MaxValue));
						if (gearRuneEnchantSetting.MaxValue <= 0f)
						{
							trnfSocket.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
						}
					}
					else
					{
						trnfSocket.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
					}
				}
			}
		}
		else
		{
			trnfPiercing.gameObject.SetActive(false);
			trnfOpt.Find("ImageSplit3").gameObject.SetActive(false);
		}
		// Each positive bless stat is written into the one TextBless row, so when several are
		// positive the last one in enumeration order is what remains.
		attrPairs.Clear();
		attrPairs.Add(Attribute.Strength, heroGear.BlessStrength);
		attrPairs.Add(Attribute.Agility, heroGear.BlessAgility);
		attrPairs.Add(Attribute.Intelligence, heroGear.BlessIntelligence);
		attrPairs.Add(Attribute.Stamina, heroGear.BlessStamina);
		attrPairs.Add(Attribute.Critical, heroGear.BlessCritical);
		if (GetIsBlessed(heroGear))
		{
			Dictionary<Attribute, float>.Enumerator itrBless = attrPairs.GetEnumerator();
			while (itrBless.MoveNext())
			{
				KeyValuePair<Attribute, float> pair = itrBless.Current;
				if (pair.Value > 0f)
				{
					AssembleInfoOpt(trnfOpt.Find("TextOptionBless/TextBless"), (int)pair.Key, pair.Value);
				}
			}
			trnfOpt.Find("TextOptionBless").gameObject.SetActive(true);
			trnfOpt.Find("ImageSplit4").gameObject.SetActive(true);
		}
		else
		{
			trnfOpt.Find("TextOptionBless").gameObject.SetActive(false);
			trnfOpt.Find("ImageSplit4").gameObject.SetActive(false);
		}
		// Non-preview popups can act on the gear. Apply makes it a sub gear, in phase 2, when a
		// main gear exists, or the main gear, in phase 1, otherwise, then reruns ActivateTabEvent
		// with the index the Slot click stored.
		if (!bPreview)
		{
			trnfRightDisplay.Find("Buttons/ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
			trnfRightDisplay.Find("Buttons/ButtonApply").GetComponent<Button>().onClick.AddListener(delegate
			{
				if (m_selectedGear != null)
				{
					m_nFilterPhase = 2;
					if (m_subGear1 == null)
					{
						m_subGear1 = heroGear;
					}
					else
					{
						m_subGear2 = heroGear;
					}
				}
				else
				{
					m_nFilterPhase = 1;
					m_selectedGear = heroGear;
				}
				ActivateTabEvent();
				CloseGearPopup(m_trnfRefinery.Find("PopupInfo"));
			});
			InsertSoundEvent(trnfRightDisplay.Find("Buttons/ButtonApply"), 1);
			trnfRightDisplay.Find("Buttons/ButtonApply").gameObject.SetActive(true);
			// Below grade 5, the rare-option button jumps to transcend with this gear preselected.
			if (heroGear.Grade < 5)
			{
				trnfOpt.Find("TextOptionRare/Button").GetComponent<Button>().onClick.RemoveAllListeners();
				trnfOpt.Find("TextOptionRare/Button").GetComponent<Button>().onClick.AddListener(delegate
				{
					m_selectedGear = heroGear;
					ShortCutTranscend(isDirect: true);
					ActivateTabEvent();
					CloseGearPopup(m_trnfRefinery.Find("PopupInfo"));
				});
				InsertSoundEvent(trnfOpt.Find("TextOptionRare/Button"), 1);
				trnfOpt.Find("TextOptionRare/Button").gameObject.SetActive(true);
			}
			else
			{
				trnfOpt.Find("TextOptionRare/Button").gameObject.SetActive(false);
			}
			// The attribute and rune buttons close the popup and hand the gear's account id to the
			// host with shortcut numbers 12 and 42.
			if (heroGear.AttrEnchantLevel < heroGear.MaxGearAttrEnchantLevel)
			{
				trnfOpt.Find("TextOptionAttr/Button").GetComponent<Button>().onClick.RemoveAllListeners();
				trnfOpt.Find("TextOptionAttr/Button").GetComponent<Button>().onClick.AddListener(delegate
				{
					CloseGearPopup(m_trnfRefinery.Find("PopupInfo"));
					ShortCutRefineryDetailEvent(12, heroGear.AccountHeroGearId);
				});
				InsertSoundEvent(trnfOpt.Find("TextOptionAttr/Button"), 1);
				trnfOpt.Find("TextOptionAttr/Button").gameObject.SetActive(true);
			}
			else
			{
				trnfOpt.Find("TextOptionAttr/Button").gameObject.SetActive(false);
			}
			if (heroGear.RuneEnchantEnabled && grade.RuneEnchantEnabled)
			{
				trnfOpt.Find("TextOptionPiercing/Button").GetComponent<Button>().onClick.RemoveAllListeners();
				trnfOpt.Find("TextOptionPiercing/Button").GetComponent<Button>().onClick.AddListener(delegate
				{
					CloseGearPopup(m_trnfRefinery.Find("PopupInfo"));
					ShortCutRefineryDetailEvent(42, heroGear.AccountHeroGearId);
				});
				InsertSoundEvent(trnfOpt.Find("TextOptionPiercing/Button"), 1);
				trnfOpt.Find("TextOptionPiercing/Button").gameObject.SetActive(true);
			}
			else
			{
				trnfOpt.Find("TextOptionPiercing/Button").gameObject.SetActive(false);
			}
		}
		else
		{
			// Previews hide the apply button and all three shortcut buttons.
			trnfRightDisplay.Find("Buttons/ButtonApply").gameObject.SetActive(false);
			trnfOpt.Find("TextOptionRare/Button").gameObject.SetActive(false);
			trnfOpt.Find("TextOptionAttr/Button").gameObject.SetActive(false);
			trnfOpt.Find("TextOptionPiercing/Button").gameObject.SetActive(false);
		}
		m_trnfRefinery.Find("PopupInfo").gameObject.SetActive(true);
		m_trnfRefinery.Find("PopupInfo/ImageEquipmentOptions").gameObject.SetActive(true);
		m_trnfRefinery.Find("PopupInfo/ImageEquipmentInfo").gameObject.SetActive(true);
		trnfRightDisplay.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfRightDisplay.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate
		{
			CloseGearPopup(trnfRightDisplay.parent);
		});
		InsertSoundEvent(trnfRightDisplay.Find("ButtonClose"), 1);
	}

	/// <summary>
	/// Destroys the generated rows under TextOptionChange and TextOptionRare, keeping the fixed
	/// Button and TextNo children, then resets the scroll and hides the popup.
	/// </summary>
	private void CloseGearPopup(Transform trnf)
	{
		Transform trnfContents = trnf.Find("ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionChange");
		for (int i = 0; i < trnfContents.childCount; i++)
		{
			UnityEngine.Object.Destroy(trnfContents.GetChild(i).gameObject);
		}
		trnfContents = trnf.Find("ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionRare");
		for (int j = 0; j < trnfContents.childCount; j++)
		{
			if (!(trnfContents.GetChild(j).name == "Button") && !(trnfContents.GetChild(j).name == "TextNo"))
			{
				UnityEngine.Object.Destroy(trnfContents.GetChild(j).gameObject);
			}
		}
		trnf.Find("ImageEquipmentOptions/Scroll View").GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
		trnf.gameObject.SetActive(false);
		trnf.Find("ImageEquipmentOptions").gameObject.SetActive(false);
		trnf.Find("ImageEquipmentInfo").gameObject.SetActive(false);
	}

	/// <summary>
	/// Writes an attribute name and its absolute value into an existing row; the sign is dropped.
	/// </summary>
	private void AssembleInfoOpt(Transform trnfOpt, int nAttributeId, float nOptValue)
	{
		trnfOpt.GetComponent<Text>().text = Config.instance.GetAttrName(nAttributeId);
		trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
	}

	/// <summary>
	/// Colored form: the sign picks one of two format strings and the hex color goes into them; a
	/// value of exactly 0 leaves the value text unchanged.
	/// </summary>
	private void AssembleInfoOpt(Transform trnfOpt, int nAttributeId, float nOptValue, int nColor)
	{
		trnfOpt.GetComponent<Text>().text = CoverColorToString(nColor, Config.instance.GetAttrName(nAttributeId));
		if (nOptValue > 0f)
		{
			trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_209"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
		}
		else if (nOptValue < 0f)
		{
			trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_210"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
		}
	}

	/// <summary>
	/// Clones the row template under trnfParent, names it after the attribute id and fills name and
	/// absolute value; the colored overload below does the same with sign-dependent formats.
	/// </summary>
	private void CreateInfoOpt(Transform trnfParent, int nAttributeId, float nOptValue)
	{
		RectTransform rtf = (UnityEngine.Object.Instantiate(m_trnfTextOpt, trnfParent.position, Quaternion.identity) as Transform).GetComponent<RectTransform>();
		rtf.SetParent(trnfParent);
		rtf.name = "TextOpt" + nAttributeId;
		rtf.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		rtf.offsetMax = new Vector2(0f, 1f);
		rtf.offsetMin = new Vector2(0f, 1f);
		rtf.localScale = new Vector3(1f, 1f, 1f);
		rtf.localEulerAngles = new Vector3(0f, 0f, 0f);
		rtf.GetComponent<Text>().text = Config.instance.GetAttrName(nAttributeId);
		rtf.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
	}

	private void CreateInfoOpt(Transform trnfParent, int nAttributeId, float nOptValue, int nColor)
	{
		RectTransform rtf = (UnityEngine.Object.Instantiate(m_trnfTextOpt, trnfParent.position, Quaternion.identity) as Transform).GetComponent<RectTransform>();
		rtf.SetParent(trnfParent);
		rtf.name = "TextOpt" + nAttributeId;
		rtf.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		rtf.offsetMax = new Vector2(0f, 1f);
		rtf.offsetMin = new Vector2(0f, 1f);
		rtf.localScale = new Vector3(1f, 1f, 1f);
		rtf.localEulerAngles = new Vector3(0f, 0f, 0f);
		rtf.GetComponent<Text>().text = CoverColorToString(nColor, Config.instance.GetAttrName(nAttributeId));
		if (nOptValue > 0f)
		{
			rtf.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_209"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
		}
		else if (nOptValue < 0f)
		{
			rtf.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_210"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
		}
	}

	/// <summary>
	/// Shows the item info panel. A level requirement above the character's total level turns red;
	/// when CsRequiredHeroLevel has no value the check is skipped and the nullable's ToString gives
	/// an empty string.
	/// </summary>
	private void OpenItemPopup(Item item)
	{
		CreateInfoPopupEvent();
		Transform trnfItemInfo = m_trnfRefinery.Find("PopupInfo/ImageItemInfo");
		trnfItemInfo.Find("ItemName").GetComponent<Text>().text = item.Name;
		trnfItemInfo.Find("Item/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
		trnfItemInfo.Find("Item/ImageItem").gameObject.SetActive(true);
		trnfItemInfo.Find("Item/ImageBelong").gameObject.SetActive(false);
		trnfItemInfo.Find("Item/TextType").GetComponent<Text>().text = item.ItemTypeName;
		int? csRequiredHeroLevel = item.CsRequiredHeroLevel;
		if (csRequiredHeroLevel.HasValue && csRequiredHeroLevel.Value > Config.instance.SelectedPlayCharacter.TotalLevel)
		{
			trnfItemInfo.Find("Item/TextLvl").GetComponent<Text>().color = GetColor32(8);
			trnfItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().color = GetColor32(8);
		}
		else
		{
			trnfItemInfo.Find("Item/TextLvl").GetComponent<Text>().color = GetColor32(1);
			trnfItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().color = GetColor32(1);
		}
		trnfItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_187"], item.CsRequiredHeroLevel.ToString());
		trnfItemInfo.Find("TextDescription").GetComponent<Text>().text = item.Description;
		trnfItemInfo.Find("SellDiv/TextSellPrice/Text").GetComponent<Text>().text = item.SellingPrice.ToString("#,###,##0");
		m_trnfRefinery.Find("PopupInfo").gameObject.SetActive(true);
		trnfItemInfo.gameObject.SetActive(true);
		trnfItemInfo.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfItemInfo.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate
		{
			CloseItemPopup(trnfItemInfo.parent);
		});
		InsertSoundEvent(trnfItemInfo.Find("ButtonClose"), 1);
	}

	private void CloseItemPopup(Transform trnfItem)
	{
		trnfItem.gameObject.SetActive(false);
		trnfItem.Find("ImageItemInfo").gameObject.SetActive(false);
	}

	/// <summary>
	/// Runs the send sequence and stops at the first blocker. A cost above held magic powder opens
	/// the acquisition screen. A queued alert opens for confirmation and resumes here after apply.
	/// Then the list holding the main gear is switched on if it differs from the current one, and
	/// the request is sent for the current panel.
	/// </summary>
	private void ManageEventSending()
	{
		if (m_nRequireWealth > Config.instance.SelectedPlayCharacter.MagicPowder)
		{
			CallGetWay(2);
			return;
		}
		if (m_nAlertCodeList.Count > 0)
		{
			if (m_nAlertCodeList[0] == 1)
			{
				OpenAlert(1);
				return;
			}
			if (m_nAlertCodeList[0] == 2)
			{
				OpenAlert(2);
				return;
			}
			if (m_nAlertCodeList[0] == 3)
			{
				OpenAlert(3);
				return;
			}
		}
		else
		{
			m_nAlertCode = 0;
		}
		if (m_nInventoryIndex != CheckContain(m_selectedGear.AccountHeroGearId, bSelection: false))
		{
			// Turning this toggle on reruns the filter pass for the list that holds the main gear
			// before the request is sent.
			m_trnfRightDisplay.Find("Toggles" + m_nDisplayIndex + "/Toggle" + CheckContain(m_selectedGear.AccountHeroGearId, bSelection: false)).GetComponent<Toggle>().isOn = true;
		}
		switch (m_nDisplayIndex)
		{
		case 0:
			SendComposeGear();
			break;
		case 1:
			SendTranscendGear();
			break;
		}
	}

	private void SendComposeGear()
	{
		// Forced to true before sending, whatever the toggle showed.
		m_bUseOwned = true;
		if (m_nAlertCode == 0)
		{
			this.SendComposeGearEvent(m_selectedGear.AccountHeroGearId, m_subGear1.AccountHeroGearId, m_subGear2.AccountHeroGearId, m_bUseOwned, TempAssistantItemId);
		}
		else
		{
			Debug.Log("Compose Gear Error");
		}
	}

	private void SendTranscendGear()
	{
	}

	/// <summary>
	/// Applies a compose result sent by the host. The selected gear is zeroed, given the new GearId
	/// and Owned flag, and filled from the attribute list. Blessing counts, battle power and both
	/// lists are then refreshed, and the panel is reopened, which clears the selection. The marker
	/// leaves the rows first so a hidden row does not carry it.
	/// </summary>
	public void UpdateComposeGear(int nGearId, bool bOwned, PDAccountHeroGearAttribute[] pdAccountHeroGearAttribute)
	{
		Transform trnfDisplay = base.transform.Find("LeftDisplay/Display0");
		Debug.Log("Compose Success");
		ReSetUpdateGearAttr();
		m_selectedGear.GearId = nGearId;
		m_selectedGear.Owned = bOwned;
		if (pdAccountHeroGearAttribute != null)
		{
			for (int i = 0; i < pdAccountHeroGearAttribute.Length; i++)
			{
				UpdateSelectedGearAttribute(pdAccountHeroGearAttribute[i].id, pdAccountHeroGearAttribute[i].type, pdAccountHeroGearAttribute[i].value);
			}
		}
		InitComposeBotSlot();
		UpdateBattlePowerEvent();
		m_trnfSelectMark.SetParent(m_trnfRightDisplay);
		RefreshGear();
		OnChangeLeftToggleValue(m_nDisplayIndex);
	}

	/// <summary>
	/// Applies a transcend result. Grade and Owned are set either way, and attributes only on
	/// success. A battle point toast, type 2 on success and 3 on failure, appears only for equipped
	/// gear whose BattlePoint changed from m_nCurBattlePoint. Below grade 5 the gear stays selected
	/// through direct mode; at grade 5 the selection is cleared.
	/// </summary>
	public void UpdateTranscendGear(int nGrade, bool bOwned, bool bIsSuccess, PDAccountHeroGearAttribute[] pdAccountHeroGearAttribute)
	{
		Debug.Log("Transcend Success");
		m_selectedGear.Grade = nGrade;
		m_selectedGear.Owned = bOwned;
		if (bIsSuccess)
		{
			if (pdAccountHeroGearAttribute != null)
			{
				for (int i = 0; i < pdAccountHeroGearAttribute.Length; i++)
				{
					UpdateSelectedGearAttribute(pdAccountHeroGearAttribute[i].id, pdAccountHeroGearAttribute[i].type, pdAccountHeroGearAttribute[i].value);
				}
			}
			if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find((EquippedHeroGear gear) => gear.HeroGear.AccountHeroGearId == m_selectedGear.AccountHeroGearId) != null && m_selectedGear.BattlePoint - m_nCurBattlePoint != 0)
			{
				ToastingEvent(string.Format(Config.instance.Dic["A05_TXT_007"], (m_selectedGear.BattlePoint - m_nCurBattlePoint).ToString("#,##0")), 2, ToastPosition.Bottom);
			}
		}
		else if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find((EquippedHeroGear gear) => gear.HeroGear.AccountHeroGearId == m_selectedGear.AccountHeroGearId) != null && m_selectedGear.BattlePoint - m_nCurBattlePoint != 0)
		{
			ToastingEvent(string.Format(Config.instance.Dic["A05_TXT_007"], (m_selectedGear.BattlePoint - m_nCurBattlePoint).ToString("#,##0")), 3, ToastPosition.Bottom);
		}
		UpdateBattlePowerEvent();
		RefreshGear();
		if (m_selectedGear.Grade < 5)
		{
			m_bIsDirect = true;
		}
		else
		{
			m_bIsDirect = false;
			m_selectedGear = null;
			m_nSelectedItemIndex = -1;
		}
		OnChangeLeftToggleValue(m_nDisplayIndex);
	}

	/// <summary>
	/// Writes the tier label in white and adds an Outline when the text lacks one. The outline
	/// values are set in both cases, so an existing outline gets the same look. A null transform is
	/// skipped.
	/// </summary>
	private void SetTierTextColor(Transform trText, int nTier)
	{
		if (!(trText == null))
		{
			Text txtTier = trText.GetComponent<Text>();
			txtTier.text = string.Format(Config.instance.Dic["A03_TXT_437"], nTier);
			txtTier.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			Outline outline = trText.GetComponent<Outline>();
			if (outline == null)
			{
				outline = trText.gameObject.AddComponent<Outline>();
				outline.effectColor = new Color32(44, 40, 37, byte.MaxValue);
				outline.effectDistance = new Vector2(1f, -1f);
				outline.useGraphicAlpha = true;
			}
			outline.effectColor = new Color32(44, 40, 37, byte.MaxValue);
			outline.effectDistance = new Vector2(1f, -1f);
			outline.useGraphicAlpha = true;
			trText.gameObject.SetActive(true);
		}
	}
}
