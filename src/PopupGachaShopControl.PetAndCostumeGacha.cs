/*
 * Fills in and wires up parts of the gacha shop popup: a details panel for an exchange product,
 * the pet and costume draw displays, and rows of pet option labels. DisplayShopItemInfo picks an
 * equipment-info subpanel by product type and fills it from the gear or item list in Config.
 * InitPetGacha and InitCostumeGacha rebind each display's buttons, and the get-item button then
 * swaps itself for the draw buttons through GetPetButtonEvent or GetCostumeButtonEvent.
 * InitPetOptions reuses or creates one label row per positive option value. Every widget is
 * reached by child path names, so renaming objects in the hierarchy breaks these lookups.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ClientCommon;

public partial class PopupGachaShopControl : MonoBehaviour {
	/// <summary>
	/// Type 1 fills the undefined-item subpanel from gear data and Type 2 fills the item-info
	/// subpanel from item data. For any other Type, the method only runs DisplayPopupEquipmentInfo
	/// and rebinds the close buttons.
	/// </summary>
	private void DisplayShopItemInfo (PickPointExchangeProduct product) {
		Debug.Log ("DisplayQuestHeroItemInfo");
		DisplayPopupEquipmentInfo ();
		//인포 닫기
		_panelEquipmentInfo.Find ("EquipmentInfo/ImageUndefinedItem/ButtonClose").GetComponent<Button> ().onClick.RemoveAllListeners ();
		_panelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem/ButtonClose").GetComponent<Button>().onClick.AddListener(CloseEquipmentInfo);
		
		// Each subpanel's close button is cleared before CloseEquipmentInfo is added, so opening
		// the panel again does not stack duplicate handlers.
		_panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		_panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.AddListener(CloseEquipmentInfo);

		if(product.Type == 1) { 
			// Type 1 products refer to gear by GearId, and the first gear with a matching id is
			// used.
			Gear gear = Config.instance.GearList.Find ((a) => a.GearId == product.GearId);

			// Only the undefined-item subpanel stays visible, and its valuation button is hidden,
			// so the panel just shows the gear.
			_panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions").gameObject.SetActive(false);
			_panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo").gameObject.SetActive(false);	
			_panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo").gameObject.SetActive(false);
			_panelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem").gameObject.SetActive(true);	
			_panelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem/ButtonValuation").gameObject.SetActive(false);	
			

			Transform imageUndefinedItem = _panelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem");
			imageUndefinedItem.Find("ItemName").GetComponent<Text>().text = string.Format (Config.instance.Dic["A03_TXT_273"], gear.Name);
			
			Transform imageUndefinedItemItem = imageUndefinedItem.Find("Item");
			imageUndefinedItemItem.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<UnityEngine.Sprite>("gui_equipments", "eqmt_" + gear.GearId);
			imageUndefinedItemItem.Find("ImageBelong").gameObject.SetActive(true);
			// Gear here always gets the grade-01 frame, unlike the item branch, which picks the
			// frame from the item's grade.
			imageUndefinedItemItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<UnityEngine.Sprite>("gui_equipments", "grd_01");
			imageUndefinedItemItem.Find("TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_183"], gear.Tier);
			// For example, GearType 150 shows the hand, icon and weapon-type labels, while 200 or
			// more hides all three.
			if (gear.GearType < 200){	// 무기일 경우
				imageUndefinedItemItem.Find("TextHand").gameObject.SetActive(true);
				imageUndefinedItemItem.Find("Image").gameObject.SetActive(true);
				imageUndefinedItemItem.Find("TextWeapon").gameObject.SetActive(true);
				
				if ( gear.TwoHand ){ imageUndefinedItemItem.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_206"];}//양손
				else {imageUndefinedItemItem.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_205"];}//한손
				imageUndefinedItemItem.Find("TextWeapon").GetComponent<Text>().text = gear.GearTypeName;
			}else{
				imageUndefinedItemItem.Find("TextHand").gameObject.SetActive(false);
				imageUndefinedItemItem.Find("Image").gameObject.SetActive(false);
				imageUndefinedItemItem.Find("TextWeapon").gameObject.SetActive(false);
			}
		}
		else if(product.Type == 2){
			// Type 2 shows the item-info subpanel at a fixed preferred height of 520, with the
			// sell area and buy button hidden so the panel only views the item.
			_panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions").gameObject.SetActive(false);
			_panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo").gameObject.SetActive(false);	
			_panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo").gameObject.SetActive(true);
			_panelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem").gameObject.SetActive(false);
			_panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv").gameObject.SetActive(false);
			_panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo").GetComponent<LayoutElement>().preferredHeight = 520;
			_panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").gameObject.SetActive(false);
			
			Transform imageItemInfo = _panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo");
			// Type 2 products refer to an item by ItemId, and the first item with a matching id is
			// used.
			Item item = Config.instance.ItemList.Find((a) => a.ItemId == product.ItemId);
			imageItemInfo.Find("ItemName").GetComponent<Text>().text = item.Name;
			imageItemInfo.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<UnityEngine.Sprite>("gui_items", "item_" + item.ItemId);
			// The frame sprite name comes from the item grade padded to two digits, so Grade 3
			// loads "grd_03".
			imageItemInfo.Find("Item/ImageFrame").GetComponent<Image>().sprite =Config.instance.LoadBundleAsset<UnityEngine.Sprite>("gui_equipments", "grd_" + item.Grade.ToString ("D2"));
			
			// The count label appears only for a positive ItemCount; a count of 0 or less hides
			// it.
			if(product.ItemCount > 0) {
				imageItemInfo.Find("Item/TextCount").gameObject.SetActive(true);
				imageItemInfo.Find("Item/TextCount").GetComponent<Text>().text = product.ItemCount.ToString ();
			}
			else  {
				imageItemInfo.Find("Item/TextCount").gameObject.SetActive(false);
			}
			
			imageItemInfo.Find("Item/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_185"];
			imageItemInfo.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];//공용.
			imageItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_028"], item.CsRequiredHeroLevel);
			
			imageItemInfo.Find("SellDiv/TextCount/Stepper/Text").GetComponent<Text>().text = "1";
			// CsRequiredHeroLevel is nullable. Both labels turn red only when it is set and the
			// character's TotalLevel is below it: a requirement of 30 with TotalLevel 25 takes
			// this branch, while 30 with 30, or no requirement, takes the else branch.
			if (item.CsRequiredHeroLevel != null && _character.TotalLevel < (int)item.CsRequiredHeroLevel){
				string colorRed = "FF0000";
				imageItemInfo.Find("Item/TextLvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], colorRed, Config.instance.Dic["A03_TXT_186"]);
				imageItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], colorRed, string.Format(Config.instance.Dic["A03_TXT_059"], item.CsRequiredHeroLevel));
			}else{
				imageItemInfo.Find("Item/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_186"];
				imageItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_059"], item.CsRequiredHeroLevel);
			}
			
			// The description is found through the panel root rather than through imageItemInfo,
			// but it reaches the same subpanel.
			_panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo/TextDescription").GetComponent<Text>().text = item.Description;
			imageItemInfo.Find("Item/TextType").GetComponent<Text>().text = item.ItemTypeName;			
			imageItemInfo.Find("SellDiv").gameObject.SetActive(false);
			imageItemInfo.Find("Item/ImageBelong").gameObject.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// Stops the player's auto mode, hides the get-item button and timer, and shows the draw
	/// buttons. Only the ten-draw diamond price is written here, with thousands separators, so 3000
	/// shows as "3,000".
	/// </summary>
	private void GetPetButtonEvent(){
		Transform display = _panelBackground.Find("Displays/Display1");
		InGameController.Inst.FindPlayer().playerControl.StopAuto(false);
		
		display.Find("ButtonGetItem").gameObject.SetActive(false);
		display.Find("Buttons").gameObject.SetActive(true);
		display.Find("TextTimer").gameObject.SetActive(false);
		display.Find("Buttons/Button10/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.PickPet10xUnOwnDia.ToString("#,##0");
	}
	
	/// <summary>
	/// Does the same swap as the pet handler on Display5, but writes both the one-draw and ten-draw
	/// diamond prices.
	/// </summary>
	private  void GetCostumeButtonEvent(){
		Transform display = _panelBackground.Find("Displays/Display5");
		InGameController.Inst.FindPlayer().playerControl.StopAuto(false);
		display.Find("ButtonGetItem").gameObject.SetActive(false);
		display.Find("Buttons").gameObject.SetActive(true);
		display.Find("TextTimer").gameObject.SetActive(false);
		display.Find("Buttons/Button10/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.PickCostume10xUnOwnDia.ToString("#,##0");
		display.Find("Buttons/Button1/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.PickCostume1xUnOwnDia.ToString("#,##0");
	}
	
	/// <summary>
	/// Sets the localized button labels, then clears each button before adding its handlers, so
	/// calling this again does not duplicate them. Each button gets its draw handler first and then
	/// the "BTN" sound, and UnityEvent runs runtime listeners in the order they were added.
	/// </summary>
	private void InitCostumeGacha(){
		Transform costumeDisplay = _panelBackground.Find("Displays/Display5");

		costumeDisplay.Find("ButtonGetItem/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_069"];
		costumeDisplay.Find("Buttons/Button10/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_072"];
		costumeDisplay.Find("Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_071"];
		
		costumeDisplay.Find("ButtonGetItem").GetComponent<Button>().onClick.RemoveAllListeners();
		costumeDisplay.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(GetCostumeButtonEvent);
		costumeDisplay.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(()=>{ OnPlaySound("BTN"); });
		
		costumeDisplay.Find("Buttons/Button1").GetComponent<Button>().onClick.RemoveAllListeners();
		costumeDisplay.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(OnPick1xCostume);
		costumeDisplay.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(()=>{ OnPlaySound("BTN"); });
		
		costumeDisplay.Find("Buttons/Button10").GetComponent<Button>().onClick.RemoveAllListeners();
		costumeDisplay.Find("Buttons/Button10").GetComponent<Button>().onClick.AddListener(OnPick10xCostume);		
		costumeDisplay.Find("Buttons/Button10").GetComponent<Button>().onClick.AddListener(()=>{ OnPlaySound("BTN"); });
		
	}
	
	/// <summary>
	/// Wires the pet display the same way as the costume display, with SendPickPet and
	/// SendPickTenPet as the draw handlers. It then calls CheckPickPetFree and CreateGachaPetList
	/// after the buttons are bound.
	/// </summary>
	private void InitPetGacha(){
		Transform petDisplay = _panelBackground.Find("Displays/Display1");
				
		petDisplay.Find("ButtonGetItem/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_069"];
		petDisplay.Find("Buttons/Button10/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_072"];
		petDisplay.Find("Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_071"];
		
		petDisplay.Find("ButtonGetItem").GetComponent<Button>().onClick.RemoveAllListeners();
		petDisplay.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(GetPetButtonEvent);
		petDisplay.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(()=>{ OnPlaySound("BTN"); });
		
		petDisplay.Find("Buttons/Button1").GetComponent<Button>().onClick.RemoveAllListeners();
		petDisplay.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(SendPickPet);
		petDisplay.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(()=>{ OnPlaySound("BTN"); });
		
		petDisplay.Find("Buttons/Button10").GetComponent<Button>().onClick.RemoveAllListeners();
		petDisplay.Find("Buttons/Button10").GetComponent<Button>().onClick.AddListener(SendPickTenPet);
		petDisplay.Find("Buttons/Button10").GetComponent<Button>().onClick.AddListener(()=>{ OnPlaySound("BTN"); });

		CheckPickPetFree();
		CreateGachaPetList();
	}
	
	
	/// <summary>
	/// attributes and options are parallel arrays: options[x] is the value of attributes[x], so
	/// options must be at least as long as attributes.
	/// </summary>
	private void InitPetOptions(Attribute[] attributes, float[] options, Transform parent){
		// Every existing option label is hidden first, by each attribute index; an index with no
		// TextOption child is skipped.
		for (int o = 0; o < attributes.Length; o++) {
			Transform opt = parent.Find("TextOption" + o);
			if (opt != null) { opt.gameObject.SetActive(false); }
		}

		for (int x = 0; x < attributes.Length; x++) {
			// A value of zero or less leaves its row hidden. Rows keep their array index in the
			// name, so "TextOption3" always shows attributes[3], even when earlier entries are
			// skipped.
			if (options[x] <= 0) { continue; }
			Transform t = parent.Find("TextOption" + x);
			
			string optionValue = string.Empty;
			
			if (t == null) {
				// A missing row is built from the "TextOpt" prefab. GetComponentsInChildren lists
				// the root's own RectTransform first, so index 1 is the first child rect, which
				// holds the value text.
				GameObject g = GameObject.Instantiate(Config.instance.LoadBundleAsset<UnityEngine.GameObject>("gui_equipments", "TextOpt")) as GameObject;
				RectTransform child_t = g.GetComponentsInChildren<RectTransform>()[1];
				
				// Assigning transform.parent keeps the world position, which is why the local
				// position and scale are reset just below.
				g.transform.parent = parent;
				g.GetComponent<LayoutElement>().preferredWidth = 220;
				g.GetComponent<LayoutElement>().preferredHeight = 40;
				
				g.GetComponent<RectTransform>().pivot = Vector2.up;		
				g.gameObject.layer = LayerMask.NameToLayer ("UI");
				
				g.transform.name = "TextOption" + x;
				g.transform.localPosition = Vector3.zero;
				g.transform.localScale = Vector3.one;
				
				// The child is anchored at the parent's right middle (1, 0.5), moved 20 units
				// further right and sized 275 by 50.
				child_t.anchorMax = child_t.anchorMin = Vector2.right + Vector2.up * 0.5f;
				child_t.anchoredPosition = Vector2.right * 20f;
				child_t.gameObject.layer = LayerMask.NameToLayer ("UI");
				
				child_t.sizeDelta = Vector2.right * 275 + Vector2.up * 50;
				t = g.transform;
			}
			// The five Amp attributes are stored in hundredths: 1250 becomes "12.5" and is passed
			// into the A03_TXT_203 format. Other values use grouped digits, so 1500 shows as
			// "1,500".
			if (attributes[x] == Attribute.HpAmp || attributes[x] == Attribute.MagicalDefenseAmp || attributes[x] == Attribute.MagicalOffenseAmp
				|| attributes[x] == Attribute.PhysicalDefenseAmp || attributes[x] == Attribute.PhysicalOffenseAmp)
			{
				optionValue = string.Format(Config.instance.Dic["A03_TXT_203"], (options[x] / 100f).ToString());
			}
			else {
				optionValue = options[x].ToString("#,###,##0");
			}
			// The attribute's name is looked up by its integer enum value. The value goes into the
			// second Text found, because index 0 is the row's own Text.
			t.GetComponent<Text>().text = Config.instance.GetAttrName(Convert.ToInt32((object)attributes[x]))
				;
			t.GetComponentsInChildren<Text>()[1].text = optionValue;
			
			t.gameObject.SetActive(true);
		}
	}
}
