/*
 * Fills rows of a market trade log and sets up the shared info popup. AssembleProductLog takes a
 * row transform and one log record, draws the item area one way for each product type, then writes
 * the buyer, date, payment icon and a price whose color depends on whether the entry was a buy or
 * a sell. CreateInfoPopup builds the "PopupInfo" child under this control and sets
 * m_bCreateInfoPopup. InitGearPopupString and InitItemPopupString look up paths under "PopupInfo",
 * so they only work after CreateInfoPopup has run. All sprites and localized strings come from
 * Config.instance.
 */
using UnityEngine;
using GameDefine;
using UnityEngine.UI;
using System;
using ClientCommon;
using ClientCommon.PacketData;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Runtime.CompilerServices;

public partial class PopupExchangeShopControl : MonoBehaviour
{
	/// <summary>
	/// Fills one log row. Most branches set every overlay child on or off, so what the row shows
	/// follows from the record rather than from the row's earlier state.
	/// </summary>
	void AssembleProductLog(Transform trnfLog, PDMarketProductLogItem marketProductLog)
	{
		// Naming the row after the product id lets it be found later with
		// transform.Find(productId).
		trnfLog.name = marketProductLog.productId.ToString();

		// productType is an int compared against enum casts; a type with no case leaves the item
		// area untouched, but the buyer, date and price below are still filled.
		switch (marketProductLog.productType)
		{
			case (int)MarketProductType.Eq_gear:
				
				// The sprite name is built from the gear id, e.g. id 1203 gives "eqmt_1203".
				trnfLog.Find("ImageItemBg/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + marketProductLog.eq_GearId);
				trnfLog.Find("ImageItemBg/ImageItem").gameObject.SetActive(true);

				// Only an identified gear shows its real grade frame and its enchant level in the
				// name.
				if (marketProductLog.identified)
				{
					// ToString("D2") pads the grade to two digits, e.g. grade 3 gives "grd_03".
					trnfLog.Find("ImageItemBg/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + marketProductLog.eq_GearGrade.ToString("D2"));
					trnfLog.Find("TextName").GetComponent<Text>().color = GetColor32FromGrade(marketProductLog.eq_GearGrade);

					// Blessed gear gets a localized prefix in its name and an "opt_" overlay for
					// its grade.
					if (marketProductLog.blessed)
					{
						if (marketProductLog.eq_GearEnchantLevel > 0)
						{
							// With an enchant level of 5 this gives "<prefix> <name> +5"; the else
							// branch drops the "+N" when the level is 0.
							string _str = "{0} {1} +{2}";
							trnfLog.Find("TextName").GetComponent<Text>().text = string.Format(_str, Config.instance.Dic["A24_TXT_050"], Config.instance.GearList.Find(gear => gear.GearId == marketProductLog.eq_GearId).Name, marketProductLog.eq_GearEnchantLevel);
						}
						else
						{
							string _str = "{0} {1}";
							trnfLog.Find("TextName").GetComponent<Text>().text = string.Format(_str, Config.instance.Dic["A24_TXT_050"], Config.instance.GearList.Find(gear => gear.GearId == marketProductLog.eq_GearId).Name);
						}

						trnfLog.Find("ImageItemBg/ImageEffect").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + marketProductLog.eq_GearGrade.ToString("D2"));
						trnfLog.Find("ImageItemBg/ImageEffect").gameObject.SetActive(true);
					}
					else
					{
						if (marketProductLog.eq_GearEnchantLevel > 0)
						{
							string _str = "{0} +{1}";
							trnfLog.Find("TextName").GetComponent<Text>().text = string.Format(_str, Config.instance.GearList.Find(gear => gear.GearId == marketProductLog.eq_GearId).Name, marketProductLog.eq_GearEnchantLevel);
						}
						else
						{
							trnfLog.Find("TextName").GetComponent<Text>().text = Config.instance.GearList.Find(gear => gear.GearId == marketProductLog.eq_GearId).Name;
						}

						trnfLog.Find("ImageItemBg/ImageEffect").gameObject.SetActive(false);
					}

					trnfLog.Find("ImageItemBg/ImageDim").gameObject.SetActive(false);
					trnfLog.Find("ImageItemBg/ImageIdentified").gameObject.SetActive(false);
					// TextCount is styled by the gear's tier here, but its active state is not set
					// in this branch.
					SetTierTextColor(trnfLog.Find("ImageItemBg/TextCount"), Config.instance.GearList.Find(gear => gear.GearId == marketProductLog.eq_GearId).Tier);
					trnfLog.Find("ImageItemBg/TextLevel").gameObject.SetActive(false);
				}
				else
				{
					// An unidentified gear always gets the lowest frame, "grd_01", while the name
					// color below still uses its real grade.
					trnfLog.Find("ImageItemBg/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
					// The gear name is passed as {0} into a localized template.
					trnfLog.Find("TextName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_273"], Config.instance.GearList.Find(gear => gear.GearId == marketProductLog.eq_GearId).Name);
					trnfLog.Find("TextName").GetComponent<Text>().color = GetColor32FromGrade(marketProductLog.eq_GearGrade);
					trnfLog.Find("ImageItemBg/ImageDim").gameObject.SetActive(true);
					trnfLog.Find("ImageItemBg/ImageIdentified").gameObject.SetActive(true);
					trnfLog.Find("ImageItemBg/ImageEffect").gameObject.SetActive(false);
					trnfLog.Find("ImageItemBg/TextCount").gameObject.SetActive(false);
					trnfLog.Find("ImageItemBg/TextLevel").gameObject.SetActive(false);
				}
				
				break;
			case (int)MarketProductType.Cm_item:
				// Finds the first item whose ItemId matches.
				Item _dataItem = Config.instance.ItemList.Find(a => a.ItemId == marketProductLog.cm_ItemId);
				if (_dataItem == null)
				{
					// The early return skips everything after the switch, so the buyer, date and
					// price stay unset and ImageItemBg, TextName and ImagePriceBg are not
					// activated.
					Debug.Log("item is null");
					return;
				}

				trnfLog.Find("ImageItemBg/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + marketProductLog.cm_ItemId);
				trnfLog.Find("ImageItemBg/ImageItem").gameObject.SetActive(true);
				trnfLog.Find("ImageItemBg/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + _dataItem.Grade.ToString("D2"));
				trnfLog.Find("ImageItemBg/TextCount").GetComponent<Text>().text = marketProductLog.cm_Count.ToString();
				trnfLog.Find("ImageItemBg/TextCount").gameObject.SetActive(true);
				trnfLog.Find("TextName").GetComponent<Text>().text = _dataItem.Name;
				// The frame follows the item's grade, but the name is always colored with the
				// White1 grade.
				trnfLog.Find("TextName").GetComponent<Text>().color = GetColor32FromGrade((int)eGradeColor.White1);
				trnfLog.Find("ImageItemBg/ImageDim").gameObject.SetActive(false);
				trnfLog.Find("ImageItemBg/ImageIdentified").gameObject.SetActive(false);
				trnfLog.Find("ImageItemBg/ImageEffect").gameObject.SetActive(false);
				trnfLog.Find("ImageItemBg/TextLevel").gameObject.SetActive(false);
				break;
			case (int)MarketProductType.Cm_gold:
				// Gold always uses the same fixed item sprite and the lowest frame.
				trnfLog.Find("ImageItemBg/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_25001");
				trnfLog.Find("ImageItemBg/ImageItem").gameObject.SetActive(true);
				trnfLog.Find("ImageItemBg/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
				// "#,###,##0" adds group separators and keeps a single 0, e.g. 1234567 becomes
				// "1,234,567" and 0 becomes "0".
				trnfLog.Find("TextName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A24_TXT_048"], marketProductLog.unOwnGold.ToString("#,###,##0"));
				trnfLog.Find("TextName").GetComponent<Text>().color = GetColor32FromGrade((int)eGradeColor.White1);
				trnfLog.Find("ImageItemBg/ImageDim").gameObject.SetActive(false);
				trnfLog.Find("ImageItemBg/ImageIdentified").gameObject.SetActive(false);
				trnfLog.Find("ImageItemBg/ImageEffect").gameObject.SetActive(false);
				trnfLog.Find("ImageItemBg/TextCount").gameObject.SetActive(false);
				trnfLog.Find("ImageItemBg/TextLevel").gameObject.SetActive(false);
				break;
			case (int)MarketProductType.Cm_pet:
				trnfLog.Find("ImageItemBg/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + marketProductLog.petId);
				trnfLog.Find("ImageItemBg/ImageItem").gameObject.SetActive(true);
				// petGrade is shifted by one for both the frame and the name color, e.g. petGrade
				// 0 gives "grd_01".
				trnfLog.Find("ImageItemBg/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (marketProductLog.petGrade + 1).ToString("D2"));
				// The pet level is inserted into a localized template.
				trnfLog.Find("ImageItemBg/TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], marketProductLog.petLevel);
				trnfLog.Find("ImageItemBg/TextLevel").gameObject.SetActive(true);
				trnfLog.Find("TextName").GetComponent<Text>().text = Config.instance.PetList.Find(a => a.PetId == marketProductLog.petId).Name;
				trnfLog.Find("TextName").GetComponent<Text>().color = GetColor32FromGrade(marketProductLog.petGrade + 1);
				trnfLog.Find("ImageItemBg/ImageDim").gameObject.SetActive(false);
				trnfLog.Find("ImageItemBg/ImageIdentified").gameObject.SetActive(false);
				trnfLog.Find("ImageItemBg/ImageEffect").gameObject.SetActive(false);
				trnfLog.Find("ImageItemBg/TextCount").gameObject.SetActive(false);
				break;
		}

		// Shows the record's name field as the buyer.
		trnfLog.Find("TextBuyer").GetComponent<Text>().text = marketProductLog.name;
		// regTime is parsed as a DateTimeOffset string; .DateTime keeps the clock time as written,
		// drops the offset without converting to local time, and formats it with the current
		// culture. A string that cannot be parsed throws FormatException.
		trnfLog.Find("TextDate").GetComponent<Text>().text = DateTimeOffset.Parse(marketProductLog.regTime).DateTime.ToString();

		// Payment types other than Dia and Gold leave the icon sprite as it was.
		switch (marketProductLog.paymentMoneyType)
		{
			case (int)MarketPaymentMoneyType.Dia:
				trnfLog.Find("ImagePriceBg/ImageWealth").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_exchangeshop", "ico_dia_01");
				break;
			case (int)MarketPaymentMoneyType.Gold:
				trnfLog.Find("ImagePriceBg/ImageWealth").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_exchangeshop", "ico_gold_01");
				break;
		}

		// Log types other than Buy and Sell keep whatever text color the price already had.
		switch (marketProductLog.logType)
		{
			case (int)MarketLogType.Buy: // 6:녹색
				trnfLog.Find("ImagePriceBg/TextTotal").GetComponent<Text>().color = GetColor32((int)eTextColorType.DarkGreen);
				break;
			case (int)MarketLogType.Sell: // 8:빨간색
				trnfLog.Find("ImagePriceBg/TextTotal").GetComponent<Text>().color = GetColor32((int)eTextColorType.DarkRed);
				break;
		}

		trnfLog.Find("ImagePriceBg/TextTotal").GetComponent<Text>().text = marketProductLog.price.ToString("#,###,##0");
		// These three groups are switched on only when the method reaches its end.
		trnfLog.Find("ImageItemBg").gameObject.SetActive(true);
		trnfLog.Find("TextName").gameObject.SetActive(true);
		trnfLog.Find("ImagePriceBg").gameObject.SetActive(true);
	}

	/// <summary>
	/// Builds the popup from the bundle prefab. The name "PopupInfo" is what the Init*PopupString
	/// methods look up.
	/// </summary>
	void CreateInfoPopup()
	{
		RectTransform _rtfInfo = ((GameObject)Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_exchangeshop", "PopupInfo"))).GetComponent<RectTransform>();
		_rtfInfo.name = "PopupInfo";
		// SetParent keeps the world position by default, so the local position, scale and offsets
		// are reset afterwards. Zero offsets put the rect's edges on its anchors, so it fills the
		// parent when the prefab's anchors stretch.
		_rtfInfo.SetParent(transform);
		_rtfInfo.anchoredPosition3D = Vector3.zero;
		_rtfInfo.localScale = Vector3.one;
		_rtfInfo.offsetMin = Vector2.zero;
		_rtfInfo.offsetMax = Vector2.zero;

		// Records that the popup exists.
		m_bCreateInfoPopup = true;
	}

	/// <summary>
	/// Writes the localized static labels of the gear detail popup. It throws a
	/// NullReferenceException if PopupInfo, or any path below it, is missing.
	/// </summary>
	void InitGearPopupString()
	{
		Transform _trnf = transform.Find("PopupInfo/ImageEquipmentInfo");
		Transform _trnfSections = _trnf.Find("Sections");
		_trnfSections.Find("ItemSection/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_050"];
		_trnfSections.Find("QualificationSection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_279"];
		_trnfSections.Find("QualificationSection/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_057"];
		_trnfSections.Find("QualificationSection/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_058"];
		_trnfSections.Find("OptionSection/TextOption").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"];

		// The option labels sit inside the scroll view's content, a separate branch from
		// ImageEquipmentInfo.
		_trnf = transform.Find("PopupInfo/ImageEquipmentOptions/Scroll View/Viewport/Content");
		_trnf.Find("TextOptionChange").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_076"];
		_trnf.Find("TextOptionRare").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_109"];
		_trnf.Find("TextOptionRare/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_178"];
		_trnf.Find("TextOptionElement/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_179"];
		_trnf.Find("TextOptionBless").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_173"];

		// _trnf was reassigned to the scroll content above, so the info panel is looked up again
		// for its buttons.
		_trnf = transform.Find("PopupInfo/ImageEquipmentInfo");
		_trnf.Find("ButtonSection/ButtonPurchase/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_036"];
		_trnf.Find("ButtonSection/ButtonRegister/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_041"];
	}

	/// <summary>
	/// Writes the localized static labels of the item detail popup, section by section. It has the
	/// same PopupInfo precondition as InitGearPopupString.
	/// </summary>
	void InitItemPopupString()
	{
		Transform _trnf = transform.Find("PopupInfo/ImageItemInfo");
		Transform _trnfSections = _trnf.Find("ItemSection");
		_trnfSections.Find("TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_185"];
		_trnfSections.Find("TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
		_trnfSections.Find("TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_186"];

		_trnfSections = _trnf.Find("PriceSection");
		_trnfSections.Find("TextSellPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_188"];

		_trnfSections = _trnf.Find("QuantitySection");
		_trnfSections.Find("TextQuantity").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_193"];

		// The purchase and register buttons use different string keys here than in the gear popup.
		_trnfSections = _trnf.Find("ButtonSection");
		_trnfSections.Find("ButtonPurchase/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_037"];
		_trnfSections.Find("ButtonRegister/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_043"];
	}
}
