/*
 * Fills one popup with the details of a piece of gear, an item or a pet. Text comes from
 * Config.instance.Dic, sprites are loaded from asset bundles, and values are taken from the config
 * lists; all of it is written into child objects found by path. Awake caches the background, the
 * option-row prefab and the selected character, so it must run before any Display method. Gear
 * display converts the GearInstance into a HeroGear through SetHeroGear and SetAttrValue for its
 * requirement checks, and it adds option rows with MakeTextOptRare. Item display shows the item
 * panel instead of the gear panels. Pet display hides every child and fills PopupPetInfo, scoring
 * the pet with GetPetBattlePoint and GetAttrWeightingFactor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 장비탭에서 장비의 정보를 보여주는 팝업을 관리
/// 모험의 장비탭에서 장비 클릭시 뜸
/// 주요 멤버 변수나 팝업이 여러 종류의 팝업을 관리하기 때문에 
/// 팝업 종류 별로 DisplayHeroGearInfo, DisplayHeroItemInfo, DisplayHeroPetInfo로 출력을 구분함
/// </summary>
public class PopupQuestEqmtControl : MonoBehaviour
{
	/// <summary>
	/// 장비/아이템 정보 보여주는 창의 배경 이미지 트랜스폼
	/// </summary>
    private Transform m_trnfBg;

	/// <summary>
	/// 장비정보창에서 옵셥 부분에 옵션 정보의 숫자가 옆에 붙어나오는 옵션을 만들 때 사용
	/// </summary>
    private Transform m_trnfOptPref;

	/// <summary>
	/// 장비 제한 조건을 보여주는 부분에서 장비 착용 조건을 만족할 경우 보여줌
	/// </summary>
    private Character m_character;

	/// <summary>
	/// 장비의 ID
	/// </summary>
    private string m_gearId;

	/// <summary>
	/// 장비/아이템 정보창 상단에 표시될 장비/아이탬 이름 
	/// </summary>
    private string m_gearName;

    /// <summary>
    /// Unity calls this once when the object wakes. The Display methods depend on these cached
    /// references. If the EquipmentInfo child is missing, Find returns null, and the first
    /// m_trnfBg.Find in a Display method throws.
    /// </summary>
    void Awake()
    {
        m_trnfBg = this.transform.Find("EquipmentInfo");
        // Only the prefab's transform is kept. MakeTextOptRare clones it once for each rare or
        // bless option row.
        m_trnfOptPref = Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "TextOpt").transform;
        // The character is read only once, here. The job and level checks use this snapshot, while
        // the stat checks further down read Config.instance.SelectedPlayCharacter again at call
        // time.
        m_character = Config.instance.SelectedPlayCharacter;
    }

    /// <summary>
    /// 장비 정보를 표시한다.
    /// </summary>
    /// <param name="gearId">장비의 ID</param>
    /// <param name="gearIns">장비 정보를 표시할 GearInstance</param>
    public void DisplayHeroGearInfo(int gearId, GearInstance gearIns)
    {
        // Pads the ID to four digits for asset names. For example, 35 becomes "0035", and the icon
        // is then loaded as "eqmt_0035".
        m_gearId = gearId.ToString("0000");
        // heroGear supplies the blessed flag, the tier, the elemental level and the stat
        // requirements. The rest of the method reads gear for static data and gearIns for instance
        // values.
        HeroGear heroGear = SetHeroGear(gearId, gearIns);
        // List.Find returns null when no Gear has this ID, and the gear.Name access just below
        // then throws.
        Gear gear = Config.instance.GearList.Find(a => a.GearId == gearId);
        //축복받은 장비일 경우
        if(heroGear.IsBlessed)
            m_gearName = Config.instance.Dic["A24_TXT_050"] + " " + gear.Name;
        else
            m_gearName = gear.Name;

		//각각의 string이 들어갈 Transform 참조
		Transform trnfImageEquipmentOptions = m_trnfBg.Find("ImageEquipmentOptions");
		Transform trnfImageEquipmentInfo 	= m_trnfBg.Find("ImageEquipmentInfo");
		Transform trnfImageItemInfo 		= m_trnfBg.Find("ImageItemInfo");
		
		// The icon, tier, battle point, hand and weapon rows sit under the Item child of the gear
		// info panel.
		Transform trnfImageEquipment		= trnfImageEquipmentInfo.Find("Item");
		
		// Gear mode shows the options and info panels and hides the item panel, undoing whatever
		// an earlier item display left visible.
		trnfImageEquipmentOptions.gameObject.SetActive(true);
		trnfImageEquipmentInfo.gameObject.SetActive(true);
        trnfImageItemInfo.gameObject.SetActive(false);

		trnfImageEquipmentInfo.Find("ItemName").GetComponent<Text>().text                               = m_gearName;
		// The tier line is formatted from three values: a color from ItemColor, the tier number,
		// and the grade name from ItemGradeString. The color and the name both come from
		// gearIns.Grade. Grades outside 1 to 5 give an empty color and an empty name.
		trnfImageEquipment.Find("TextTier").GetComponent<Text>().text            						= String.Format(Config.instance.Dic["A03_TXT_051"], ItemColor(gearIns.Grade), gear.Tier, ItemGradeString(gearIns.Grade));

        trnfImageEquipment.Find("TextBattlePower").GetComponent<Text>().text                            = Config.instance.Dic["A03_TXT_181"];
        // BattlePoint is read from a HeroGear built from the same gearId and instance. The format
        // adds thousands separators, so 12345 shows as "12,345".
        trnfImageEquipment.Find("TextBattlePower/Text").GetComponent<Text>().text                       = SetHeroGear(gearId, gearIns).BattlePoint.ToString("#,##0");
		trnfImageEquipment.Find("ImageEquipment").GetComponent<Image>().sprite                          = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + m_gearId);
		// The grade frame sprite name uses two digits, so grade 3 loads "grd_03".
		trnfImageEquipment.Find("ImageFrame").GetComponent<Image>().sprite                              = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + gearIns.Grade.ToString("00"));
        
		trnfImageEquipmentInfo.Find("TextOption").GetComponent<Text>().text                             = Config.instance.Dic["A03_TXT_056"];
        trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionRare").GetComponent<Text>().text       = Config.instance.Dic["A03_TXT_109"];
        // Shows the current elemental level against the MaxElementalLevel of the GearTierList
        // entry whose Tier matches heroGear.Tier. If no tier entry matches, this line throws.
        trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionAttr").GetComponent<Text>().text       = String.Format(Config.instance.Dic["A03_TXT_138"], heroGear.ElementalLevel, Config.instance.GearTierList.Find(tier => tier.Tier == heroGear.Tier).MaxElementalLevel);
        // The first format argument is the constant 0 and the second is the socket count.
        trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionPiercing").GetComponent<Text>().text     = String.Format(Config.instance.Dic["A03_TXT_144"], 0, gearIns.SocketCount);
        trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionRare/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_178"];
        trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionAttr/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_179"];
        // These two lines reset the rare and bless sections to their empty state. The attribute
        // loop below hides the rare TextNo when a type 2 option exists and shows the bless section
        // when a type 3 option exists.
        trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionRare/TextNo").gameObject.SetActive(true);
        trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionBless").gameObject.SetActive(false);

        // An Elemental value of 0 is handled as no element: the icon is hidden and the TextNo
        // placeholder is shown. Otherwise the sprite name is "elem_" plus the unpadded value, so 4
        // gives "elem_4".
        if (gearIns.Elemental == 0)
        {
            trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionAttr/Image").gameObject.SetActive(false);
            trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionAttr/TextNo").gameObject.SetActive(true);
        }
        else
        {
            trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionAttr/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + gearIns.Elemental);
            // The elemental level is formatted with thousands separators inside the same
            // A03_TXT_207 format that the base option values use.
            trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionAttr/Image/TextAttr/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_207"], gearIns.ElementalLevel.ToString("#,##0"));
        }

        //장비인챈트 부문
        if (gearIns.SocketCount > 0)
        {
            // Each socket gets a TextP row indexed from 0. With SocketCount 2, TextP0 and TextP1
            // are filled, each with the same caption, the socket_0 sprite and an empty value text.
            for (int i = 0; i < gearIns.SocketCount; i++)
            {
                trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionPiercing/TextP" + i).gameObject.SetActive(true);
                trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionPiercing/TextP" + i).GetComponent<Text>().text = Config.instance.Dic["A03_TXT_208"];
                trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionPiercing/TextP" + i).Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_0");
                trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionPiercing/TextP" + i).Find("Text").GetComponent<Text>().text = string.Empty;
            }
        }
        else    //없으면 장비인챈트 표시 하지 않음
        {
            // With no sockets, both the ImageSplit3 divider and the whole piercing block are
            // hidden.
            trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/ImageSplit3").gameObject.SetActive(false);
            trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionPiercing").gameObject.SetActive(false);
        }

        //내가 소유한 장비인지
        if (gearIns.Owned)
            trnfImageEquipment.Find("ImageBelong").gameObject.SetActive(true);
        else
            trnfImageEquipment.Find("ImageBelong").gameObject.SetActive(false);

        //장비의 연마옵션
        trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/ImageSplit4").gameObject.SetActive(false);
        // Each attribute is routed by its Type. Type 1 fills the base option rows. Type 2 adds a
        // row to the rare section. Type 3 reveals ImageSplit4 and the bless section and adds a row
        // there. Other types are ignored.
        int nBaseOptCount = 0;
        for (int i = 0; i < gearIns.GearInstanceAttrList.Count; i++)
        {
            if (gearIns.GearInstanceAttrList[i].Type == 1)
            {
                // The row index counts type 1 entries only, so base options fill TextOpt rows in
                // order. Rows are never hidden here.
                nBaseOptCount++;
                // Because the counter is incremented before use, rows are numbered from 1. Base
                // options at list positions 0, 3 and 5 land in TextOpt1, TextOpt2 and TextOpt3.
                trnfImageEquipmentInfo.Find("TextOption/TextOpt" + nBaseOptCount).gameObject.SetActive(true);
                // Attribute names come from AttrList. An AttrId that is missing there makes Find
                // return null, and .Name then throws.
                trnfImageEquipmentInfo.Find("TextOption/TextOpt" + nBaseOptCount).GetComponent<Text>().text = Config.instance.AttrList.Find(a => a.AttrId == gearIns.GearInstanceAttrList[i].AttrId).Name;
                trnfImageEquipmentInfo.Find("TextOption/TextOpt" + nBaseOptCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], gearIns.GearInstanceAttrList[i].Value);
            }
            else if (gearIns.GearInstanceAttrList[i].Type == 2)
            {
                // Any type 2 entry hides the placeholder, so the placeholder stays visible only
                // when the gear has no rare options.
                trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionRare/TextNo").gameObject.SetActive(false);
                string sOption = Config.instance.AttrList.Find(a => a.AttrId == gearIns.GearInstanceAttrList[i].AttrId).Name;
                // MakeTextOptRare creates a new child row on each call, so rare rows appear under
                // TextOptionRare in attribute-list order.
                MakeTextOptRare(trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionRare"), sOption, gearIns.GearInstanceAttrList[i].Value);
            }
            else if (gearIns.GearInstanceAttrList[i].Type == 3)
            {
                string sOption = Config.instance.AttrList.Find(a => a.AttrId == gearIns.GearInstanceAttrList[i].AttrId).Name;
                trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/ImageSplit4").gameObject.SetActive(true);
                trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionBless").gameObject.SetActive(true);
                // Bless rows go through the same row builder as rare rows, but under the
                // TextOptionBless parent.
                MakeTextOptRare(trnfImageEquipmentOptions.Find("Scroll View/Viewport/Content/TextOptionBless"), sOption, gearIns.GearInstanceAttrList[i].Value);
            }
        }

        // Gear types below 200 show the hand and weapon-type rows. Every other type hides all
        // three of those objects.
        if (gear.GearType < 200)
        {
			trnfImageEquipment.Find("TextHand").gameObject.SetActive(true);
			trnfImageEquipment.Find("Image").gameObject.SetActive(true);
			trnfImageEquipment.Find("TextWeapon").gameObject.SetActive(true);
            
			// TwoHand chooses between the two hand labels. The weapon row always shows
			// gear.GearTypeName.
			if (gear.TwoHand)
                trnfImageEquipment.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_206"];
            else
                trnfImageEquipment.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_205"];
            
			trnfImageEquipment.Find("TextWeapon").GetComponent<Text>().text = gear.GearTypeName;
        }
        else
        {
			trnfImageEquipment.Find("TextHand").gameObject.SetActive(false);
			trnfImageEquipment.Find("Image").gameObject.SetActive(false);
			trnfImageEquipment.Find("TextWeapon").gameObject.SetActive(false);
        }
        // This color string is passed as the first argument of the A03_TXT_211 format to tint any
        // condition the character does not meet.
        string sRed = "FF0000";
        Transform TextOptionCnd = trnfImageEquipmentInfo.Find("TextOptionCnd");
        TextOptionCnd.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_279"];
        // A CharacterId of 0 counts as no job restriction, so it is shown as met, just as a match
        // with the cached character is.
        if (gear.CharacterId == 0 || gear.CharacterId == m_character.CharacterId)
        {
            TextOptionCnd.Find("TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_057"];
            TextOptionCnd.Find("TextJob/Text").GetComponent<Text>().text = gear.CharacterName;
        }
        else
        {
            // When the job is not met, both the label and the character name are wrapped in the
            // tinted A03_TXT_211 format.
            TextOptionCnd.Find("TextJob").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_211"], sRed, Config.instance.Dic["A03_TXT_057"]);
            TextOptionCnd.Find("TextJob/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_211"], sRed, gear.CharacterName);
        }


        // The level requirement is met when it is at most the character's level. Required 30 at
        // level 30 is met, while required 31 tints both the label and the value.
        if (gear.RequiredHeroLevel <= m_character.Level)
        {
            TextOptionCnd.Find("TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_058"];
            TextOptionCnd.Find("TextLvl/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_059"], gear.RequiredHeroLevel);
        }
        else
        {
            TextOptionCnd.Find("TextLvl").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_211"], sRed, Config.instance.Dic["A03_TXT_058"]);
            TextOptionCnd.Find("TextLvl/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_211"], sRed, (String.Format(Config.instance.Dic["A03_TXT_059"], gear.RequiredHeroLevel)));
        }

        // Both stat rows are hidden first, then filled in the order strength, agility,
        // intelligence, stamina, with nShowAttrCount choosing the slot. For example, requirements
        // 0, 10, 15, 0 put agility in TextStat1 and intelligence in TextStat2. Only two rows
        // exist, so any positive requirement after the second overwrites TextStat2.
        TextOptionCnd.Find("TextStat1").gameObject.SetActive(false);
        TextOptionCnd.Find("TextStat2").gameObject.SetActive(false);
        int nShowAttrCount = 0;
        if (heroGear.RequiredStrength > 0)
        {
            string sWhite = "FFFFFF";
            // A requirement strictly above the character's current stat switches the color to the
            // same value as sRed. An equal value counts as met.
            if (heroGear.RequiredStrength > Config.instance.SelectedPlayCharacter.CharacterStrength)
            {
                sWhite = "FF0000";
            }
            if (nShowAttrCount == 0)
            {
                // The label format takes the color and the attribute name. The value format takes
                // the color and the required amount.
                TextOptionCnd.Find("TextStat1").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_278"], sWhite, Config.instance.GetAttrName(Const.ATTR_STR));
                TextOptionCnd.Find("TextStat1/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_211"], sWhite, heroGear.RequiredStrength);
                TextOptionCnd.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                TextOptionCnd.Find("TextStat2").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_278"], sWhite, Config.instance.GetAttrName(Const.ATTR_STR));
                TextOptionCnd.Find("TextStat2/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_211"], sWhite, heroGear.RequiredStrength);
                TextOptionCnd.Find("TextStat2").gameObject.SetActive(true);
            }
            nShowAttrCount++;
        }
        if (heroGear.RequiredAgility > 0)
        {
            string sWhite = "FFFFFF";
            if (heroGear.RequiredAgility > Config.instance.SelectedPlayCharacter.CharacterAgility)
            {
                sWhite = "FF0000";
            }
            if (nShowAttrCount == 0)
            {
                TextOptionCnd.Find("TextStat1").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_278"], sWhite, Config.instance.GetAttrName(Const.ATTR_DEX));
                TextOptionCnd.Find("TextStat1/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_211"], sWhite, heroGear.RequiredAgility);
                TextOptionCnd.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                TextOptionCnd.Find("TextStat2").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_278"], sWhite, Config.instance.GetAttrName(Const.ATTR_DEX));
                TextOptionCnd.Find("TextStat2/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_211"], sWhite, heroGear.RequiredAgility);
                TextOptionCnd.Find("TextStat2").gameObject.SetActive(true);
            }
            nShowAttrCount++;
        }
        if (heroGear.RequiredIntelligence > 0)
        {
            string sWhite = "FFFFFF";
            if (heroGear.RequiredIntelligence > Config.instance.SelectedPlayCharacter.CharacterIntelligence)
            {
                sWhite = "FF0000";
            }
            if (nShowAttrCount == 0)
            {
                TextOptionCnd.Find("TextStat1").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_278"], sWhite, Config.instance.GetAttrName(Const.ATTR_INT));
                TextOptionCnd.Find("TextStat1/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_211"], sWhite, heroGear.RequiredIntelligence);
                TextOptionCnd.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                TextOptionCnd.Find("TextStat2").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_278"], sWhite, Config.instance.GetAttrName(Const.ATTR_INT));
                TextOptionCnd.Find("TextStat2/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_211"], sWhite, heroGear.RequiredIntelligence);
                TextOptionCnd.Find("TextStat2").gameObject.SetActive(true);
            }
            nShowAttrCount++;
        }
        if (heroGear.RequiredStamina > 0)
        {
            string sWhite = "FFFFFF";
            if (heroGear.RequiredStamina > Config.instance.SelectedPlayCharacter.CharacterStamina)
            {
                sWhite = "FF0000";
            }
            if (nShowAttrCount == 0)
            {
                TextOptionCnd.Find("TextStat1").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_278"], sWhite, Config.instance.GetAttrName(Const.ATTR_CON));
                TextOptionCnd.Find("TextStat1/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_211"], sWhite, heroGear.RequiredStamina);
                TextOptionCnd.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                TextOptionCnd.Find("TextStat2").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_278"], sWhite, Config.instance.GetAttrName(Const.ATTR_CON));
                TextOptionCnd.Find("TextStat2/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_211"], sWhite, heroGear.RequiredStamina);
                TextOptionCnd.Find("TextStat2").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 아이템 정보를 표시
    /// </summary>
    /// <param name="itemId">아이템 Id</param>
    public void DisplayHeroItemInfo(int itemId, int itemCount)
    {
        // Find returns null for an unknown ID, and the item.Name read below then throws.
        Item item = Config.instance.ItemList.Find(a => a.ItemId == itemId);
		
		//각각의 Image(=ImageObject)가 들어갈 Transform 참조
		Transform trnfImageEquipmentOptions = m_trnfBg.Find("ImageEquipmentOptions");
		Transform trnfImageEquipmentInfo 	= m_trnfBg.Find("ImageEquipmentInfo");
		Transform trnfImageItemInfo 		= m_trnfBg.Find("ImageItemInfo");
		
		Transform trnfImageItem 			= trnfImageItemInfo.Find("Item");
		
		// Item mode is the inverse of gear mode: both gear panels are hidden and only the item
		// panel is shown.
		trnfImageEquipmentOptions.gameObject.SetActive(false);
		trnfImageEquipmentInfo.gameObject.SetActive(false);
        trnfImageItemInfo.gameObject.SetActive(true);
		
		trnfImageItemInfo.Find("ItemName").GetComponent<Text>().text						= item.Name;
        // Icon names pad the ID to four digits, so 512 loads "item_0512" from gui_items. The grade
        // frame still comes from the gui_equipments bundle.
        trnfImageItem.Find("ImageEquipment").GetComponent<Image>().sprite					= Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + itemId.ToString("0000"));
        // The item is looked up a second time here to read its grade, which gives the same entry
        // as item.
        trnfImageItem.Find("ImageFrame").GetComponent<Image>().sprite						= Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a => a.ItemId == itemId).Grade.ToString("00"));
		
		// The job row always uses two fixed dictionary texts; items carry no job data here.
		trnfImageItem.Find("TextJob").GetComponent<Text>().text                             = Config.instance.Dic["A03_TXT_185"];
		trnfImageItem.Find("TextJob/Text").GetComponent<Text>().text 						= Config.instance.Dic["A03_TXT_213"];

		// A count of zero or less hides the count text. Positive counts are shown as plain
		// integers without separators.
		if (itemCount > 0)
		{
			trnfImageItem.Find("TextCount").gameObject.SetActive(true);
			trnfImageItem.Find("TextCount").GetComponent<Text>().text                           	= itemCount.ToString();
		}
		else
		{
			trnfImageItem.Find("TextCount").gameObject.SetActive(false);
		}


        // The level text is tinted only when a level requirement exists and exceeds the cached
        // character's level. With no value, the else branch runs, and the boxed null formats as an
        // empty string inside A03_TXT_059.
        if (item.CsRequiredHeroLevel.HasValue && m_character.Level < item.CsRequiredHeroLevel.Value)
        {
            string sRed = "FF0000";	
			trnfImageItem.Find("TextLvl").GetComponent<Text>().text							= String.Format(Config.instance.Dic["A03_TXT_211"], sRed, Config.instance.Dic["A03_TXT_186"]);
			trnfImageItem.Find("TextLvl/Text").GetComponent<Text>().text					= String.Format(Config.instance.Dic["A03_TXT_211"], sRed, (String.Format(Config.instance.Dic["A03_TXT_059"], item.CsRequiredHeroLevel)));
        }
        else
        {
			trnfImageItem.Find("TextLvl").GetComponent<Text>().text							= Config.instance.Dic["A03_TXT_186"];
			trnfImageItem.Find("TextLvl/Text").GetComponent<Text>().text					= String.Format(Config.instance.Dic["A03_TXT_059"], item.CsRequiredHeroLevel);
        }
		// The type name and description are copied straight from the Item entry without
		// formatting.
		trnfImageItem.Find("TextType").GetComponent<Text>().text							= item.ItemTypeName;

		trnfImageItemInfo.Find("TextDescription").GetComponent<Text>().text					= item.Description;
    }

    /// <summary>
    /// 펫 정보를 표시
    /// </summary>
    /// <param name="petId">펫 아이디 ID</param>
    /// <param name="petIns">펫 인스턴스 정보</param>
    public void DIsplayHeroPetInfo(int petId, PetInstance petIns) 
    {
        //각각의 Image(ImageObject)가 들어갈 Transform 참조
        for (int i = 0; i < transform.childCount; i++)
        {
            // Every direct child of the popup is hidden first, including EquipmentInfo. Only
            // PopupPetInfo is switched back on at the end, so the popup shows the pet view alone.
            transform.GetChild(i).gameObject.SetActive(false);
        }
        Transform trnfPetNames = transform.Find("PopupPetInfo/BasicOption");
        Transform trnfPetOptions = transform.Find("PopupPetInfo/AdditionalOption");
        Pet pet = Config.instance.PetList.Find(pl => pl.PetId == petId);
        // The PetLevel entry that matches the instance's level supplies the base stats. A missing
        // level gives null, and the stat reads below then throw.
        PetLevel petLevel = pet.PetLevelList.Find(pl => pl.Level == petIns.Level);

        //스탯 키값을 리스트에 넣을 리스트 선언
        List<int> nStatKeyList = new List<int>();
        // dicStats and nStatKeyList are reused for two passes, first the base stats and then the
        // rare options. nCount is the next free TextOption row in the current section.
        Dictionary<int, float> dicStats = new Dictionary<int, float>();
        int nCount = 0;

        //전투력
        trnfPetNames.Find("Sections/PetSection/TextBP").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_020"];
        //자격조건
        trnfPetNames.Find("Sections/QualificationSection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_022"];
        //직업
        trnfPetNames.Find("Sections/QualificationSection/TextJob").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_023"];
        //필요 레벨
        trnfPetNames.Find("Sections/QualificationSection/TextLevel").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_024"];
        //펫은 직업 제한없음
        trnfPetNames.Find("Sections/QualificationSection/TextJob/TextValue").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_025"];
        //펫은 착용 제한 없음
        trnfPetNames.Find("Sections/OptionSection/TextOption").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_025"];
        //판매가격
        trnfPetNames.Find("Sections/PriceSection/TextPrice").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_027"];
        //돌격기
        trnfPetOptions.Find("RaritySection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_036"];
        //펫 이름
        trnfPetNames.Find("TextName").GetComponent<Text>().text = pet.Name;
        //펫 이미지
        trnfPetNames.Find("Sections/PetSection/Slot/ImagePet").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + pet.PetId);
        // The pet image object is switched on explicitly after its sprite is set.
        trnfPetNames.Find("Sections/PetSection/Slot/ImagePet").gameObject.SetActive(true);
        // 펫 슬롯 이미지
        trnfPetNames.Find("Sections/PetSection/Slot/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (pet.PetPhase.PhaseId + 1).ToString("D2"));
        //펫 레벨
        trnfPetNames.Find("Sections/PetSection/Slot/TextLevel").GetComponent<Text>().text = String.Format(Config.instance.Dic["A31_TXT_014"], petIns.Level);
        //전투력
        trnfPetNames.Find("Sections/PetSection/TextBP/TextValue").GetComponent<Text>().text = GetPetBattlePoint(pet.PetLevelList.Find(pl => pl.Level == petIns.Level), petIns.PetInstanceAttrList).ToString("#,###,##0");
        // 등급
        trnfPetNames.Find("Sections/PetSection/TextGrade").GetComponent<Text>().text = String.Format(Config.instance.Dic["A31_TXT_021"], pet.PhaseId);

        //착용조건
        //레벨 스탯 조건

        trnfPetNames.Find("Sections/QualificationSection/TextLevel/TextValue").GetComponent<Text>().text = pet.RequiredHeroLevel.ToString();
        nCount = 0;

        dicStats.Clear();
        // The integer base stats are cast to float so they can share one dictionary with
        // MoveSpeed, which is stored as it is.
        dicStats.Add(Const.ATTR_PHY, (float)petLevel.PhysicalOffense);
        dicStats.Add(Const.ATTR_INTER, (float)petLevel.MagicalOffense);
        dicStats.Add(Const.ATTR_DEF, (float)petLevel.PhysicalDefense);
        dicStats.Add(Const.ATTR_INTER_DEF, (float)petLevel.MagicalDefense);
        dicStats.Add(Const.ATTR_HIT, (float)petLevel.Accuracy);
        dicStats.Add(Const.ATTR_HP, (float)petLevel.MaxHp);
        dicStats.Add(Const.ATTR_MOVE_SPEED, petLevel.MoveSpeed);

        nStatKeyList.Clear();
        // The key list fixes the display order; the order of the dictionary itself is never used.
        nStatKeyList.Add(Const.ATTR_PHY);
        nStatKeyList.Add(Const.ATTR_INTER);
        nStatKeyList.Add(Const.ATTR_DEF);
        nStatKeyList.Add(Const.ATTR_INTER_DEF);
        nStatKeyList.Add(Const.ATTR_HIT);
        nStatKeyList.Add(Const.ATTR_HP);
        nStatKeyList.Add(Const.ATTR_MOVE_SPEED);

        // 장비 부가옵션
        Transform trnfOption = trnfPetNames.Find("Sections/OptionSection");
        //자격조건순으로 자식Text가 배치되서 일단 꺼주고, 보넌스 스탯 수만큼만 순서로 활성화 해준다.
        for (int i = 0; i < trnfOption.childCount; i++)
            trnfOption.GetChild(i).gameObject.SetActive(false);

        // Only stats above zero get a row, packed from TextOption0 with no gaps. For example,
        // PhysicalOffense 100, MagicalOffense 0 and PhysicalDefense 50 put physical offense in
        // TextOption0 and physical defense in TextOption1. Rows left unused stay hidden from the
        // loop above.
        for (int i = 0; i < nStatKeyList.Count; i++)
        {
            if (dicStats[nStatKeyList[i]] > 0)
            {
                trnfOption.Find("TextOption" + nCount + "/TextValue").GetComponent<Text>().text = dicStats[nStatKeyList[i]].ToString("#,###,##0");
                trnfOption.Find("TextOption" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(nStatKeyList[i]);
                trnfOption.Find("TextOption" + nCount).gameObject.SetActive(true);

                nCount++;
            }
        }

        // 판매 가격
        trnfPetNames.Find("Sections/PriceSection/TextPrice/TextValue").GetComponent<Text>().text = (pet.PetLevelList.Find(a => a.Level == petLevel.Level).DisassembleHeart).ToString("#,###,##0");
        // 레어 옵션
        nCount = 0;
        nStatKeyList.Clear();
        // These attribute IDs set the order in which rare option rows are shown.
        nStatKeyList.Add(27);
        nStatKeyList.Add(23);
        nStatKeyList.Add(26);
        nStatKeyList.Add(19);
        nStatKeyList.Add(12);
        nStatKeyList.Add(25);
        Transform trnfRareOption = trnfPetOptions.Find("RaritySection");

        //자격조건순으로 자식Text가 배치되서 일단 꺼주고, 리어옵션 스탯 수만큼만 순서로 활성화 해준다.
        for (int i = 0; i < trnfRareOption.childCount; i++)
            trnfRareOption.GetChild(i).gameObject.SetActive(false);

        dicStats.Clear();
        for (int i = 0; i < nStatKeyList.Count; i++)
        {
            // Keys the pet instance lacks are removed from the list, and i is stepped back so the
            // next key is not skipped. Afterwards nStatKeyList and dicStats hold the same keys in
            // the same order, which the display loop relies on. For example, if only 23 and 12 are
            // present, the list becomes 23, 12.
            if (petIns.PetInstanceAttrList.Find(p => p.AttrId == nStatKeyList[i]) != null)
            {
                // If the instance holds the same AttrId more than once, Find takes the first
                // entry.
                dicStats.Add(nStatKeyList[i], petIns.PetInstanceAttrList.Find(p => p.AttrId == nStatKeyList[i]).Value);
            }
            else
            {
                nStatKeyList.RemoveAt(i);
                i--;
            }
        }
        // The loop is bounded by dicStats.Count, which equals the length of the trimmed key list.
        // Entries whose value is zero or negative are skipped and do not take a row.
        for (int i = 0; i < dicStats.Count; i++)
        {
            if (dicStats[nStatKeyList[i]] > 0)
            {
                trnfRareOption.Find("TextOption" + nCount + "/TextValue").GetComponent<Text>().text = dicStats[nStatKeyList[i]].ToString("#,###,##0");
                trnfRareOption.Find("TextOption" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(nStatKeyList[i]);
                trnfRareOption.Find("TextOption" + nCount).gameObject.SetActive(true);

                nCount++;
            }
        }

        //팝업은 하나만 생성해 순서대로 보여지게하며 배경만 세섹션으로 분리
        transform.Find("PopupPetInfo").gameObject.SetActive(true);       
    }

    /// <summary>
    /// 장비/펫 정보 Bg 이미지의 옵션 부분에 이펙트가 번쩍거리는 옵션만들기
    /// </summary>
    /// <param name="trnfParant">어떤 트랜스폼의 자식으로 배치할지</param>
    /// <param name="sText">옵션 이름</param>
    /// <param name="nValue">옵션 값</param>
    void MakeTextOptRare(Transform trnfParant, string sText, float nValue, string sColor1 = "FFFFFF", string sColor2 = "FFFFFF")
    {
        // Clones the prefab at the parent's position. SetParent keeps the world position by
        // default, so the anchored position, both offsets, scale and rotation are reset afterward
        // to place the row in the parent's local space.
        Transform trnfObj = Instantiate(m_trnfOptPref, trnfParant.position, Quaternion.identity) as Transform;
        RectTransform rectTrnf = trnfObj.GetComponent<RectTransform>();
        rectTrnf.SetParent(trnfParant);
        rectTrnf.anchoredPosition3D = new Vector3(0, 0, 0);
        rectTrnf.offsetMax = new Vector2(0, 1);
        rectTrnf.offsetMin = new Vector2(0, 1);
        rectTrnf.localScale = new Vector3(1, 1, 1);
        rectTrnf.localEulerAngles = new Vector3(0, 0, 0);
        // Zero and positive values use A03_TXT_209 with sColor1. Negative values use A03_TXT_210
        // with sColor2 and the absolute value, so -15.4 shows as "15". The "#,##0" format rounds,
        // so 12.6 shows as "13". Callers here pass no colors, so both defaults apply.
        if (nValue >= 0)
        {
            trnfObj.GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_211"], sColor1, sText);
            trnfObj.Find("Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_209"], sColor1, nValue.ToString("#,##0"));
        }
        else
        {           

            trnfObj.GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_211"], sColor2, sText);
            trnfObj.Find("Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_210"], sColor2, Mathf.Abs(nValue).ToString("#,##0"));
        }
    }

    /// <summary>
    /// 장비/아이템 정보창에서 장비/아이템의 티어별 표시색상
    /// 모험의 장비 텝에서 사용됨
    /// </summary>
    /// <param name="tier">티어</param>
    /// <returns></returns>
    public string ItemColor(int tier)
    {
        // DisplayHeroGearInfo passes the gear grade as the argument. Values 1 to 5 each map to a
        // fixed color string, and anything else returns an empty string, which then goes into the
        // tier format unchanged.
        switch (tier)
        {
            case 1:
                return "FFFFFF";
            case 2:
                return "74E521";
            case 3:
                return "10D5FF";
            case 4:
                return "FC29FF";
            case 5:
                return "FF7200";
            default:
                return string.Empty;
        }

    }

    /// <summary>
    /// 장비 등급 스트링
    /// 1 : 일반(회색), 2 : 희귀(초록색), 3 : 특출(파랑), 4 : 유일(보라), 5 : 전설(주황색)
    /// </summary>
    /// <param name="grade">장비 등급</param>
    /// <returns></returns>
    public string ItemGradeString(int grade)
    {
        // Grades 1 to 5 map to consecutive dictionary keys. Any other value returns an empty
        // string instead of touching the dictionary.
        switch (grade)
        {
            case 1:
                return Config.instance.Dic["A03_TXT_034"];
            case 2:
                return Config.instance.Dic["A03_TXT_035"];
            case 3:
                return Config.instance.Dic["A03_TXT_036"];
            case 4:
                return Config.instance.Dic["A03_TXT_037"];
            case 5:
                return Config.instance.Dic["A03_TXT_038"];
            default:
                return String.Empty;
        }
    }

    private HeroGear SetHeroGear(int gearId, GearInstance heroGear)
    {
        // Builds a HeroGear from the instance for display. The first SetAttrValue argument is the
        // attribute Type: 1 for base, 2 for rare option, 3 for bless, matching the sections
        // DisplayHeroGearInfo fills. The second argument is the attribute ID. Attributes the
        // instance lacks become 0. AccountHeroGearId is empty, Identified is forced to true and
        // AttrEnchantLevel is 0.
        HeroGear hg = new HeroGear()
        {
            AccountHeroGearId = string.Empty,
            GearId = gearId,
            Grade = heroGear.Grade,
            Owned = heroGear.Owned,
            Identified = true,
            EnchantLevel = heroGear.EnchantLevel,
            ElementalId = heroGear.Elemental,
            ElementalLevel = heroGear.ElementalLevel,
            SocketCount = heroGear.SocketCount,
            Strength = SetAttrValue(1, Const.ATTR_STR, heroGear),
            Agility = SetAttrValue(1, Const.ATTR_DEX, heroGear),
            Stamina = SetAttrValue(1, Const.ATTR_CON, heroGear),
            Intelligence = SetAttrValue(1, Const.ATTR_INT, heroGear),
            MaxHp = SetAttrValue(1, Const.ATTR_HP, heroGear),
            MaxMp = SetAttrValue(1, Const.ATTR_MP, heroGear),
            PhysicalOffense = SetAttrValue(1, Const.ATTR_PHY, heroGear),
            MagicalOffense = SetAttrValue(1, Const.ATTR_INTER, heroGear),
            PhysicalDefense = SetAttrValue(1, Const.ATTR_DEF, heroGear),
            MagicalDefense = SetAttrValue(1, Const.ATTR_INTER_DEF, heroGear),
            Accuracy = SetAttrValue(1, Const.ATTR_HIT, heroGear),
            Dodge = SetAttrValue(1, Const.ATTR_Dodge, heroGear),
            Critical = SetAttrValue(1, Const.ATTR_CRITICAL, heroGear),
            Block = SetAttrValue(1, Const.ATTR_BLOCK, heroGear),
            AttackSpeed = SetAttrValue(1, Const.ATTR_ATTACK_SPEED, heroGear),
            MoveSpeed = SetAttrValue(1, Const.ATTR_MOVE_SPEED, heroGear),
            PhysicalOffenseAmp = SetAttrValue(1, Const.ATTR_PHY_AMP, heroGear),
            MagicalOffenseAmp = SetAttrValue(1, Const.ATTR_INTER_AMP, heroGear),
            PhysicalDefenseAmp = SetAttrValue(1, Const.ATTR_DEF_AMP, heroGear),
            MagicalDefenseAmp = SetAttrValue(1, Const.ATTR_INTER_DEF_AMP, heroGear),
            HpAmp = SetAttrValue(1, Const.ATTR_HP_AMP, heroGear),
            OptStrength = SetAttrValue(2, Const.ATTR_STR, heroGear),
            OptAgility = SetAttrValue(2, Const.ATTR_DEX, heroGear),
            OptIntelligence = SetAttrValue(2, Const.ATTR_INT, heroGear),
            OptStamina = SetAttrValue(2, Const.ATTR_CON, heroGear),
            OptMaxHp = SetAttrValue(2, Const.ATTR_HP, heroGear),
            OptMaxMp = SetAttrValue(2, Const.ATTR_MP, heroGear),
            OptPhysicalOffense = SetAttrValue(2, Const.ATTR_PHY, heroGear),
            OptMagicalOffense = SetAttrValue(2, Const.ATTR_INTER, heroGear),
            OptPhysicalDefense = SetAttrValue(2, Const.ATTR_DEF, heroGear),
            OptMagicalDefense = SetAttrValue(2, Const.ATTR_INTER_DEF, heroGear),
            OptAccuracy = SetAttrValue(2, Const.ATTR_HIT, heroGear),
            OptDodge = SetAttrValue(2, Const.ATTR_Dodge, heroGear),
            OptCritical = SetAttrValue(2, Const.ATTR_CRITICAL, heroGear),
            OptBlock = SetAttrValue(2, Const.ATTR_BLOCK, heroGear),
            OptAttackSpeed = SetAttrValue(2, Const.ATTR_ATTACK_SPEED, heroGear),
            OptMoveSpeed = SetAttrValue(2, Const.ATTR_MOVE_SPEED, heroGear),
            OptPhysicalOffenseAmp = SetAttrValue(2, Const.ATTR_PHY_AMP, heroGear),
            OptMagicalOffenseAmp = SetAttrValue(2, Const.ATTR_INTER_AMP, heroGear),
            OptHpAmp = SetAttrValue(2, Const.ATTR_HP_AMP, heroGear),
            OptMpAmp = SetAttrValue(2, Const.ATTR_MP_AMP, heroGear),
            OptHpPerSecond = SetAttrValue(2, Const.ATTR_HP_PER_SECOND, heroGear),
            OptMpPerSecond = SetAttrValue(2, Const.ATTR_MP_PER_SECOND, heroGear),
            OptHpPerHit = SetAttrValue(2, Const.ATTR_HP_PER_HIT, heroGear),
            OptMpPerHit = SetAttrValue(2, Const.ATTR_MP_PER_HIT, heroGear),
            OptAddDamage = SetAttrValue(2, Const.ATTR_ADD_DAMAGE, heroGear),
            OptDamageReduction = SetAttrValue(2, Const.ATTR_DAM_REDUCE, heroGear),
            OptDamageReflex = SetAttrValue(2, Const.ATTR_DAM_REFLECT, heroGear),
            OptAllStat = SetAttrValue(2, Const.ATTR_ALL_STAT, heroGear),
            OptPhysicalDefenseAmp = SetAttrValue(2, Const.ATTR_DEF_AMP, heroGear),
            OptMagicalDefenseAmp = SetAttrValue(2, Const.ATTR_INTER_DEF_AMP, heroGear),
            BlessStrength = SetAttrValue(3, Const.ATTR_STR, heroGear),
            BlessAgility = SetAttrValue(3, Const.ATTR_DEX, heroGear),
            BlessIntelligence = SetAttrValue(3, Const.ATTR_INT, heroGear),
            BlessStamina = SetAttrValue(3, Const.ATTR_CON, heroGear),
            BlessCritical = SetAttrValue(3, 5, heroGear),
            AttrEnchantLevel = 0,
        };
        return hg;
    }

    private int SetAttrValue(int type, int attrId, GearInstance heroGear)
    {
        // Matches on both Type and AttrId, so the same attribute can appear once per type without
        // clashing. When an attribute is listed more than once, the first match wins.
        GearInstanceAttr gearIns = heroGear.GearInstanceAttrList.Find(a => a.Type == type && a.AttrId == attrId);
        if (gearIns == null)
        {
            return 0;
        }
        // Missing and zero values both return 0. Otherwise the value is cast to int, which
        // truncates toward zero, so 12.7 gives 12 and -3.5 gives -3.
        if (gearIns.Value == 0)
        {
            return 0;
        }
        return (int)gearIns.Value;
    }

    public int GetPetBattlePoint(PetLevel petLevel, List<PetInstanceAttr> petInstanceAttr)
    {
        int nBP = 0;
        List<int> attributeIdList = new List<int>();

        // The battle point first adds floor(value × weight) for each of these instance attributes
        // that is present. It then adds terms for the level's HP (raised by HP amp when present),
        // accuracy and the four offense and defense stats, each floored separately. For example, a
        // weight factor of 1.5 and a value of 7 give 10.
        attributeIdList.Clear();
        attributeIdList.Add(12);
        attributeIdList.Add(27);
        attributeIdList.Add(23);
        attributeIdList.Add(25);
        attributeIdList.Add(26);

        // Absent attributes are removed and the index is stepped back so the following one is
        // checked. The list is local, so the removal has no other effect.
        for (int i = 0; i < attributeIdList.Count; i++)
        {
            if (petInstanceAttr.Find(pi => pi.AttrId == attributeIdList[i]) == null)
            {
                attributeIdList.RemoveAt(i);
                i--;
            }
            else
            {
                nBP += (int)Mathf.Floor(petInstanceAttr.Find(pi => pi.AttrId == attributeIdList[i]).Value * GetAttrWeightingFactor(attributeIdList[i]));
            }
        }
        if (petInstanceAttr.Find(pi => pi.AttrId == Const.ATTR_HP_AMP) == null)
        {
            nBP += (int)Mathf.Floor(petLevel.MaxHp * GetAttrWeightingFactor(Const.ATTR_HP));
        }
        else
        {
            // With an HP amp value, the HP term becomes MaxHp × (1 + amp) × weight, so the amp is
            // treated as a fraction. For example, MaxHp 1000, amp 0.2 and weight 1.0 give 1200.
            nBP += (int)Mathf.Floor((petLevel.MaxHp * (1 + petInstanceAttr.Find(pi => pi.AttrId == Const.ATTR_HP_AMP).Value)) * GetAttrWeightingFactor(Const.ATTR_HP));
        }
        
        // Each term is floored before it is added, so the total can be lower than flooring the
        // sum. Two terms of 0.6 add 0, not 1.
        nBP += (int)Mathf.Floor(petLevel.Accuracy * GetAttrWeightingFactor(Const.ATTR_HIT));
        nBP += (int)Mathf.Floor(petLevel.PhysicalOffense * GetAttrWeightingFactor(Const.ATTR_PHY));
        nBP += (int)Mathf.Floor(petLevel.MagicalOffense * GetAttrWeightingFactor(Const.ATTR_INTER));
        nBP += (int)Mathf.Floor(petLevel.PhysicalDefense * GetAttrWeightingFactor(Const.ATTR_DEF));
        nBP += (int)Mathf.Floor(petLevel.MagicalDefense * GetAttrWeightingFactor(Const.ATTR_INTER_DEF));

        return nBP;
    }

    private float GetAttrWeightingFactor(int nAttrId)
    {
        // Weights are stored scaled by 10000, so a stored 2500 becomes 0.25. An attribute ID
        // missing from AttrList makes Find return null, and reading WeightingFactor then throws.
        return (Config.instance.AttrList.Find(a => a.AttrId == nAttrId).WeightingFactor / 10000f);
    }
}
