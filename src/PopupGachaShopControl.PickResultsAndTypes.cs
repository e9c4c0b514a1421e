/*
 * Turns pick (gacha) responses into the result popup, and refreshes the warehouse, inventory and
 * gold displays around it. The single-pick handlers (costume and product) clear the result slot in
 * _panelItemBox and rebind the 1x and 10x repeat buttons. They then fill a face-down card, play
 * the shake and box effect, and refresh warehouse slots only while Display1 exists. The ten-pick
 * handlers store the response lists, reset their indices and hand off to the matching _Repeat
 * routine. Each pick handler sets _isReceive to true. Warehouse slots are laid out twenty per
 * grid.
 */
using ClientCommon;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class PopupGachaShopControl : MonoBehaviour
{

	public delegate void ArrangeInventoryDelegate(int sortInventoryType);

	public delegate void ExtendSlotsDelegate(int sortInventoryType, int slotCount);

	private enum PetInfoType
	{
		Gacha,
		Warehouse,
		Inventory
	}

	public delegate void PlaySoundDelegate(string soundName);

	public delegate void SendPickMethodDelegate(int pickMethod, int categoryId);

	public delegate void SendSlotNumDelegate(int slotIndex);

	public delegate void SendVoidDelegate();

	/// <summary>
	/// Shows one costume pick: the card frame and Effect depend on the item's grade, and the repeat
	/// buttons show the costume prices.
	/// </summary>
	public void UpdatePickCostume(CommandBody.PickCostumeResponseBody body)
	{
		_isReceive = true;

		// 선택 루틴.
		DisplayPopupItemBox();

		// Clears whatever the previous result left in the slot before it is filled again. The item
		// stays inactive here, and the card click below starts TurnOverCard.
		ResetSlot(_panelItemBox.Find("ImageItem/Item"), false);

		_panelItemBox.Find("ButtonOpen").gameObject.SetActive(false);
		_panelItemBox.Find("ImageItem/Item").gameObject.SetActive(false);
		_panelItemBox.Find("ImageItem/Item/ImageEquipment").gameObject.SetActive(true);

		_panelItemBox
			.Find("Buttons/Button10/ImageDia/Text")
			.GetComponent<Text>()
			.text = Config.instance.GameConfig.PickCostume10xUnOwnDia.ToString("#,##0");

		// Each response re-registers the listeners, so clearing them first stops one click from
		// firing several picks. Two listeners are then added, the pick and the button sound, and
		// both run on one click.
		_panelItemBox
			.Find("Buttons/Button10")
			.GetComponent<Button>()
			.onClick
			.RemoveAllListeners();
		_panelItemBox
			.Find("Buttons/Button10")
			.GetComponent<Button>()
			.onClick
			.AddListener(() =>
			{
				OnPick10xCostume();
			});
		_panelItemBox
			.Find("Buttons/Button10")
			.GetComponent<Button>()
			.onClick
			.AddListener(() =>
			{
				OnPlaySound("BTN");
			});

		_panelItemBox
			.Find("Buttons/Button1/ImageDia/Text")
			.GetComponent<Text>()
			.text = Config.instance.GameConfig.PickCostume1xUnOwnDia.ToString("#,##0");

		_panelItemBox
			.Find("Buttons/Button1")
			.GetComponent<Button>()
			.onClick
			.RemoveAllListeners();
		_panelItemBox
			.Find("Buttons/Button1")
			.GetComponent<Button>()
			.onClick
			.AddListener(() =>
			{
				OnPick1xCostume();
			});
		_panelItemBox
			.Find("Buttons/Button1")
			.GetComponent<Button>()
			.onClick
			.AddListener(() =>
			{
				OnPlaySound("BTN");
			});

		// The HeroItem built from the item id and owned flag is captured by the card and info
		// click closures below.
		HeroItem heroItem = SetHeroItem(body.addedPickWarehouseSlot.cm_itemId, body.addedPickWarehouseSlot.cm_owned);

		_panelItemBox
			.Find("ImageItem")
			.GetComponent<Button>()
			.onClick
			.RemoveAllListeners();

		// Grade 4 gets frm_gachacard_03 and an active Effect, and any other grade gets
		// frm_gachacard_01. The click flag uses Grade >= 4 instead.
		_panelItemBox
			.Find("ImageItem")
			.GetComponent<Image>()
			.sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop",
								heroItem.Item.Grade == 4 ? "frm_gachacard_03" : "frm_gachacard_01");

		_panelItemBox
			.Find("ImageItem")
			.GetComponent<Button>()
			.onClick
			.AddListener(() =>
			{
				StartCoroutine(TurnOverCard(_panelItemBox.Find("ImageItem"), heroItem.Item.Grade >= 4));
			});

		_panelItemBox
			.Find("ImageItem/Effect")
			.gameObject
			.SetActive(heroItem.Item.Grade == 4);

		// Earlier info listeners on ImageEquipment are cleared first, so only the current result
		// opens its info.
		_panelItemBox
			.Find("ImageItem/Item/ImageEquipment")
			.GetComponent<Button>()
			.onClick
			.RemoveAllListeners();
		_panelItemBox
			.Find("ImageItem/Item/ImageEquipment")
			.GetComponent<Button>()
			.onClick
			.AddListener(() =>
			{
				OpenGachaHeroItemInfo(heroItem, body.addedPickWarehouseSlot.cm_count);
			});

		_panelItemBox
			.Find("ImageItem/Item/ImageEquipment")
			.GetComponent<Image>()
			.sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + body.addedPickWarehouseSlot.cm_itemId);

		// The grade is padded to two digits, so grade 3 loads "grd_03".
		_panelItemBox
			.Find("ImageItem/Item/ImageFrame")
			.GetComponent<Image>()
			.sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroItem.Item.Grade.ToString("00"));

		_panelItemBox
			.Find("ImageItem/Item/Text")
			.GetComponent<Text>()
			.text = heroItem.Item.Name;

		// A count of zero or less leaves TextCount as ResetSlot left it.
		if (body.addedPickWarehouseSlot.cm_count > 0)
		{
			_panelItemBox.Find("ImageItem/Item/TextCount").gameObject.SetActive(true);
			_panelItemBox.Find("ImageItem/Item/TextCount").GetComponent<Text>().text = body.addedPickWarehouseSlot.cm_count.ToString();
		}

		if (body.addedPickWarehouseSlot.cm_owned == true)
		{
			_panelItemBox.Find("ImageItem/Item/ImageBelong").gameObject.SetActive(true);
		}
		else
		{
			_panelItemBox.Find("ImageItem/Item/ImageBelong").gameObject.SetActive(false);
		}
		StartCoroutine(ShakitBox());

		DisplayPopupItemBoxEffect();

		// Warehouse slots exist only while Display1 is built under the background, so the refresh
		// is skipped otherwise.
		if (_panelBackground.Find("Displays/Display1") != null)
		{
			UpdateWarehouseSlotAll();
		}

		InitUserProperty();

		// Pick method 3 also refreshes the inventory slots.
		if (_pickMethodItem == 3 && _panelBackground.Find("Displays/Display1") != null)
		{
			UpdateInventorySlotAll();
		}
	}

	/// <summary>
	/// Shows one product pick, either gear or an item. Unlike the costume path, it ends with
	/// CheckPickFree.
	/// </summary>
	public void UpdatePickProduct(CommandBody.PickProductResponseBody product)
	{
		_isReceive = true;

		// 선택 루틴.
		DisplayPopupItemBox();

		ResetSlot(_panelItemBox.Find("ImageItem/Item"), false);

		_panelItemBox.Find("ButtonOpen").gameObject.SetActive(false);
		_panelItemBox.Find("ImageItem/Item").gameObject.SetActive(false);
		_panelItemBox.Find("ImageItem/Item/ImageEquipment").gameObject.SetActive(true);

		// For category index 9 or 10 both repeat buttons are hidden and keep their old listeners.
		if (m_nGachaCategoryIndex == 9 || m_nGachaCategoryIndex == 10)
		{
			_panelItemBox.Find("Buttons/Button1").gameObject.SetActive(false);
			_panelItemBox.Find("Buttons/Button10").gameObject.SetActive(false);
		}
		else
		{
			_panelItemBox.Find("Buttons/Button1").gameObject.SetActive(true);
			_panelItemBox.Find("Buttons/Button10").gameObject.SetActive(true);
			_panelItemBox
				.Find("Buttons/Button10/ImageDia/Text")
				.GetComponent<Text>()
				.text = Config.instance.GameConfig.Pick10xUnOwnDia.ToString("#,##0");

			_panelItemBox
				.Find("Buttons/Button10")
				.GetComponent<Button>()
				.onClick
				.RemoveAllListeners();
			_panelItemBox
				.Find("Buttons/Button10")
				.GetComponent<Button>()
				.onClick
				.AddListener(() =>
				{
					OnPick10xItem();
				});

			_panelItemBox
				.Find("Buttons/Button10")
				.GetComponent<Button>()
				.onClick
				.AddListener(() =>
				{
					OnPlaySound("BTN");
				});

			_panelItemBox
				.Find("Buttons/Button1/ImageDia/Text")
				.GetComponent<Text>()
				.text = Config.instance.GameConfig.Pick1xUnOwnDia.ToString("#,##0");

			_panelItemBox
				.Find("Buttons/Button1")
				.GetComponent<Button>()
				.onClick
				.RemoveAllListeners();
			_panelItemBox
				.Find("Buttons/Button1")
				.GetComponent<Button>()
				.onClick
				.AddListener(() =>
				{
					OnPick1xItem();
				});

			_panelItemBox
				.Find("Buttons/Button1")
				.GetComponent<Button>()
				.onClick
				.AddListener(() =>
				{
					OnPlaySound("BTN");
				});
		}

		// Type 1 builds the gear from product.addedGear, and type 2 builds an item from the slot's
		// id. For any other type the card is not rebound, but the shake, effect and refreshes
		// still run.
		if (product.addedPickWarehouseSlot.pickWarehouseItemType == 1)
		{
			HeroGear gear = SetHeroGear(product.addedGear);

			_panelItemBox
				.Find("ImageItem")
				.GetComponent<Button>()
				.onClick
				.RemoveAllListeners();

			_panelItemBox
				.Find("ImageItem")
				.GetComponent<Image>()
				.sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop",
									gear.Grade == 4 ? "frm_gachacard_03" : "frm_gachacard_01");

			_panelItemBox
				.Find("ImageItem")
				.GetComponent<Button>()
				.onClick
				.AddListener(() =>
				{
					StartCoroutine(TurnOverCard(_panelItemBox.Find("ImageItem"), gear.Grade >= 4));
				});

			_panelItemBox
				.Find("ImageItem/Effect")
				.gameObject
				.SetActive(gear.Grade == 4);

			_panelItemBox
				.Find("ImageItem/Item/ImageEquipment")
				.GetComponent<Button>()
				.onClick
				.RemoveAllListeners();

			_panelItemBox
				.Find("ImageItem/Item/ImageEquipment")
				.GetComponent<Button>()
				.onClick
				.AddListener(() =>
				{
					OpenGachaHeroGearInfo(gear);
				});

			_panelItemBox
				.Find("ImageItem/Item/Text")
				.GetComponent<Text>()
				.text = gear.ItemName;

			// The option badge shows when the summed bless stats are positive. For example, only
			// BlessCritical 1 on a grade-5 gear gives a sum of 1 and loads "opt_05".
			if (gear.BlessAgility + gear.BlessIntelligence + gear.BlessStamina + gear.BlessStrength + gear.BlessCritical > 0)
			{
				_panelItemBox.Find("ImageItem/Item/ImageOption").gameObject.SetActive(true);
				_panelItemBox.Find("ImageItem/Item/ImageOption").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + gear.Grade.ToString("00"));
			}
			else
			{
				_panelItemBox.Find("ImageItem/Item/ImageOption").gameObject.SetActive(false);
			}

			// Gear draws its picture through DisplayHeroGearImage, while items set the
			// ImageEquipment sprite directly.
			DisplayHeroGearImage(_panelItemBox.Find("ImageItem/Item"), gear, true);
		}
		else if (product.addedPickWarehouseSlot.pickWarehouseItemType == 2)
		{
			HeroItem item = SetHeroItem(product.addedPickWarehouseSlot.cm_itemId, product.addedPickWarehouseSlot.cm_owned);

			_panelItemBox
				.Find("ImageItem")
				.GetComponent<Button>()
				.onClick
				.RemoveAllListeners();

			_panelItemBox
				.Find("ImageItem")
				.GetComponent<Button>()
				.onClick
				.AddListener(() =>
				{
					// Item results always turn over with false, and their Effect stays off.
					StartCoroutine(TurnOverCard(_panelItemBox.Find("ImageItem"), false));
				});

			_panelItemBox
				.Find("ImageItem/Effect")
				.gameObject
				.SetActive(false);

			_panelItemBox
				.Find("ImageItem/Item/ImageEquipment")
				.GetComponent<Button>()
				.onClick
				.RemoveAllListeners();

			_panelItemBox
				.Find("ImageItem/Item/ImageEquipment")
				.GetComponent<Button>()
				.onClick
				.AddListener(() =>
				{
					OpenGachaHeroItemInfo(item, product.addedPickWarehouseSlot.cm_count);
				});

			_panelItemBox
				.Find("ImageItem/Item/ImageEquipment")
				.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + product.addedPickWarehouseSlot.cm_itemId);

			_panelItemBox
				.Find("ImageItem/Item/Text")
				.GetComponent<Text>()
				.text = item.Item.Name;

			if (product.addedPickWarehouseSlot.cm_count > 0)
			{
				_panelItemBox.Find("ImageItem/Item/TextCount").gameObject.SetActive(true);
				_panelItemBox.Find("ImageItem/Item/TextCount").GetComponent<Text>().text = product.addedPickWarehouseSlot.cm_count.ToString();
			}

			if (product.addedPickWarehouseSlot.cm_owned == true)
			{
				_panelItemBox.Find("ImageItem/Item/ImageBelong").gameObject.SetActive(true);
			}
			else
			{
				_panelItemBox.Find("ImageItem/Item/ImageBelong").gameObject.SetActive(false);
			}
		}
		StartCoroutine(ShakitBox());

		DisplayPopupItemBoxEffect();

		if (_panelBackground.Find("Displays/Display1") != null)
		{
			UpdateWarehouseSlotAll();
		}

		InitUserProperty();

		if (_pickMethodItem == 3 && _panelBackground.Find("Displays/Display1") != null)
		{
			UpdateInventorySlotAll();
		}
		CheckPickFree();
	}

	/// <summary>
	/// Replaces _pickPetList with the response's pets and resets _index before
	/// UpdatePickTenPet_Repeat runs. Pet slots refresh only while Display2 exists.
	/// </summary>
	public void UpdatePickTenPet(CommandBody.PickTenPetResponseBody responseBody)
	{
		_index = 0;
		_isReceive = true;

		_pickPetList = responseBody.addedPets;

		UpdatePickTenPet_Repeat();

		InitUserProperty();

		CheckPickPetFree();

		if (_panelBackground.Find("Displays/Display2") != null)
		{
			UpdatePetWarehouseSlotAll();
			UpdatePetInventorySlotAll();
		}
	}

	/// <summary>
	/// Resets both the gear and warehouse indices, because UpdatePickTenProduct_Repeat reads the
	/// two lists stored here.
	/// </summary>
	public void UpdatePickTenProduct(CommandBody.PickTenProductResponseBody product)
	{
		_indexGear = 0;
		_index = 0;
		_isReceive = true;

		_pickProductList = product.addedGears;
		_pickWarehouseList = product.addedPickWarehouseSlots;

		UpdatePickTenProduct_Repeat();

		if (_panelBackground.Find("Displays/Display1") != null)
		{
			UpdateWarehouseSlotAll();
		}
		InitUserProperty();

		CheckPickFree();
	}

	/// <summary>
	/// Writes four gold labels with the "#,##0" format, so 1234567 shows as "1,234,567".
	/// </summary>
	public void UpdateUserGold()
	{
		_panelBackground
			.Find("Warehouse/ImageGold/Text")
			.GetComponent<Text>()
			.text = _character.WarehouseGold.ToString("#,##0");
		_panelBackground
			.Find("Inventory/ImageGold/Text")
			.GetComponent<Text>()
			.text = _character.Gold.ToString("#,##0");
		_panelBackground
			.Find("Warehouse/ImageBelongGold/Text")
			.GetComponent<Text>()
			.text = _character.WarehouseOwnGold.ToString("#,##0");
		_panelBackground
			.Find("Inventory/ImageBelongGold/Text")
			.GetComponent<Text>()
			.text = _character.OwnGold.ToString("#,##0");
	}

	public void UpdateWarehouseSlot(int nSlotNo)
	{
		_isReceive = true;
		// Slots are grouped twenty per grid. Slot 45 maps to Grid2 and child WarehouseItem045.
		var gridRootTr = _panelBackground.Find("Displays/Display1/ImageLeftBg/ImageWarehouse/List/Grid" + nSlotNo / 20);
		// A grid with no children has no slot objects yet, so nothing is drawn.
		if (gridRootTr.childCount > 0)
		{
			var slotTr = gridRootTr.Find("WarehouseItem" + nSlotNo.ToString("000"));
			// The slot is always reset first. With no matching data it stays empty, SlotItemType 1
			// draws gear, and every other type is drawn as an item.
			var data = _character.PickProductList.Find(a => a.SlotNo == nSlotNo);
			if (data == null)
			{
				ResetSlot(slotTr, false);
			}
			else
			{
				ResetSlot(slotTr, false);
				if (data.SlotItemType == 1)
				{
					DisplayInventoryHeroGear(slotTr, data);
				}
				else
				{
					DisplayInventoryHeroItem(slotTr, data);
				}
			}
		}
	}

	public void UpdateWarehouseSlotAll()
	{
		_isReceive = true;

		// Visits every slot index from 0 to PickWarehouseSlotCount - 1, and each call finds its
		// grid again.
		for (int i = 0; i < Config.instance.GameConfig.PickWarehouseSlotCount; i++)
		{
			UpdateWarehouseSlot(i);
		}
	}

	/// <summary>
	/// Fills the tier text from the dictionary format with nTier, sets white text with a dark
	/// outline and shows it. A null transform is ignored.
	/// </summary>
	private void SetTierTextColor(Transform trText, int nTier)
	{
		if (trText == null) return;

		Text txt = trText.GetComponent<Text>();

		txt.text = string.Format(Config.instance.Dic["A03_TXT_437"], nTier);
		txt.color = new Color32(255, 255, 255, 255);

		Outline outline = trText.GetComponent<Outline>();
		// An existing Outline is reused, so repeated calls don't stack outline components.
		if (outline == null) outline = trText.gameObject.AddComponent<Outline>();

		outline.effectColor = new Color32(44, 40, 37, 255);
		outline.effectDistance = new Vector2(1, -1);
		outline.useGraphicAlpha = true;

		outline.effectColor = new Color32(44, 40, 37, 255);
		outline.effectDistance = new Vector2(1, -1);
		outline.useGraphicAlpha = true;

		trText.gameObject.SetActive(true);
	}
}
