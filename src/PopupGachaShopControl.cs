/*
 * Drives the gacha shop popup: it converts pick results from packet data into client gear, item
 * and pet objects, fills the pick-point exchange lists, and plays the timed box-opening and
 * card-turning sequences. Awake caches the scene references and prefabs first, then runs the Init
 * methods, so later code relies on _panelBackground, _character and the prefabs being set.
 * _isPick1x chooses between the single-card and ten-card paths in ShakitBox and TurnOverCard, and
 * _index counts turned cards so the result buttons appear after the last card. List entries are
 * named "item" plus the product id, and later refreshes find them by that name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientCommon.PacketData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Object = UnityEngine.Object;

public partial class PopupGachaShopControl : MonoBehaviour
{
	/// <summary>
	/// Item withdraw mode; AutoInsertOn and AutoInsertOff change it together with the visible
	/// Auto/Manual button pair so the two never disagree.
	/// </summary>
	private bool _isItemWithdrawAuto = true;

	/// <summary>
	/// Pet withdraw mode; ChangePetWithdrawMode flips it and swaps the matching button pair under
	/// Display2.
	/// </summary>
	private bool _isPetWithdrawAuto = true;

	private bool _isReceive = true;

	private Animator _gachaAnimator1x;

	private Animator _gachaAnimator10x;

	private Character _character;

	private GameObject _gachaEffect;

	private GameObject _prefabInventorySlot;

	private GameObject _prefabOptionText;

	private GameObject _prefabPetSlot;

	private GameUI _gameUI;

	/// <summary>
	/// Page-init flags with fixed sizes (5, 6, 6); the item warehouse flags are sized at runtime in
	/// Awake instead.
	/// </summary>
	private bool[] _isInitPagesItemInventory = new bool[5];

	private bool[] _isInitPagesPetInventory = new bool[6];

	private bool[] _isInitPagesPetWarehouse = new bool[6];

	private InventorySlot _selectedInventorySlot;

	private PDAccountHeroPetEx[] _pickPetList;

	private PDAccountHeroGearEx[] _pickProductList;

	private PDPickWarehouseSlot[] _pickWarehouseList;

	private PopupCharacterPopupControl _popupCharacterCtrl;

	private ScrollSnap _snapInventory;

	private ScrollSnap _snapWarehouse;

	private Toggle _selectedToggle;

	private Transform _panelBackground;

	private Transform _panelEquipmentInfo;

	private Transform _panelInputNumber;

	private Transform _panelItemBox;

	private Transform _panelPetInfo;

	private Transform m_trPopupGachaDetail;

	private Text m_textItemFreeState;

	private Text m_textPetFreeState;

	private int _pageItemInventory = -1;

	private int _pageItemWarehouse = -1;

	private int _pagePetInventory = -1;

	private int _pagePetWarehouse = -1;

	private int _pickMethodItem = -1;

	private int _pickMethodPet = -1;

	private bool _isTutorial;

	private bool _isDisplayItemTimer;

	private bool _isDisplayPetTimer;

	private bool _isMoveItem;

	/// <summary>
	/// Selects the flow: true waits 2 s, animates one card and reveals it at once; false waits 5 s
	/// and lets the player turn ten cards.
	/// </summary>
	private bool _isPick1x;

	private bool[] _isInitPagesItemWarehouse;

	private int _countItem;

	/// <summary>
	/// Number of cards turned by TurnOverCard; in the ten-card flow the result buttons appear when
	/// it reaches 10.
	/// </summary>
	private int _index;

	private int _indexGear;

	private string _beforeBGM;

	public bool IsPick1X
	{
		get
		{
			return _isPick1x;
		}
		set
		{
			_isPick1x = value;
		}
	}

	public bool IsReceive
	{
		get
		{
			return _isReceive;
		}
		set
		{
			_isReceive = value;
		}
	}

	public event ArrangeInventoryDelegate ArrangeInventory;

	public event ExtendSlotsDelegate ExtendSlots;

	/// <summary>
	/// Takes a sound key such as "BTN", "BOX_OPEN", "SELECT_CARD" or "GET_CARD".
	/// </summary>
	public event PlaySoundDelegate OnPlaySound;

	public event SendPickMethodDelegate OnSendPickPet;

	public event SendSlotNumDelegate OnSendPickPetWarehouseWithdraw;

	public event SendVoidDelegate OnSendArrangePetInventory;

	public event SendVoidDelegate OnSendArrangePickPetWarehouse;

	public event SendVoidDelegate OnSendPickTenPet;

	private int m_nGachaCategoryIndex = -1;

	private float m_fTime;

	/// <summary>
	/// Grades 1 to 4 each have their own colour, and grade 1 is opaque white; any other grade,
	/// including 0 or negative values, keeps the opaque white set at the start.
	/// </summary>
	private Color32 GetGradeColor32(int nGrade)
	{
		Color32 result = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		switch (nGrade)
		{
		case 1:
			result = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			break;
		case 2:
			result = new Color32(116, 229, 33, byte.MaxValue);
			break;
		case 3:
			result = new Color32(16, 213, byte.MaxValue, byte.MaxValue);
			break;
		case 4:
			result = new Color32(252, 41, byte.MaxValue, byte.MaxValue);
			break;
		}
		return result;
	}

	/// <summary>
	/// Copies every stat, option and blessing field from the packet into a new HeroGear. The
	/// numeric id becomes a string key, and SocketCount is only the length of the sockets array, so
	/// sockets and runes must not be null because both Length values are read.
	/// </summary>
	private HeroGear SetHeroGear(PDAccountHeroGearEx heroGearEx)
	{
		HeroGear heroGear = new HeroGear
		{
			AccountHeroGearId = heroGearEx.id.ToString(),
			GearId = heroGearEx.gearId,
			Grade = heroGearEx.grade,
			Owned = heroGearEx.owned,
			Identified = heroGearEx.identified,
			EnchantLevel = heroGearEx.enchantLevel,
			ElementalId = heroGearEx.elemental,
			ElementalLevel = heroGearEx.elementalLevel,
			SocketCount = heroGearEx.sockets.Length,
			Strength = heroGearEx.strength,
			Agility = heroGearEx.agility,
			Stamina = heroGearEx.stamina,
			Intelligence = heroGearEx.intelligence,
			MaxHp = heroGearEx.maxHP,
			MaxMp = heroGearEx.maxMP,
			PhysicalOffense = heroGearEx.physicalOffense,
			MagicalOffense = heroGearEx.magicalOffense,
			PhysicalDefense = heroGearEx.physicalDefense,
			MagicalDefense = heroGearEx.magicalDefense,
			Accuracy = heroGearEx.accuracy,
			Dodge = heroGearEx.dodge,
			Critical = heroGearEx.critical,
			Block = heroGearEx.block,
			AttackSpeed = heroGearEx.attackSpeed,
			MoveSpeed = heroGearEx.moveSpeed,
			EquipRequirementIgnored = heroGearEx.equipRequirementIgnored,
			PhysicalOffenseAmp = heroGearEx.physicalOffenseAmp,
			MagicalOffenseAmp = heroGearEx.magicalOffenseAmp,
			PhysicalDefenseAmp = heroGearEx.physicalDefenseAmp,
			MagicalDefenseAmp = heroGearEx.magicalDefenseAmp,
			HpAmp = heroGearEx.hpAmp,
			OptStrength = heroGearEx.optStrength,
			OptAgility = heroGearEx.optAgility,
			OptIntelligence = heroGearEx.optIntelligence,
			OptStamina = heroGearEx.optStamina,
			OptMaxHp = heroGearEx.optMaxHP,
			OptMaxMp = heroGearEx.optMaxMP,
			OptPhysicalOffense = heroGearEx.optPhysicalOffense,
			OptMagicalOffense = heroGearEx.optMagicalOffense,
			OptPhysicalDefense = heroGearEx.optPhysicalDefense,
			OptMagicalDefense = heroGearEx.optMagicalDefense,
			OptAccuracy = heroGearEx.optAccuracy,
			OptDodge = heroGearEx.optDodge,
			OptCritical = heroGearEx.optCritical,
			OptBlock = heroGearEx.optBlock,
			OptAttackSpeed = heroGearEx.optAttackSpeed,
			OptMoveSpeed = heroGearEx.optMoveSpeed,
			OptPhysicalOffenseAmp = heroGearEx.optPhysicalOffenseAmp,
			OptMagicalOffenseAmp = heroGearEx.optMagicalOffenseAmp,
			OptHpAmp = heroGearEx.optHPAmp,
			OptMpAmp = heroGearEx.optMPAmp,
			OptHpPerSecond = heroGearEx.optHPPerSecond,
			OptMpPerSecond = heroGearEx.optMPPerSecond,
			OptHpPerHit = heroGearEx.optHPPerHit,
			OptMpPerHit = heroGearEx.optMPPerHit,
			OptAddDamage = heroGearEx.optAdditionalDamage,
			OptDamageReduction = heroGearEx.optDamageReduction,
			OptDamageReflex = heroGearEx.optDamageReflection,
			OptAllStat = heroGearEx.optAllStat,
			OptPhysicalDefenseAmp = heroGearEx.optPhysicalDefenseAmp,
			OptMagicalDefenseAmp = heroGearEx.optMagicalDefenseAmp,
			BlessStrength = heroGearEx.blessingStrength,
			BlessAgility = heroGearEx.blessingAgility,
			BlessIntelligence = heroGearEx.blessingIntelligence,
			BlessStamina = heroGearEx.blessingStamina,
			BlessCritical = heroGearEx.blessingCritical,
			SkillDegree = heroGearEx.skillDegree,
			AttrEnchantLevel = heroGearEx.attrEnchantLevel
		};
		// Each rune is added under the same string gear id, so the runes stay tied to this gear.
		for (int i = 0; i < heroGearEx.runes.Length; i++)
		{
			heroGear.HeroGearRuneList.Add(new HeroGearRune(heroGearEx.id.ToString(), heroGearEx.runes[i].id, heroGearEx.runes[i].value));
		}
		return heroGear;
	}

	/// <summary>
	/// Only the item id and owned flag are set; every other HeroItem member keeps its default.
	/// </summary>
	private HeroItem SetHeroItem(int itemID, bool isOwn = false)
	{
		return new HeroItem
		{
			ItemId = itemID,
			Owned = isOwn
		};
	}

	/// <summary>
	/// The pet belongs to the selected play character's account, and its account pet id is turned
	/// into a string to match the other client keys.
	/// </summary>
	private HeroPet CreateHeroPet(PDAccountHeroPetEx pet)
	{
		return new HeroPet(Config.instance.SelectedPlayCharacter.CharacterAccountId, pet.accountHeroPetId.ToString(), pet.petId, pet.level, pet.owned, pet.optDodge, pet.optDamageReflection, pet.optHPAmp, pet.optHpPerHit, pet.optAddDamage, pet.optDamageReduction, pet.optMaxHP, pet.optAccuracy, pet.optPhysicalOffenseAmp, pet.optMagicalOffenseAmp, pet.optPhysicalDefenseAmp, pet.optMagicalDefenseAmp);
	}

	/// <summary>
	/// Clears both buttons' listeners before adding new ones, so running this again on the same
	/// entry does not stack handlers. Each button gets its action first and then the "BTN" sound,
	/// which is the order they run in. The single yield lets the caller's yield return spread work
	/// over frames.
	/// </summary>
	private IEnumerator AddActionPickPointExchangeProduct(PickPointExchangeProduct product, Transform item)
	{
		item.Find("ButtonGetItem").GetComponent<Button>().onClick.RemoveAllListeners();
		item.Find("ImageRightSlot").GetComponent<Button>().onClick.RemoveAllListeners();
		item.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(delegate
		{
			OnBuyPickPointItem(item);
		});
		item.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(delegate
		{
			OnPlaySound("BTN");
		});
		item.Find("ImageRightSlot").GetComponent<Button>().onClick.AddListener(delegate
		{
			DisplayShopItemInfo(product);
		});
		item.Find("ImageRightSlot").GetComponent<Button>().onClick.AddListener(delegate
		{
			OnPlaySound("BTN");
		});
		yield return null;
	}

	/// <summary>
	/// bottomNum picks both the panel and the division: for example, bottomNum 0 fills
	/// DisplayBottom0 with the products whose Division is 1. An empty Content builds one entry per
	/// product. A filled one only refreshes the existing entries' affordability and remaining
	/// counts.
	/// </summary>
	private IEnumerator CreateDisplay2Bottom(int bottomNum)
	{
		Transform contents = _panelBackground.Find("Displays/Display2/DisplayBottom" + bottomNum + "/Scroll View/Viewport/Content");
		List<PickPointExchangeProduct> products = Config.instance.PickPointExchangeProductList.FindAll((PickPointExchangeProduct match) => match.Division == bottomNum + 1);
		if (contents.childCount == 0)
		{
			for (int i = 0; i < products.Count; i++)
			{
				// Each entry is a fresh copy of the Gacha_ItemChangePoint prefab from the gui_shop
				// bundle.
				Transform item = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "Gacha_ItemChangePoint").transform);
				PickPointExchangeProduct product = products[i];
				RectTransform itemRect = item.GetComponent<RectTransform>();
				item.Find("ButtonGetItem").GetComponent<Button>().onClick.RemoveAllListeners();
				item.Find("ImageRightSlot").GetComponent<Button>().GetComponent<Button>().onClick.RemoveAllListeners();
				// The lock image shows exactly when the cost is above the character's PickPoint,
				// which is the opposite of the button's interactable state set below.
				item.Find("ButtonGetItem/Image").gameObject.SetActive(products[i].PickPoint > _character.PickPoint);
				item.Find("ImageRightSlot").GetComponent<Button>().GetComponent<Button>().onClick.AddListener(delegate
				{
					DisplayShopItemInfo(product);
				});
				item.SetParent(contents);
				// Reset after SetParent so the new entry sits at the layout origin with unit scale
				// inside Content.
				itemRect.anchoredPosition3D = Vector3.zero;
				itemRect.localScale = Vector3.one;
				item.Find("ButtonGetItem").GetComponent<Button>().interactable = products[i].PickPoint <= _character.PickPoint;
				item.Find("ButtonGetItem/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_060"];
				// Shows the remaining exchanges, LimitCount minus ExchangedCount; a limit of 5
				// with 2 used shows 3.
				item.Find("ButtonGetItem/ImagePossibleCnt/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_055"], products[i].LimitCount - products[i].ExchangedCount);
				item.Find("ImageLeftSlot/TextName").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_054"];
				item.Find("ImageLeftSlot/TextName/Text").GetComponent<Text>().text = products[i].PickPoint.ToString("#,##0");
				// This name is the lookup key for the refresh branch below and for
				// UpdatePickPointExchangeProductBuyListItem.
				item.name = "item" + products[i].ProductId;
				// Type 1 shows a gear sprite and the ImageItemDis marker. Type 2 shows an item
				// sprite and hides the marker, with a count label only for counts above zero.
				// Other types keep the prefab defaults.
				switch (products[i].Type)
				{
				case 1:
					item.Find("ImageRightSlot/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + products[i].GearId);
					item.Find("ImageRightSlot/ImageItemDis").gameObject.SetActive(true);
					break;
				case 2:
					item.Find("ImageRightSlot/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + products[i].ItemId);
					item.Find("ImageRightSlot/ImageItemDis").gameObject.SetActive(false);
					if (products[i].ItemCount > 0)
					{
						item.Find("ImageRightSlot/TextCount").GetComponent<Text>().text = products[i].ItemCount.ToString();
						item.Find("ImageRightSlot/TextCount").gameObject.SetActive(true);
					}
					break;
				}
				// Runs the listener setup as a nested coroutine, so each product is finished
				// before the next is built.
				yield return AddActionPickPointExchangeProduct(products[i], item);
			}
		}
		else
		{
			// Refresh path: entries are found by name and updated one per frame.
			for (int i = 0; i < contents.childCount; i++)
			{
				Transform current = contents.Find("item" + products[i].ProductId);
				current.Find("ButtonGetItem").GetComponent<Button>().interactable = products[i].PickPoint <= _character.PickPoint;
				current.Find("ButtonGetItem/ImagePossibleCnt/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_055"], products[i].LimitCount - products[i].ExchangedCount);
				current.Find("ButtonGetItem/Image").gameObject.SetActive(products[i].PickPoint > _character.PickPoint);
				yield return null;
			}
		}
	}

	/// <summary>
	/// Timeline: the gacha BGM starts at 1.75 s and, from 5 s, GET_CARD plays ten times about 0.167
	/// s apart, roughly 1.67 s in all.
	/// </summary>
	private IEnumerator PlayGachaSound()
	{
		yield return new WaitForSeconds(1.75f);
		((InGame)(object)InGameController.Inst.ControlledView).PlayBGM("BGM_A_Gacha10_2", false);
		yield return new WaitForSeconds(3.25f);
		for (int i = 0; i < 10; i++)
		{
			OnPlaySound("GET_CARD");
			yield return new WaitForSeconds(0.167f);
		}
	}

	/// <summary>
	/// Both result displays are hidden first so nothing shows during the wait. After the wait the
	/// open sound plays. A single pull animates and reveals its card through CardInvoker; a ten
	/// pull only shows ButtonOpen and waits for the player.
	/// </summary>
	private IEnumerator ShakitBox()
	{
		_panelItemBox.Find("ImageItem").gameObject.SetActive(false);
		_panelItemBox.Find("ImageItems10").gameObject.SetActive(false);
		yield return new WaitForSeconds(_isPick1x ? 2f : 5f);
		OnPlaySound("BOX_OPEN");
		if (_isPick1x)
		{
			_gachaAnimator1x.Play("Gacha_Item");
			_panelItemBox.Find("ImageItem").gameObject.SetActive(true);
			CardInvoker();
		}
		else
		{
			_gachaAnimator10x.Play("ImageItems10");
			_panelItemBox.Find("ImageItems10").gameObject.SetActive(true);
			_panelItemBox.Find("ButtonOpen").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Hides ButtonOpen, then waits until layer 0 of the ten-card animator has played through once
	/// (normalizedTime of 1 or more). All active "item" buttons are made non-interactable first so
	/// the player cannot click during the automatic reveal. onClick.Invoke still runs their
	/// handlers, 0.2 s apart.
	/// </summary>
	private IEnumerator TurnOverAllCards()
	{
		_panelItemBox.Find("ButtonOpen").gameObject.SetActive(false);
		yield return new WaitUntil(() => 1f <= _gachaAnimator10x.GetCurrentAnimatorStateInfo(0).normalizedTime);
		Button[] buttons = _panelItemBox.Find("ImageItems10").GetComponentsInChildren<Button>();
		for (int i = 0; i < buttons.Length; i++)
		{
			if (buttons[i].name.StartsWith("item") && buttons[i].IsActive())
			{
				buttons[i].interactable = false;
			}
		}
		for (int i = 0; i < buttons.Length; i++)
		{
			if (buttons[i].name.StartsWith("item") && buttons[i].IsActive())
			{
				buttons[i].onClick.Invoke();
				yield return new WaitForSeconds(0.2f);
			}
		}
	}

	/// <summary>
	/// Both gacha animators are disabled before the card is changed. After 0.4 s the Item child
	/// appears, the card's button is disabled so it cannot be turned twice, and the frame sprite
	/// depends on isUnique. After another 0.4 s, a single pull or the tenth turned card (_index ==
	/// 10) swaps ButtonOpen for the result buttons.
	/// </summary>
	private IEnumerator TurnOverCard(Transform card, bool isUnique)
	{
		_gachaAnimator1x.enabled = false;
		_gachaAnimator10x.enabled = false;
		CreateOpenCardEffect(card);
		OnPlaySound("SELECT_CARD");
		yield return new WaitForSeconds(0.4f);
		card.Find("Item").gameObject.SetActive(true);
		card.GetComponent<Button>().enabled = false;
		card.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", isUnique ? "frm_gachacard_04" : "frm_gachacard_02");
		_index++;
		yield return new WaitForSeconds(0.4f);
		if (_isPick1x || _index == 10)
		{
			_panelItemBox.Find("ButtonOpen").gameObject.SetActive(false);
			_panelItemBox.Find("Buttons").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Refreshes only the remaining counts of Division 1 products under DisplayBottom0, one per
	/// frame. The entries must already exist under their "item" plus product id names.
	/// </summary>
	private IEnumerator UpdatePickPointExchangeProductBuyListItem()
	{
		Transform trnfParent = _panelBackground.Find("Displays/Display2/DisplayBottom0/Scroll View/Viewport/Content");
		List<PickPointExchangeProduct> products = Config.instance.PickPointExchangeProductList.FindAll((PickPointExchangeProduct a) => a.Division == 1);
		for (int i = 0; i < products.Count; i++)
		{
			trnfParent.Find("item" + products[i].ProductId + "/ButtonGetItem/ImagePossibleCnt/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_055"], products[i].LimitCount - products[i].ExchangedCount);
			yield return null;
		}
	}

	/// <summary>
	/// Turns auto withdraw on and shows the Auto button in place of Manual.
	/// </summary>
	private void AutoInsertOn()
	{
		_isItemWithdrawAuto = true;
		_panelBackground.Find("Displays/Display1/ImageLeftBg/ButtonAuto").gameObject.SetActive(true);
		_panelBackground.Find("Displays/Display1/ImageLeftBg/ButtonManual").gameObject.SetActive(false);
	}

	/// <summary>
	/// Turns auto withdraw off and shows the Manual button in place of Auto.
	/// </summary>
	private void AutoInsertOff()
	{
		_isItemWithdrawAuto = false;
		_panelBackground.Find("Displays/Display1/ImageLeftBg/ButtonAuto").gameObject.SetActive(false);
		_panelBackground.Find("Displays/Display1/ImageLeftBg/ButtonManual").gameObject.SetActive(true);
	}

	/// <summary>
	/// Caches the references and prefabs, and the Init calls run afterwards even when the try block
	/// fails part-way. For the Japan country type, ready placement content is shown and then
	/// requested again; otherwise it is only requested.
	/// </summary>
	private void Awake()
	{
		try
		{
			_gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
			_character = Config.instance.SelectedPlayCharacter;
			_panelBackground = transform.Find("PopupBackground");
			// One page holds 20 warehouse slots, rounded up; for example, 45 slots gives
			// Ceil(2.25) = 3 page flags.
			int pageCount = (int)Mathf.Ceil(Config.instance.GameConfig.PickWarehouseSlotCount / 20f);
			_isInitPagesItemWarehouse = new bool[pageCount];
			_gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
			_prefabInventorySlot = Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "InvenItem");
			_prefabPetSlot = Config.instance.LoadBundleAsset<GameObject>("gui_shop", "PetInvenSlot");
			_prefabOptionText = Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "TextOpt");
			_panelBackground.Find("ImageDia").gameObject.SetActive(false);
		}
		catch
		{
			_gameUI.DisplayToastMessage(":: ERROR 0 ::", 1, ToastPosition.Center);
		}
		InitShopDisplay();
		InitUserProperty();
		InitString();
		if (Config.CountryType == EnCountryType.Japan && (object)Config.instance.PlacementGacha != null)
		{
			if (Config.instance.PlacementGacha.IsContentReady())
			{
				Config.instance.PlacementGacha.ShowContent();
				Config.instance.PlacementGacha.RequestContent();
			}
			else
			{
				Config.instance.PlacementGacha.RequestContent();
			}
		}
	}

	/// <summary>
	/// Besides toggling the mode, this closes the pet info panel if one was opened.
	/// </summary>
	private void ChangePetWithdrawMode()
	{
		OnPlaySound("BTN");
		_isPetWithdrawAuto = !_isPetWithdrawAuto;
		_panelBackground.Find("Displays/Display2/ButtonManual").gameObject.SetActive(!_isPetWithdrawAuto);
		_panelBackground.Find("Displays/Display2/ButtonAuto").gameObject.SetActive(_isPetWithdrawAuto);
		if (_panelPetInfo != null)
		{
			_panelPetInfo.gameObject.SetActive(false);
		}
	}

	private void CheckPickFree()
	{
	}

	private void CheckPickPetFree()
	{
	}
}
