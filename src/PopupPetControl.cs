/*
 * Drives a two-tab popup whose first tab handles pets and whose second handles beads. Awake starts
 * a coroutine that preloads both display prefabs from the "gui_pet" bundle, then localizes the
 * title and tab labels and wires the tab toggles. When a toggle turns on, m_nDisplayIndex is set
 * and ChangeDisplay hides every display. It then either instantiates the chosen display on its
 * first visit (running InitPet or InitBead) or reactivates the existing one, and afterwards
 * refreshes the notice marks. Requests such as equipping, disassembling or making beads are
 * exposed as public events for subscribers. EntryAction opens the popup on the pet tab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using LitJson;

public partial class PopupPetControl : MonoBehaviour
{
	public event EquipPetDelegate	EquipPetEvent;

	public event UnEquipPetDelegate	UnEquipPetEvent;

	public event ParticipatePetDelegate ParticipatePetEvent;

	public event UnParticipatePet UnParticipatePetEvent;

	public event ArrangePetInventoryDelegate ArrangePetInventoryEvent;

	public event DisassemblePetDelegate DisassemblePetEvent;

	public event DiaDisassemblePetDelegate DiaDisassemblePetEvent;

	public event LevelUpPetDelegate LevelUpPetEvent;

	public event BeadMakeOneDelegate BeadMakeOneEvent;

	public event BeadMakeDozenDelegate BeadMakeDozenEvent;

	public event BeadEquipDelegate BeadEquipEvent;

	public event BeadUnEquipDelegate BeadUnEquipEvent;

	public event BeadArrangeInventoryDelegate BeadArrangeInventoryEvent;

	public event BeadEnchantDelegate BeadEnchantEvent;

	public event BeadMakeStepChangeDelegate BeadMakeStepChangeEvent;

	public event OpenGetWayPopupDelegate OpenGetWayPopupEvent;

	public event OpenGachaPopupDelegate OpenGachaPopupEvent;

	public event PlaySoundDelegate PlaySound;

	public event ToastingDelegate ToastingEvent;

	public event PetSlotExtendDelegate	PetSlotExtendEvent;

	public event BeadSocketExtendDelegate	BeadSocketExtendEvent;

	/// <summary>
	/// Sizes both display arrays and the preload loop, and matches the two toggles Toggle0 and
	/// Toggle1, so m_nDisplayIndex must stay within 0..1 when ChangeDisplay indexes with it.
	/// </summary>
	private const int k_nDisplayCount = 2;
	private const int k_nInvenPageSlotCount = 20;
	private const int k_nDisassemblePageSlotCount = 20;
	private const int k_nBeadMaxLevel = 100;
	private const int k_nBeadInvenPageSlotCount = 20;

	// common
	private GameObject[] m_objDisplay = new GameObject[k_nDisplayCount];
	private Transform[] m_trnfDisplay = new Transform[k_nDisplayCount];
	/// <summary>
	/// -1 means no display has been shown yet, so the first switch to index 0 passes the equality
	/// guard in OnChangeDisplayToggleValue.
	/// </summary>
	private int m_nDisplayIndex = -1;
	private Transform Canvas2 = null;
	/// <summary>
	/// Looks up "Canvas2" by name on first access only and caches it; if no such object exists,
	/// reading .transform on the null result throws.
	/// </summary>
	private Transform m_trnfCanvas2
	{
		get
		{
			if (Canvas2 == null)
			{
				Canvas2 = GameObject.Find("Canvas2").transform;
			}

			return Canvas2;
		}
	}
	private Transform m_trnfBg;

	// pet
	private Transform m_trnfExtSlot;
	private Transform m_trnfEquip;
	private Transform m_trnfDisassemble;
	private Transform m_trnfInventory;
	private Transform m_trnfBuff;
	private Transform m_trnfInvenContent;
	private Transform m_trnfDisassembleInven;
	private RectTransform m_trnfPetSelectImage;	// 펫 선택 이미지
	private RectTransform m_trnfMenuSelectImage;	// 펫 선택 메뉴의 선택 이미지
	private PetInventorySlot m_selectedInventoryPet;
	private EquippedPet m_selectedEquippedPet;
	private List<PetInventorySlot> m_pastPetInventoryList;	// 해체버튼 토글시 필요
	private List<PetInventorySlot> m_petInventoryList;
	private List<EquippedPet> m_equippedPetList;

	// pet - disassemble
	private bool m_bDisassembleMode;
	private List<int> m_nDisassemblePetList = new List<int>();
	private bool m_bFinishCreatingPetSlot;
	private int m_nUnEquipPetSlotId;
	private int m_nDisassemblePoint;
	private int DisassembleUnOwnDia;
	private int DisassembleUnOwnHeart;
	private bool diSassembleMode;

	// bead
	private Transform m_trnfBeadEquip;
	private Transform m_trnfBeadLevel;
	private Transform m_trnfBeadFabricating;
	private Transform m_trnfBeadInventory;
	private Transform m_trnfBeadLeftDisplay;
	private Transform m_trnfBeadInventoryContent;

	// bead - inventory
	private BeadInventorySlot m_selectedInvenBead;
	private BeadSocket m_selectedSocketBead;
	private HeroBead m_selectedLevelUpBead;
	private List<BeadInventorySlot> m_pastBeadInventory = new List<BeadInventorySlot>();	// 정리버튼 토글시 필요
	private List<BeadInventorySlot> m_beadInventory = new List<BeadInventorySlot>();
	private int m_nTotalMaterialExp;
	private List<int> m_nMaterialList = new List<int>();
	private Dictionary<int, Transform> m_trnfBeadDisplayDic = new Dictionary<int, Transform>();
	private bool m_bBeadLevelUpMode;
	private bool m_bIsFabricating;
	private bool m_bIsInvenBead;
	private bool m_bFinishCreatingBeadSlot;

	private GameObject objSuccessEffect;

	private Transform m_trnfModelBox;
	private Camera m_modelCamera;
	private Transform m_trnfLastSelectedModel;
	private int m_nNowPage = 0;
	private ScrollSnap m_scrollSnap;

	// bead - inventory - bead
	private int m_nBeadNowPage = 0;
	private ScrollSnap m_BeadScrollSnap;

	// assets
	private Dictionary<string, GameObject> m_objectDic = new Dictionary<string, GameObject>();

	// alert
	private bool m_bCreatePetInfo;
	private bool m_bCreateBeadInfo;
	private bool m_bCreateBeadStepHelp;
	private bool m_bCreateAlert;

	// buff
	private Transform m_trnfPetBuffPopup;

	/// <summary>
	/// LoadResource yields before loading anything, so the transform, string and toggle setup below
	/// finishes first; a tab opened before its prefab arrives is loaded synchronously by
	/// ChangeDisplay instead.
	/// </summary>
	void Awake ()
	{
		StartCoroutine(LoadResource());

		InitTransform();

		InitString();

		InitToggle();
	}

	void InitTransform ()
	{
		m_trnfBg = transform.Find("PopupBackground");
	}

	void InitString ()
	{
		m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A31_NAME_001"];

		Transform trnfToggles = m_trnfBg.Find("Toggles");
		trnfToggles.Find("Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_001"];
		trnfToggles.Find("Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_002"];
	}

	void InitToggle ()
	{
		Transform trnfToggles = m_trnfBg.Find("Toggles");
		// Clearing runtime listeners first keeps a repeated InitToggle from stacking duplicate
		// handlers.
		trnfToggles.Find("Toggle0").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
		trnfToggles.Find("Toggle0").GetComponent<Toggle>().onValueChanged.AddListener(
			delegate(bool value)
			{
				if (value)
				{
					OnChangeDisplayToggleValue(0);
				}
				else
				{
					OffChangeDisplayToggleValue(0);
				}
			});

		trnfToggles.Find("Toggle1").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
		trnfToggles.Find("Toggle1").GetComponent<Toggle>().onValueChanged.AddListener(
			delegate(bool value)
			{
				if (value)
				{
					OnChangeDisplayToggleValue(1);
				}
				else
				{
					OffChangeDisplayToggleValue(1);
				}
			});

		InsertSoundEvent(trnfToggles.Find("Toggle0"), 1);
		InsertSoundEvent(trnfToggles.Find("Toggle1"), 1);

		// ChangeToggleLabel reads each toggle's current isOn, so these calls only sync the label
		// styles with the starting toggle state; no display is switched here.
		OffChangeDisplayToggleValue(0);
		OffChangeDisplayToggleValue(1);

		// The bead tab is shown only when activation entry 43 is activated; if the list has no
		// such entry, Find returns null and this line throws.
		trnfToggles.Find("Toggle1").gameObject.SetActive(Config.instance.MenuActivationList.Find(a => a.ActivationNo == 43).IsMenuActivated);
	}

	IEnumerator LoadResource()
	{
		// The first yield defers loading by one frame, and the yield inside the loop spreads the
		// work to one prefab per frame.
		yield return null;

		for (int i = 0; i < k_nDisplayCount; i++)
		{
			m_objDisplay[i] = Config.instance.LoadBundleAsset<GameObject>("gui_pet", "Display" + i);

			yield return null;
		}
	}

	public void EntryAction ()
	{
		// Setting isOn fires onValueChanged only when the value actually changes, and a repeated
		// switch to index 0 is also stopped by the guard in OnChangeDisplayToggleValue.
		m_trnfBg.Find("Toggles/Toggle0").GetComponent<Toggle>().isOn = true;
	}

	private void OnChangeDisplayToggleValue (int nDisplayIndex)
	{
		// Prevents a toggle that is already selected from re-instantiating or re-initializing its
		// display.
		if (m_nDisplayIndex == nDisplayIndex)
		{
			return;
		}

		Toggle toggle = m_trnfBg.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();
		ChangeToggleLabel(toggle);

		m_nDisplayIndex = nDisplayIndex;
		ChangeDisplay();
	}

	private void OffChangeDisplayToggleValue (int nDisplayIndex)
	{
		Toggle toggle = m_trnfBg.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();
		ChangeToggleLabel(toggle);
	}

	private void ChangeToggleLabel (Toggle toggle)
	{
		Text label = toggle.transform.Find("Label").GetComponent<Text>();

		// Selected labels get font size 33, a dark colour and an outline; unselected ones get size
		// 30, a light colour and no outline.
		if (toggle.isOn)
		{
			label.fontSize = 33;
			label.color = new Color32(109, 60, 30, 255); // 6D3C1E
			label.transform.GetComponent<Outline>().enabled = true;
		}
		else
		{
			label.fontSize = 30;
			label.color = new Color32(219, 167, 113, 255); // DBA771
			label.transform.GetComponent<Outline>().enabled = false;
		}
	}

	/// <summary>
	/// displayIndex에 해당하는 Display로 변경(요기서 모든 전처리를 함)
	/// </summary>
	private void ChangeDisplay ()
	{
		Character character = Config.instance.SelectedPlayCharacter;

		// Holds the first inventory slot containing a HeroItem with ItemId 33001, or null if there
		// is none.
		InventorySlot slot = character.InventoryList.Find(match => (match.SlotItem is HeroItem) && ((HeroItem)match.SlotItem).ItemId == 33001);

		// True only when main quest progress is past the quest required by the menu entry titled
		// with the TITLEOPEN_NAME_0035 text, and either that item is held or the free pick timer
		// has reached the interval. For example, with an interval of 600, a duration of 599 gives
		// false and 600 gives true.
		bool bHasExtraItem = character.MainQuestId > Config.instance.MenuActivationList.Find(match => match.Title == Config.instance.Dic["TITLEOPEN_NAME_0035"]).RequiredMainQuestId 
				&& (slot != null || !(character.CurrentFreePetPickDuration < Config.instance.GameConfig.PickPetFreeInterval));

		// 다른 display 숨기기
		for (int i = 0; i < m_trnfDisplay.Length; i++)
		{
			if (m_trnfDisplay[i] != null)
			{
				m_trnfDisplay[i].gameObject.SetActive(false);
			}
		}

		// 해당 Display가 없으면 생성
		if (m_trnfDisplay[m_nDisplayIndex] == null)
		{
			if (m_objDisplay[m_nDisplayIndex] == null)
			{
				m_objDisplay[m_nDisplayIndex] = Config.instance.LoadBundleAsset<GameObject>("gui_pet", "Display" + m_nDisplayIndex);
			}

			// Each display is instantiated once and then kept; later visits only reactivate it in
			// the else branch.
			m_trnfDisplay[m_nDisplayIndex] = Instantiate(m_objDisplay[m_nDisplayIndex]).transform;
			m_trnfDisplay[m_nDisplayIndex].name = "Display" + m_nDisplayIndex;
			m_trnfDisplay[m_nDisplayIndex].SetParent(m_trnfBg);
			// Every display is placed at the same fixed offset inside the background at unit
			// scale.
			m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(135.0f, -17.0f, 0.0f);
			m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().localScale = Vector3.one;

			switch (m_nDisplayIndex)
			{
			case 0:
			{
				InitPet();
				break;
			}

			case 1:
			{
				InitBead();
				break;
			}
			}
		}
		else
		{
			m_trnfDisplay[m_nDisplayIndex].gameObject.SetActive(true);

			switch (m_nDisplayIndex)
			{
				case 0:
				{
					break;
				}

				case 1:
				{
					// Returning to the bead tab refreshes the dia display, while returning to the
					// pet tab needs no refresh here.
					UpdateDia();
					break;
				}
			}
		}

		m_trnfBg.Find("Toggles/Toggle0/ContentsNoticeMark").gameObject.SetActive(bHasExtraItem);
		// Requires m_trnfEquip to be assigned before this line runs, because this line reads it on
		// every display change.
		m_trnfEquip.Find("Menu/ButtonGacha/ContentsNoticeMark").gameObject.SetActive(bHasExtraItem);
	}


	/// <summary>
	/// Searches the list on every read for the equipped pet whose account id matches the
	/// character's activated pet, and yields null when none matches.
	/// </summary>
	EquippedPet m_participatedPet { get { return m_equippedPetList.Find(pet => pet.HeroPet.AccountHeroPetId == Config.instance.SelectedPlayCharacter.ActivatedAccountHeroPetId); } }
}
