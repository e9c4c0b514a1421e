/*
 * Drives one popup object that holds several sub-dialogs for the selected play character: stat
 * reset, recommended stat distribution, inventory slot extension, gear and item details, gear
 * disassembly confirmation and results, buff lists and constellation buffs. Each Open method turns
 * on this object and one child panel and fills it from Config.instance data: the selected
 * character, static lists and the localized Dic. The matching Close method hides the panel and the
 * object again. Button handlers change no game state here; they forward the player's choice
 * through public events such as PutOnGear, SellHeroItem or ExtendSlots to whatever subscribed.
 * Some values are kept in fields between an Open call and the handler that reads them: the
 * selected gear or slot, the recommended stat values and the slot-extension target. A handler must
 * therefore run only after its Open method.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Awake looks up its children by exact names such as ImageInit, ImageRcmdStat and EquipmentInfo.
/// Each sub-dialog therefore has to exist under this transform with those names.
/// </summary>
public class PopupCharacterPopupControl : MonoBehaviour {
	///////////////////////////////////
	// InitStat 초기화 //정푠관련
	private Transform m_trnfInitStat;
	/// <summary>
	/// Raised by OnInitiateStat with no arguments, so the subscriber decides how the reset is
	/// carried out.
	/// </summary>
	public delegate void InitiateStatsDelegate ();
	public event InitiateStatsDelegate InitiateStats;
	///////////////////////////////////

	///////////////////////////////////
	// RcmdStat 추천관련 //정푠관련
	private Transform m_trnfRcmdStat;
	/// <summary>
	/// Receives the four increments in strength, agility, stamina, intelligence order, as computed
	/// by OpenRecommendStat.
	/// </summary>
	public delegate void ChangeStatsDelegate (int nStr, int nAgl, int nStm, int nIntl);
	public event ChangeStatsDelegate ChangeStats;
	///////////////////////////////////

	///////////////////////////////////
	// ExtendSlot 슬롯 확장
	private Transform m_trnfExtSlot;
	/// <summary>
	/// Receives the slot number stored by OpenExtendSlot, not the number of slots to add.
	/// </summary>
	public delegate void ExtendSlotsDelegate (int nSlotNo);
	public event ExtendSlotsDelegate ExtendSlots;
	///////////////////////////////////

	///////////////////////////////////
	// DisassembleConfirm 장비 분해 확인 //장비관련
	private Transform m_trnfDisassembleConfirm;
	///////////////////////////////////

	///////////////////////////////////
	// EqmtInfo 장비 정보 
	private Transform m_trnfEqmtInfo;

	// PutOnGear 장비 착용 //장비관련
	public delegate void PutOnGearDelegate (int nSlotId, string sAccountHeroGearId);
	/// <summary>
	/// Carries the target slot chosen by OnPutOnGear. For paired slots 2 and 4 this can be one past
	/// the gear's own EquippedSlotId.
	/// </summary>
	public event PutOnGearDelegate PutOnGear;

	// TakeOffGear 장비 탈착 //장비관련
	public delegate void TakeOffGearDelegate (int nSlotId);
	/// <summary>
	/// Carries the SlotId of the equipped entry chosen through OpenEquippedHeroGearInfo.
	/// </summary>
	public event TakeOffGearDelegate TakeOffGear;

	// DisassembleGear 장비 분해 //장비관련
	public delegate void DisassembleGearDelegate (string sAccountHeroGearId, int nGrade, int enchantLevel);
	/// <summary>
	/// Carries the id, grade and enchant level of the inventory gear chosen through
	/// OpenInventoryHeroGearInfo.
	/// </summary>
	public event DisassembleGearDelegate DisassembleGear;

	// GoRefinery 장비 제련 페이지 이동 /장비관련
	public delegate void GoRefineryDelegate (int nDv, string sAccountHeroGearId);
	/// <summary>
	/// nDv is passed through unchanged from OnGoRefinery's argument; this class gives it no meaning
	/// of its own.
	/// </summary>
	public event GoRefineryDelegate GoRefinery;

	// UseHeroItem 아이템 사용 /아이템관련
	public delegate void UseHeroItemDelegate (int nSlotNo, int nCnt);
	/// <summary>
	/// The count comes from the stepper text, or is 1 for items that are not MultipleUsable.
	/// </summary>
	public event UseHeroItemDelegate UseHeroItem;

	// SellHeroItem 아이템 판매 /아이템 관련
	public delegate void SellHeroItemDelegate (int nSlotNo, int nCnt);
	/// <summary>
	/// Raised only for saleable items whose stepper count does not exceed the owned count.
	/// </summary>
	public event SellHeroItemDelegate SellHeroItem;

	// SplitHeroItem 아이템 나누기 /아이템 관련
	public delegate void SplitHeroItemDelegate (int nSlotNo, int nCnt);
	/// <summary>
	/// Raised with the stepper count as it stands, without comparing it to the owned count.
	/// </summary>
	public event SplitHeroItemDelegate SplitHeroItem;

	// IdentifyGear 장비 감정 /장비 관련
	public delegate void IdentifyGearDelegate (int nSlot);
	/// <summary>
	/// Raised by the identify button wired in InitString, with the selected inventory slot number.
	/// </summary>
	public event IdentifyGearDelegate IdentifyGear;
	///////////////////////////////////

	///////////////////////////////////
	// DisassembleAcqList 장비 분해 획득 목록  //장비관련
	private Transform m_trnfDisassembleAcqList;
	///////////////////////////////////

	///////////////////////////////////
	// BuffInfo 버프 정보 
	private Transform m_trnfBuffInfo;
	///////////////////////////////////

	///////////////////////////////////
	// Active 버프 정보 
	private Transform m_trnfActive;
	///////////////////////////////////

	///////////////////////////////////
	private Transform m_trnfOptPref;
	/// <summary>
	/// These row templates are loaded once in Awake and cloned for each row. OpenBuffInfo clones
	/// the first, OpenBuffInfo2 the second, and MakeTextOptRare clones m_trnfOptPref.
	/// </summary>
	private Transform m_trnfBuffPref;
	private Transform m_trnfBuffPref2;
	///////////////////////////////////

	///////////////////////////////////
	// Sound 사운드
	public delegate void PlaySoundDelegate (string sSnd);
	/// <summary>
	/// Raised with the sound key; PlayButtonSound always passes BTN.
	/// </summary>
	public event PlaySoundDelegate PlaySound;
	///////////////////////////////////

	public delegate void DisassembleCostumeTicketDelegate (int nSlotNo, int nCnt);
	/// <summary>
	/// Raised instead of SellHeroItem when the selected item is of item type 50.
	/// </summary>
	public event DisassembleCostumeTicketDelegate DisassembleCostumeTicket;

	/// <summary>
	/// Recommended additions per stat, written by OpenRecommendStat. OnChangeState sends them only
	/// when they add up to the character's free StatPoint.
	/// </summary>
	int				nStrength	= 0;
	int				nAgility	= 0;
	int				nStemina	= 0;
	int				nIntelligence	= 0;

	/// <summary>
	/// The gear and item Open methods set one of these and null the other, and the Close methods
	/// null both. The button handlers read them without checks.
	/// </summary>
	EquippedHeroGear SelectedEquippedHeroGear;
	InventorySlot SelectedInventorySlot;

	/// <summary>
	/// Number of slots the extend dialog is about to add; CloseExtendSlot resets it to zero.
	/// </summary>
	int				m_nExtCnt			= 0;
	/// <summary>
	/// Slot the player tapped, stored by OpenExtendSlot and read by both DisplayExtendsReq and
	/// OnExtendSlots.
	/// </summary>
	int m_nSlotNo = 0;
	/// <summary>
	/// While true, Update recomputes the remaining time and diamond cost every frame.
	/// </summary>
	bool			bTimer				= false;
	/// <summary>
	/// Mirrors the disassemble-confirm toggle through OnChangeValueConfirm; nothing in this class
	/// reads it.
	/// </summary>
	public bool DisassembleCheck { get; set; }
	/// <summary>
	/// When true, the enchant button stays visible for gear whose EquippedSlotId is 12.
	/// </summary>
	public bool IsTutorial {get; set; }

	/// <summary>
	/// The child lookups must run before InitString, which writes labels through these cached
	/// transforms. A renamed child leaves a null field, and InitString then throws.
	/// </summary>
	void Awake () {
		m_trnfInitStat = transform.Find("ImageInit");
		m_trnfRcmdStat = transform.Find("ImageRcmdStat");
		m_trnfExtSlot = transform.Find("ImageExtendSlot");
		m_trnfDisassembleConfirm = transform.Find("ImageDisassembleConfirm/ImageBg");
		m_trnfEqmtInfo = transform.Find("EquipmentInfo");
		m_trnfDisassembleAcqList = transform.Find("ImageDisassembleAcqList");
		m_trnfBuffInfo = transform.Find("ImageBuffInfo");
		m_trnfActive = transform.Find("ImageActive");
		// The templates come from asset bundles here and are cloned later, so those bundles must
		// be loadable by the time this component wakes.
		m_trnfOptPref = Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "TextOpt").transform;
		m_trnfBuffPref = Config.instance.LoadBundleAsset<GameObject>("gui_popupcharacter", "TextBuff").transform;
		m_trnfBuffPref2 = Config.instance.LoadBundleAsset<GameObject>("gui_popupcharacter", "TextBuff2").transform;
		InitString();
	}

	/// <summary>
	/// Fills every fixed label from Config.instance.Dic by key. Dic must contain each key used
	/// here, or the lookup throws.
	/// </summary>
	void InitString () {
		Transform trnfImageBackground;

		////////////////////////////////////////////
		trnfImageBackground = m_trnfRcmdStat.Find("ImageBackground");
		trnfImageBackground.Find("ImageStrength/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_021"];
		trnfImageBackground.Find("ImageAgility/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_022"];
		trnfImageBackground.Find("ImageStemina/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_023"];
		trnfImageBackground.Find("ImageIntelligence/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_024"];
		m_trnfRcmdStat.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_013"];
		m_trnfRcmdStat.Find("ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_014"];
		////////////////////////////////////////////

		////////////////////////////////////////////
		trnfImageBackground = m_trnfInitStat.Find("ImageBackground");
		trnfImageBackground.Find("TextPt").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_026"];
		trnfImageBackground.Find("TextDia").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_027"];

		m_trnfInitStat.Find("ButtonInit/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_015"];
		m_trnfInitStat.Find("ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_016"];
		////////////////////////////////////////////

		////////////////////////////////////////////
		trnfImageBackground = m_trnfExtSlot.Find("ImageBackground");
		trnfImageBackground.Find("TextExtSlot").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_031"];
		trnfImageBackground.Find("TextDia").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_032"];
		trnfImageBackground.Find("TextTime").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_033"];

		m_trnfExtSlot.Find("ButtonExtend/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_028"];
		m_trnfExtSlot.Find("ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_029"];
		////////////////////////////////////////////

		////////////////////////////////////////////
		m_trnfDisassembleConfirm.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A03_NAME_005"];
		m_trnfDisassembleConfirm.Find("ButtonConfirm/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_034"];
		m_trnfDisassembleConfirm.Find("ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_035"];
		m_trnfDisassembleConfirm.Find("ImageBackground/Text1").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_042"];
		m_trnfDisassembleConfirm.Find("ImageBackground/Toggle/Label").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_043"];
		////////////////////////////////////////////

		////////////////////////////////////////////
		m_trnfDisassembleAcqList.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A03_NAME_006"];
		m_trnfDisassembleAcqList.Find("ButtonConfirm/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_036"];
		////////////////////////////////////////////

		////////////////////////////////////////////
		Transform trnfItem = m_trnfEqmtInfo.Find("ImageEquipmentInfo/Item");
		trnfItem.Find("TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_050"];

		Transform trnfOption = m_trnfEqmtInfo.Find("ImageEquipmentInfo/TextOptionCnd");
		trnfOption.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_279"];

		trnfOption = m_trnfEqmtInfo.Find("ImageEquipmentInfo/TextOption");
		trnfOption.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"];
		m_trnfEqmtInfo.Find("ImageEquipmentInfo/TextDisassemble").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_053"];

		Transform trnfButtons = m_trnfEqmtInfo.Find("ImageEquipmentInfo/Buttons");
		trnfButtons.Find("ButtonEnch/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_037"];
		trnfButtons.Find("ButtonWear/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_038"];
		trnfButtons.Find("ButtonOff/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_060"];
		trnfButtons.Find("ButtonDisasmb/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_039"];

		Transform trnfContent = m_trnfEqmtInfo.Find("ImageEquipmentOptions/Scroll View/Viewport/Content");
		trnfContent.Find("TextOptionRare").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_109"];
		trnfContent.Find("TextOptionRare/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_178"];
		trnfContent.Find("TextOptionRare/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_042"];
		trnfContent.Find("TextOptionAttr/TextNo/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_179"];
		trnfContent.Find("TextOptionAttr/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_042"];
		trnfContent.Find("TextOptionPiercing/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_042"];
		trnfContent.Find("TextOptionBless").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_173"];

		Transform trnfQuestItemInfo = m_trnfEqmtInfo.Find("ImageQuestItemInfo/Item");
		trnfQuestItemInfo.Find("Text1").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_045"];
		trnfQuestItemInfo.Find("Text2").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_046"];
		trnfQuestItemInfo.Find("TextType").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_047"];
		////////////////////////////////////////////

		Transform trnfUndefinedItem = m_trnfEqmtInfo.Find("ImageUndefinedItem");
		trnfUndefinedItem.Find("TextDescription").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_184"];
		trnfUndefinedItem.Find("Item/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"];
		trnfUndefinedItem.Find("Item/TextBattlePower/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_182"];
		trnfUndefinedItem.Find("ButtonValuation/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_043"];
		
		Button button = trnfUndefinedItem.Find("ButtonValuation").GetComponent<Button>();
		// Clearing first keeps exactly one OnIdentifyGear listener even if InitString runs again.
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(OnIdentifyGear);

		////////////////////////////////////////////
		Transform trnfResult = transform.Find("ImageResult");
		trnfResult.Find("Image/Text1").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_230"];
		trnfResult.Find("Image/Text2").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_231"];
		trnfResult.Find("ButtonClose/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_099"];
		////////////////////////////////////////////
		m_trnfActive.Find("ActiveInfo1/TextTit/TextDes").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_306"];
		m_trnfActive.Find("ActiveInfo2/TextTit/TextDes").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_306"];
		
		// The active panel's close button plays the button sound first, then hides the panel, in
		// the order the listeners are added.
		button = m_trnfActive.Find("ButtonClose").GetComponent<Button>();
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(PlayButtonSound);
		button.onClick.AddListener(CloseConstellationBuff);
	}

	void Start () {
	
	}

	/// <summary>
	/// Only the slot-extension countdown needs per-frame work; every other panel is filled once
	/// when it opens.
	/// </summary>
	void Update () {
		if (bTimer) {
			DisplayExtendsReq ();
		}
	}

	////////////////////////////////////////////////////////////////////////
	// InitStat 초기화 //정푠관련
	public void OpenInitStat () {
		// Shows the sum of the four allocated stats as the points to be returned. The diamond
		// price comes from the character's Tradition row.
		Character playCharacter = Config.instance.SelectedPlayCharacter;
		int nStatPoint = playCharacter.StatStrength + playCharacter.StatAgility + playCharacter.StatStamina + playCharacter.StatIntelligence;

		gameObject.SetActive(true);
		m_trnfInitStat.gameObject.SetActive (true);
		// The #,##0 format groups thousands, so 1234 shows as 1,234.
		m_trnfInitStat.Find("ImageBackground/TextPt/Image/Text").GetComponent<Text>().text = nStatPoint.ToString("#,##0");

		// Find returns null when no Tradition row matches, and the next line reads the row
		// directly, so the row must exist.
		Tradition tradition = Config.instance.TraditionList.Find(a => a.TraditionId == Config.instance.SelectedPlayCharacter.Tradition);
		m_trnfInitStat.Find ("ImageBackground/TextDia/Image/Text").GetComponent<Text>().text = tradition.StatPointResetUnOwnDia.ToString ();
	}

	/// <summary>
	/// Raises InitiateStats and closes at once, without waiting for any result.
	/// </summary>
	public void OnInitiateStat () {
		InitiateStats ();
		CloseInitStat ();
	}

	public void CloseInitStat () {
		m_trnfInitStat.gameObject.SetActive (false);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Sums a stat point budget across tradition rows, as the trace at the weighting step shows.
	/// </summary>
	public int GetInitStatPoint() {
		int nLevel = Config.instance.SelectedPlayCharacter.Level;
		int nStatCount = 0;

		// Runs from Tradition 0 up to and including the character's own Tradition, so Tradition 2
		// visits indices 0, 1 and 2.
		for( int nIndex = 0 ; nIndex < Config.instance.SelectedPlayCharacter.Tradition + 1 ; ++nIndex )
		{
			Tradition tradition = Config.instance.TraditionList.Find(a => a.TraditionId == nIndex);

			// Only index Tradition-1 is weighted by the current level; every other visited index
			// counts as 100 levels. Example: Tradition 2, Level 30 and StatPoint 3 on every row
			// give 100*3 + 30*3 + 100*3 = 690.
			if( nIndex == (Config.instance.SelectedPlayCharacter.Tradition - 1) )
			{
				nStatCount += nLevel * tradition.StatPoint;
			}
			else
			{
				nStatCount += 100 * tradition.StatPoint;
			}
		}

		return nStatCount;
	}

	////////////////////////////////////////////////////////////////////////

	////////////////////////////////////////////////////////////////////////
	// RcmdStat 추천관련 //정푠관련
	public void OpenRecommendStat () {
		// First splits the character's whole stat pool in the ratio of its DefaultCharacter row.
		// Then it hands the free StatPoint, in a fixed order, to the stats that fall short of
		// their share.
		gameObject.SetActive(true);
		m_trnfRcmdStat.gameObject.SetActive (true);

		int nTotalValue		= 0;
		float fTotalRcmdStat	= 0;
		int nStatPoint		= Config.instance.SelectedPlayCharacter.StatPoint;

		DefaultCharacter defaultCharacter = Config.instance.DefaultCharacterList.Find(a => a.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId);
		
		// Ids 1 and 2 use strength, agility and stamina; id 3 uses intelligence, agility and
		// stamina. For any other id no case runs, and the four fields keep what the previous call
		// left.
		switch( Config.instance.SelectedPlayCharacter.CharacterId )
		{
			case 1:
			case 2:
				nIntelligence = 0;
				// The pool is the free points plus the three allocated stats this case works with.
				nTotalValue = Config.instance.SelectedPlayCharacter.StatPoint + Config.instance.SelectedPlayCharacter.StatStrength + Config.instance.SelectedPlayCharacter.StatAgility + Config.instance.SelectedPlayCharacter.StatStamina;
				fTotalRcmdStat = defaultCharacter.StatStrength + defaultCharacter.StatAgility + defaultCharacter.StatHealth;
				// fTotalRcmdStat is a float, so each ratio is a fractional share and the (int)
				// cast truncates. Example: pool 50 with default ratio 5:3:2 gives 25, 15 and 10.
				nStrength	= (int)(nTotalValue * (defaultCharacter.StatStrength/fTotalRcmdStat));
				nAgility	= (int)(nTotalValue * (defaultCharacter.StatAgility/fTotalRcmdStat));
				nStemina	= (int)(nTotalValue * (defaultCharacter.StatHealth/fTotalRcmdStat));

				// Truncation leftovers go to strength so the three targets sum to the pool.
				// Example: pool 10 at 1:1:1 gives 3, 3 and 3, and strength then becomes 4.
				nStrength += nTotalValue - (nStrength + nAgility + nStemina);
				// Subtracting what is already allocated turns the targets into needed increments.
				// A negative result means that stat is already above its share.
				nStrength -= Config.instance.SelectedPlayCharacter.StatStrength;
				nAgility  -= Config.instance.SelectedPlayCharacter.StatAgility;
				nStemina  -= Config.instance.SelectedPlayCharacter.StatStamina;
				
				// Free points go to strength first, then agility, then stamina. Each takes what it
				// needs or whatever is left; a stat with no need, or with nothing left to take,
				// gets zero. Example: StatPoint 10 with needs of 5, 5 and 0 gives 5, 5 and 0.
				if( nStrength > 0 && nStatPoint > 0 ) {
					if( nStrength >= nStatPoint ) {
						nStrength = nStatPoint;
						nStatPoint = 0;
					}
					else {
						nStatPoint -= nStrength;
					}
				}
				else {
					nStrength = 0;
				}
				
				if( nAgility > 0 && nStatPoint > 0 ) {
					if( nAgility >= nStatPoint ) {
						nAgility = nStatPoint;
						nStatPoint = 0;
					}
					else {
						nStatPoint -= nAgility;
					}
				}
				else {
					nAgility = 0;
				}
				
				// Stamina is served last, so it gets only what strength and agility left. If the
				// needs total less than StatPoint, points stay unassigned and OnChangeState later
				// refuses to apply.
				if( nStemina > 0 && nStatPoint > 0 ) {
					if( nStemina >= nStatPoint ) {
						nStemina = nStatPoint;
						nStatPoint = 0;
					}
					else {
						nStatPoint -= nStemina;
					}
				}
				else {
					nStemina = 0;
				}
				break;
				
			case 3:
				nStrength = 0;
				// Same scheme as above, with intelligence in the role strength had and strength
				// fixed at zero.
				nTotalValue = Config.instance.SelectedPlayCharacter.StatPoint + Config.instance.SelectedPlayCharacter.StatAgility + Config.instance.SelectedPlayCharacter.StatStamina + Config.instance.SelectedPlayCharacter.StatIntelligence;
				fTotalRcmdStat = defaultCharacter.StatIntelligence + defaultCharacter.StatAgility + defaultCharacter.StatHealth;
				nIntelligence	= (int)(nTotalValue * (defaultCharacter.StatIntelligence/fTotalRcmdStat));
				nAgility	= (int)(nTotalValue * (defaultCharacter.StatAgility/fTotalRcmdStat));
				nStemina	= (int)(nTotalValue * (defaultCharacter.StatHealth/fTotalRcmdStat));
				
				// Here intelligence absorbs the truncation remainder.
				nIntelligence += nTotalValue - (nIntelligence + nAgility + nStemina);
				nIntelligence -= Config.instance.SelectedPlayCharacter.StatIntelligence;
				nAgility      -= Config.instance.SelectedPlayCharacter.StatAgility;
				nStemina      -= Config.instance.SelectedPlayCharacter.StatStamina;
				
				// The allocation order in this case is intelligence, agility, stamina.
				if( nIntelligence > 0 && nStatPoint > 0 ) {
					if( nIntelligence >= nStatPoint ) {
						nIntelligence = nStatPoint;
						nStatPoint = 0;
					}
					else {
						nStatPoint -= nIntelligence;
					}
				}
				else {
					nIntelligence = 0;
				}
				
				if( nAgility > 0 && nStatPoint > 0 ) {
					if( nAgility >= nStatPoint ) {
						nAgility = nStatPoint;
						nStatPoint = 0;
					}
					else {
						nStatPoint -= nAgility;
					}
				}
				else {
					nAgility = 0;
				}
				
				if( nStemina > 0 && nStatPoint > 0 ) {
					if( nStemina >= nStatPoint ) {
						nStemina = nStatPoint;
						nStatPoint = 0;
					}
					else {
						nStatPoint -= nStemina;
					}
				}
				else {
					nStemina = 0;
				}
				break;
		}
		
		Transform trnfImageBackground = m_trnfRcmdStat.Find("ImageBackground");

		Transform trnfImageStrength = trnfImageBackground.Find("ImageStrength");
		// The current column shows the Character* totals. The added column shows the increments,
		// wrapped by format A03_TXT_025.
		trnfImageStrength.Find("TextCurStat").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.CharacterStrength.ToString("#,##0");
		trnfImageStrength.Find("TextAddedStat").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_025"],nStrength.ToString("#,##0"));
		
		Transform trnfImageAgility = trnfImageBackground.Find("ImageAgility");
		trnfImageAgility.Find("TextCurStat").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.CharacterAgility.ToString("#,##0");
		trnfImageAgility.Find("TextAddedStat").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_025"],nAgility.ToString("#,##0"));
		
		Transform trnfImageStemina = trnfImageBackground.Find("ImageStemina");
		trnfImageStemina.Find("TextCurStat").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.CharacterStamina.ToString("#,##0");
		trnfImageStemina.Find("TextAddedStat").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_025"],nStemina.ToString("#,##0"));
		
		Transform trnfImageIntelligence = trnfImageBackground.Find("ImageIntelligence");
		trnfImageIntelligence.Find("TextCurStat").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.CharacterIntelligence.ToString("#,##0");
		trnfImageIntelligence.Find("TextAddedStat").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_025"],nIntelligence.ToString("#,##0"));
	}
	
	/// <summary>
	/// Sends nothing and keeps the dialog open unless the four increments use up exactly all free
	/// points. Example: needs of 5, 5 and 0 with StatPoint 12 assign 5, 5 and 0, and the sum 10
	/// fails this test.
	/// </summary>
	public void OnChangeState () {
		if( nStrength + nAgility + nStemina + nIntelligence != Config.instance.SelectedPlayCharacter.StatPoint ) {
			return;
		}
		
		ChangeStats (nStrength, nAgility, nStemina, nIntelligence);
		CloseRecommendStat ();
	}
	
	public void CloseRecommendStat () {
		// The null check lets this run even when Awake did not find the panel.
		if( m_trnfRcmdStat != null) {
			m_trnfRcmdStat.gameObject.SetActive (false);
		}
		
		gameObject.SetActive(false);
	}
	////////////////////////////////////////////////////////////////////////
	
	////////////////////////////////////////////////////////////////////////
	// EqmtInfo 장비 정보 
	// PutOnGear 장비 착용 //장비관련
	// TakeOffGear 장비 탈착 //장비관련
	// DisassembleGear 장비 분해 //장비관련
	// GoRefinery 장비 제련 페이지 이동 /장비관련
	// UseHeroItem 아이템 사용 /아이템관련
	// SellHeroItem 아이템 판매 /아이템 관련
	// IdentifyGear 장비 감정 /장비 관련
	public void UpdateHeroGearInfo () {
		// Only writes a debug log when the selected equipped gear sits in slot 6; it changes no
		// UI.
		if( SelectedEquippedHeroGear != null ) {
			if( SelectedEquippedHeroGear.HeroGear.EquippedSlotId == 6 ) {
				Debug.Log("11111111111111111111111");
			}
		}
	}

	/// <summary>
	/// Equipped gear shows only the take-off button. bInven false skips the comparison arrow and
	/// the stat-change list.
	/// </summary>
	public void OpenEquippedHeroGearInfo (EquippedHeroGear equippedHeroGear) {
		SelectedEquippedHeroGear = equippedHeroGear;
		SelectedInventorySlot = null;
		gameObject.SetActive(true);
		m_trnfEqmtInfo.gameObject.SetActive (true);
		m_trnfEqmtInfo.Find ("ImageEquipmentInfo/Buttons/ButtonWear").gameObject.SetActive (false);
		m_trnfEqmtInfo.Find ("ImageEquipmentInfo/Buttons/ButtonOff").gameObject.SetActive (true);
		m_trnfEqmtInfo.Find ("ImageEquipmentInfo/Buttons/ButtonDisasmb").gameObject.SetActive (false);
		DisplayHeroGearInfo (equippedHeroGear.HeroGear, false);
	}
	
	public void OpenInventoryHeroItemInfo (InventorySlot inventorySlot) {
		SelectedInventorySlot = inventorySlot;
		SelectedEquippedHeroGear = null;
		// The cast assumes the slot holds a HeroItem; gear slots go through
		// OpenInventoryHeroGearInfo instead.
		HeroItem heroItem = (HeroItem)inventorySlot.SlotItem;

		gameObject.SetActive(true);
		m_trnfEqmtInfo.gameObject.SetActive (true);
		// Item type 14 uses the quest layout, which has no price or buttons; every other item uses
		// ImageItemInfo.
		if( heroItem.Item.ItemType == 14 ) {
			m_trnfEqmtInfo.Find ("ImageEquipmentOptions").gameObject.SetActive (false);
			m_trnfEqmtInfo.Find ("ImageEquipmentInfo").gameObject.SetActive (false);
			m_trnfEqmtInfo.Find ("ImageItemInfo").gameObject.SetActive (false);
			m_trnfEqmtInfo.Find ("ImageUndefinedItem").gameObject.SetActive (false);
			m_trnfEqmtInfo.Find ("ImageQuestItemInfo").gameObject.SetActive (true);
			DisplayQuestHeroItemInfo (heroItem, inventorySlot.Count, heroItem.Owned);
		} else {
			m_trnfEqmtInfo.Find ("ImageEquipmentOptions").gameObject.SetActive (false);
			m_trnfEqmtInfo.Find ("ImageEquipmentInfo").gameObject.SetActive (false);
			m_trnfEqmtInfo.Find ("ImageItemInfo").gameObject.SetActive (true);
			m_trnfEqmtInfo.Find ("ImageUndefinedItem").gameObject.SetActive (false);
			m_trnfEqmtInfo.Find ("ImageQuestItemInfo").gameObject.SetActive (false);
			DisplayHeroItemInfo (heroItem, inventorySlot.Count, heroItem.Owned);
		}
	}

	public void CloseInventoryHeroItemInfo () {
		// Clearing both selections keeps a later handler from acting on a stale item.
		SelectedEquippedHeroGear = null;
		SelectedInventorySlot = null;
		m_trnfEqmtInfo.gameObject.SetActive (false);
		gameObject.SetActive(false);
	}

	public void OpenPatternInfo () {
		// Returns without touching the popup when the character has no pattern or its id is not in
		// PatternList.
		if (Config.instance.SelectedPlayCharacter.PatternId <= 0) {
			return;
		}

		Pattern pattern = Config.instance.PatternList.Find (a => a.PatternId == Config.instance.SelectedPlayCharacter.PatternId);
		if (pattern == null) {
			return;
		}

		gameObject.SetActive (true);
		m_trnfEqmtInfo.gameObject.SetActive (true);
		m_trnfEqmtInfo.Find ("ImageEquipmentOptions").gameObject.SetActive (false);
		m_trnfEqmtInfo.Find ("ImageEquipmentInfo").gameObject.SetActive (false);
		m_trnfEqmtInfo.Find ("ImageItemInfo").gameObject.SetActive (false);
		m_trnfEqmtInfo.Find ("ImageUndefinedItem").gameObject.SetActive (false);
		// The quest item panel is reused for the pattern, with its type and text rows hidden
		// below.
		m_trnfEqmtInfo.Find ("ImageQuestItemInfo").gameObject.SetActive (true);

		Transform trnfImageQuestItemInfo = m_trnfEqmtInfo.Find ("ImageQuestItemInfo");
		trnfImageQuestItemInfo.Find ("ItemName").GetComponent<Text>().text = pattern.Name;
		Transform trnfSlot = trnfImageQuestItemInfo.Find("Item");
		trnfSlot.Find("TextType").gameObject.SetActive(false);
		trnfSlot.Find("Text1").gameObject.SetActive(false);
		trnfSlot.Find("Text2").gameObject.SetActive(false);
		trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
		// The id is zero-padded to four digits, so PatternId 7 loads pattern_0007.
		trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "pattern_" + Config.instance.SelectedPlayCharacter.PatternId.ToString("0000"));
		trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + pattern.Grade.ToString("00"));
		trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
		trnfSlot.Find("TextCount").GetComponent<Text>().text = string.Empty;
		trnfImageQuestItemInfo.Find ("TextDescription").GetComponent<Text>().text = pattern.Description;
	}
	
	public void OnIdentifyGear () {
		// Reads SelectedInventorySlot without a check, so it relies on OpenInventoryHeroGearInfo
		// having run.
		Debug.Log ("OnIdentifyGear : " + SelectedInventorySlot.SlotNo);
		IdentifyGear(SelectedInventorySlot.SlotNo);
	}

	/// <summary>
	/// Turns back on the rows that OpenPatternInfo hides on this shared panel. Switching from a
	/// pattern to a quest item therefore shows every row again.
	/// </summary>
	void DisplayQuestHeroItemInfo (HeroItem heroItem, int nCount, bool bOwn) {
		Transform trnfImageItemInfo = m_trnfEqmtInfo.Find("ImageQuestItemInfo");

		Item item = heroItem.Item;
		trnfImageItemInfo.Find("ItemName").GetComponent<Text>().text = item.Name;
		
		Transform trnfItem = trnfImageItemInfo.Find("Item");
		////////////////////////////////////////////////////////
		trnfItem.Find("TextType").gameObject.SetActive(true);
		trnfItem.Find("TextType").GetComponent<Text>().text = item.ItemTypeName;
		trnfItem.Find("Text1").gameObject.SetActive(true);
		trnfItem.Find("Text2").gameObject.SetActive(true);
		trnfItem.Find("ImageEquipment").gameObject.SetActive(true);
		////////////////////////////////////////////////////////
		trnfItem.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId);
		// The frame sprite name uses a two-digit grade, so grade 3 loads grd_03.
		trnfItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroItem.Item.Grade.ToString("00"));
		if (bOwn) {
			trnfItem.Find("ImageBelong").gameObject.SetActive(true);
		} else {
			trnfItem.Find("ImageBelong").gameObject.SetActive(false);
		}
		trnfItem.Find("TextCount").GetComponent<Text>().text = nCount.ToString();
		
		trnfImageItemInfo.Find ("TextDescription").GetComponent<Text>().text = item.Description;
	}

	/// <summary>
	/// Fills the regular item panel, sets up the price and the stepper, and decides which of the
	/// split, use and sell buttons appear.
	/// </summary>
	void DisplayHeroItemInfo (HeroItem heroItem, int nCount, bool bOwn) {
		Transform trnfImageItemInfo = m_trnfEqmtInfo.Find("ImageItemInfo");

		Item item = heroItem.Item;
		trnfImageItemInfo.Find("ItemName").GetComponent<Text>().text = item.Name;
		
		Transform trnfItem = trnfImageItemInfo.Find("Item");
		////////////////////////////////////////////////////////
		trnfItem.Find("TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_185"];
		trnfItem.Find("TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];

		string sColor = string.Empty;
		// A null CsRequiredHeroLevel means no level gate: the label stays white and no lock icon
		// shows.
		if (item.CsRequiredHeroLevel != null && Config.instance.SelectedPlayCharacter.TotalLevel < (int)item.CsRequiredHeroLevel)
		{
			sColor = "FF0000";
			trnfItem.Find("ImageItemLock").gameObject.SetActive(true);
		}
		else
		{
			sColor = "FFFFFF";
			trnfItem.Find("ImageItemLock").gameObject.SetActive(false);
		}
		
		trnfItem.Find("TextLvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"],sColor,Config.instance.Dic["A03_TXT_186"]);
		// The level text nests two formats: A03_TXT_059 wraps the level, and A03_TXT_211 wraps
		// that in the chosen colour.
		trnfItem.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"],sColor,String.Format(Config.instance.Dic["A03_TXT_059"],item.CsRequiredHeroLevel));
		trnfItem.Find("TextType").GetComponent<Text>().text = item.ItemTypeName;
		trnfItem.Find("ImageEquipment").gameObject.SetActive(true);

		trnfItem.Find("TextCount").GetComponent<Text>().text = nCount.ToString();	

		////////////////////////////////////////////////////////
		// 스킬 진화석 패키지의 경우 Sprite와 Frame을 새로 셋팅해준다.
		if (heroItem.Item.ItemType == 22) {
			// Integer division followed by multiplication drops the last digit for the sprite, and
			// that last digit picks the frame. Example: ItemId 12345 loads item_12340 and grd_05.
			trnfItem.Find ("ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_items", "item_" + heroItem.ItemId / 10 * 10);
			trnfItem.Find ("ImageFrame").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "grd_" + (heroItem.ItemId % 10).ToString ("00"));
		} else {
			trnfItem.Find ("ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_items", "item_" + heroItem.ItemId);
			trnfItem.Find ("ImageFrame").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "grd_" + heroItem.Item.Grade.ToString("00"));
		}

		if (bOwn) {
			trnfItem.Find("ImageBelong").gameObject.SetActive(true);
		} else {
			trnfItem.Find("ImageBelong").gameObject.SetActive(false);
		}

		trnfImageItemInfo.Find ("TextDescription").GetComponent<Text>().text = item.Description;
		
		// These three item types count as one for the price, the stepper start value and the split
		// button, whatever the stack size. The TextCount label above already shows the real count.
		if (item.ItemType == 16 || item.ItemType == 33 || item.ItemType == 39) {
			nCount = 1;
		}

		// Type 50 is priced by Value3 with a fabric icon. Other items use SellingPrice, with the
		// gold icon variant chosen by Owned. Example: SellingPrice 120 and count 3 show 360.
		if (item.ItemType == 50) {
			trnfImageItemInfo.Find ("SellDiv/TextSellPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_409"];
			trnfImageItemInfo.Find ("SellDiv/TextSellPrice/Text").GetComponent<Text>().text = (item.Value3 * nCount).ToString("#,##0");
			trnfImageItemInfo.Find ("SellDiv/TextSellPrice/Text/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "ico_fabric_01");
		} else {
			trnfImageItemInfo.Find ("SellDiv/TextSellPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_188"];
			trnfImageItemInfo.Find ("SellDiv/TextSellPrice/Text").GetComponent<Text>().text = (item.SellingPrice * nCount).ToString("#,##0");
			if (bOwn) {
				trnfImageItemInfo.Find ("SellDiv/TextSellPrice/Text/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "ico_gold_02");
			} else {
				trnfImageItemInfo.Find ("SellDiv/TextSellPrice/Text/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "ico_gold_01");
			}
		}

		trnfImageItemInfo.Find ("SellDiv/TextCount").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_193"];

		// The split button only appears when more than one unit is counted.
		if (nCount > 1) {
			trnfImageItemInfo.Find ("Buttons/ButtonDiv/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_046"];
			trnfImageItemInfo.Find ("Buttons/ButtonDiv").gameObject.SetActive (true);
		} else {
			trnfImageItemInfo.Find ("Buttons/ButtonDiv").gameObject.SetActive (false);
		}
		
		// The use button needs Usable, a non-null required level and TotalLevel at or above that
		// level. An item with no level requirement gets no use button.
		if( item.Usable ) {
			if(item.CsRequiredHeroLevel != null)
			{
				if (Config.instance.SelectedPlayCharacter.TotalLevel >= (int)item.CsRequiredHeroLevel)
				{
					trnfImageItemInfo.Find ("Buttons/ButtonUse").gameObject.SetActive (true);
					// The label appends A03_TXT_215 or A03_TXT_214 depending on MultipleUsable,
					// the same flag OnUseHeroItem checks.
					if( item.MultipleUsable ) {
						trnfImageItemInfo.Find ("Buttons/ButtonUse/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_047"] + Config.instance.Dic["A03_TXT_215"];
					} else {
						trnfImageItemInfo.Find ("Buttons/ButtonUse/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_047"] + Config.instance.Dic["A03_TXT_214"];
					}
				}
				else
				{
					trnfImageItemInfo.Find ("Buttons/ButtonUse").gameObject.SetActive (false);
				}
			}
			else
			{
				trnfImageItemInfo.Find ("Buttons/ButtonUse").gameObject.SetActive (false);
			}
		}
		else
		{
			trnfImageItemInfo.Find ("Buttons/ButtonUse").gameObject.SetActive (false);
		}

		// Type 50 shows the sell button even when not Saleable, labelled A03_BTN_104.
		// OnSellHeroItem then routes it to DisassembleCostumeTicket.
		if( item.Saleable || item.ItemType == 50 ) { // 상자 아이템 의상 복합 티켓
			trnfImageItemInfo.Find ("Buttons/ButtonSell").gameObject.SetActive (true);
			if (item.ItemType == 50) {
				trnfImageItemInfo.Find ("Buttons/ButtonSell/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_104"];
			} else {
				trnfImageItemInfo.Find ("Buttons/ButtonSell/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_048"];
			}
		} else {
			trnfImageItemInfo.Find ("Buttons/ButtonSell").gameObject.SetActive (false);
		}

		Button buttonPlus = trnfImageItemInfo.Find("SellDiv/TextCount/Stepper/ButtonPlus").GetComponent<Button>();
		Button buttonMinus = trnfImageItemInfo.Find("SellDiv/TextCount/Stepper/ButtonMinus").GetComponent<Button>();
		// The stepper starts at the count, which may have been forced to 1 above. StepperPlus,
		// StepperMinus and the calculator then edit this same text in place.
		trnfImageItemInfo.Find ("SellDiv/TextCount/Stepper/Text").GetComponent<Text>().text = nCount.ToString();
	}

	/// <summary>
	/// Caps the count at the slot's Count. With Count 5 and text 5 the number stays, but the price
	/// line is still recomputed from the current value.
	/// </summary>
	public void StepperPlus (Text text) {
		HeroItem heroItem = (HeroItem)SelectedInventorySlot.SlotItem;
		int nOwnedCnt = SelectedInventorySlot.Count;
		int nCount = int.Parse (text.text);
		if( nCount < nOwnedCnt ) {
			nCount++;
			text.text = nCount.ToString();
		}

		if (heroItem.Item.ItemType == 50) {
			m_trnfEqmtInfo.Find ("ImageItemInfo/SellDiv/TextSellPrice/Text").GetComponent<Text>().text = (heroItem.Item.Value3 * nCount).ToString("#,##0");
		} else {
			m_trnfEqmtInfo.Find ("ImageItemInfo/SellDiv/TextSellPrice/Text").GetComponent<Text>().text = (heroItem.Item.SellingPrice * nCount).ToString("#,##0");
		}
	}

	/// <summary>
	/// The floor is 1, so this button never brings the stepper to zero.
	/// </summary>
	public void StepperMinus (Text text) {
		HeroItem heroItem = (HeroItem)SelectedInventorySlot.SlotItem;
		int nOwnedCnt = SelectedInventorySlot.Count;
		int nCnt = int.Parse (text.text);
		if( nCnt > 1 ) {
			nCnt--;
			text.text = nCnt.ToString();
		}

		if (heroItem.Item.ItemType == 50) {
			m_trnfEqmtInfo.Find ("ImageItemInfo/SellDiv/TextSellPrice/Text").GetComponent<Text>().text = (heroItem.Item.Value3 * nCnt).ToString("#,##0");
		} else {
			m_trnfEqmtInfo.Find ("ImageItemInfo/SellDiv/TextSellPrice/Text").GetComponent<Text>().text = (heroItem.Item.SellingPrice * nCnt).ToString("#,##0");
		}
	}

	/// <summary>
	/// Digits 0 to 9 are appended and -1 removes the last digit; any other value leaves the number
	/// as is before clamping. Example: 12 and then 3 gives 123, clamped to 50 if the slot holds 50;
	/// delete on 123 gives 12.
	/// </summary>
	public void OnClickNumber(int value, Text calculatorText, HeroItem heroItem, Text text) {
		int result = int.Parse (text.text);

		if (value >= 0 && value <= 9) {
			result *= 10;
			result += value;
		} else if (value == -1) {
			result = Mathf.FloorToInt (result * 0.1f);
		}
		// Unlike StepperMinus, this clamp lets the count fall to 0.
		result = Mathf.Clamp (result, 0, SelectedInventorySlot.Count);

		// Writes the same value to the calculator display and the stepper text, so the stepper
		// follows each key press without waiting for OK.
		calculatorText.text = text.text = result.ToString();

		if (heroItem.Item.ItemType == 50) {
			m_trnfEqmtInfo.Find ("ImageItemInfo/SellDiv/TextSellPrice/Text").GetComponent<Text>().text = (heroItem.Item.Value3 * result).ToString("#,##0");
		} else {
			m_trnfEqmtInfo.Find ("ImageItemInfo/SellDiv/TextSellPrice/Text").GetComponent<Text>().text = (heroItem.Item.SellingPrice * result).ToString("#,##0");
		}
	}

	/// <summary>
	/// Creates a new calculator under the object named Canvas2 on each call. Its own close or OK
	/// button destroys it.
	/// </summary>
	public void OpenCalculatorPopup (Text text) {
		HeroItem heroItem = (HeroItem)SelectedInventorySlot.SlotItem;
		int nOwnedCnt = SelectedInventorySlot.Count;
		int nCnt = int.Parse (text.text);

		Transform trnfCalculatorPopup = (Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_popupcharacter", "PopupCalculator")) as GameObject).transform;
		trnfCalculatorPopup.name = "PopupCalculator";
		trnfCalculatorPopup.SetParent(GameObject.Find("Canvas2").transform);
		// Position, scale and offsets are reset after reparenting so the popup sits at the
		// parent's origin at unit scale.
		trnfCalculatorPopup.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
		trnfCalculatorPopup.GetComponent<RectTransform>().localScale = Vector3.one;
		trnfCalculatorPopup.GetComponent<RectTransform>().offsetMin = Vector2.zero;
		trnfCalculatorPopup.GetComponent<RectTransform>().offsetMax = Vector2.zero;

		Transform calculatorBG = trnfCalculatorPopup.Find("PopupBackground");
		Transform trnfNumberList = calculatorBG.Find("NumberList");
		calculatorBG.Find("ImageQuantity/Text").GetComponent<Text>().text = nCnt.ToString();
		calculatorBG.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_026"];
		trnfNumberList.Find ("ButtonOk/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_011"];

		calculatorBG.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => {
			Destroy(trnfCalculatorPopup.gameObject);
		});

		// OK only closes, because each key press has already written its value into the stepper
		// text.
		trnfNumberList.Find("ButtonOk").GetComponent<Button>().onClick.AddListener(() => {
			Destroy(trnfCalculatorPopup.gameObject);
		});

		trnfNumberList.Find("ButtonDel").GetComponent<Button>().onClick.AddListener(() => {
			OnClickNumber(-1, calculatorBG.Find("ImageQuantity/Text").GetComponent<Text>(), heroItem, text);
		});
		
		for(int i = 0; i < 10 ; i++) {
			// Copies i so each lambda captures its own digit. Capturing the shared for-loop
			// variable would give every button the final value 10.
			int number = i;
			trnfNumberList.Find("Button" + i).GetComponent<Button>().onClick.AddListener(() => {
				OnClickNumber(number, calculatorBG.Find("ImageQuantity/Text").GetComponent<Text>(), heroItem, text);
			});
		}
	}

	/// <summary>
	/// Hides all five panels first, then shows either the full gear view for identified gear or the
	/// undefined-item view.
	/// </summary>
	public void OpenInventoryHeroGearInfo (InventorySlot inventorySlot) {
		SelectedInventorySlot = inventorySlot;
		SelectedEquippedHeroGear = null;
		HeroGear heroGear = (HeroGear)inventorySlot.SlotItem;
		gameObject.SetActive(true);
		m_trnfEqmtInfo.gameObject.SetActive (true);
		m_trnfEqmtInfo.Find ("ImageEquipmentOptions").gameObject.SetActive (false);
		m_trnfEqmtInfo.Find ("ImageEquipmentInfo").gameObject.SetActive (false);
		m_trnfEqmtInfo.Find ("ImageItemInfo").gameObject.SetActive (false);
		m_trnfEqmtInfo.Find ("ImageUndefinedItem").gameObject.SetActive (false);
		m_trnfEqmtInfo.Find ("ImageQuestItemInfo").gameObject.SetActive (false);
		if( heroGear.Identified ) {
			m_trnfEqmtInfo.Find ("ImageEquipmentInfo").gameObject.SetActive (true);
			m_trnfEqmtInfo.Find ("ImageEquipmentOptions").gameObject.SetActive (true);
			// The wear button is hidden for gear that IsWearable rejects.
			if( Config.instance.SelectedPlayCharacter.IsWearable(heroGear) == false)
	   	 	{
				m_trnfEqmtInfo.Find ("ImageEquipmentInfo/Buttons/ButtonWear").gameObject.SetActive (false);
			} else {
				m_trnfEqmtInfo.Find ("ImageEquipmentInfo/Buttons/ButtonWear").gameObject.SetActive (true);
			}
			m_trnfEqmtInfo.Find ("ImageEquipmentInfo/Buttons/ButtonOff").gameObject.SetActive (false);
			m_trnfEqmtInfo.Find ("ImageEquipmentInfo/Buttons/ButtonDisasmb").gameObject.SetActive (true);
			// Enchant is hidden at enchant level 15 and above, and for slot 12 outside the
			// tutorial. DisplayHeroGearInfo repeats the same check.
			if( heroGear.EnchantLevel >= 15 ) {
				m_trnfEqmtInfo.Find ("ImageEquipmentInfo/Buttons/ButtonEnch").gameObject.SetActive (false);
			} else if( heroGear.EquippedSlotId == 12 && !IsTutorial ) {
				m_trnfEqmtInfo.Find ("ImageEquipmentInfo/Buttons/ButtonEnch").gameObject.SetActive (false);
			} else {
				m_trnfEqmtInfo.Find ("ImageEquipmentInfo/Buttons/ButtonEnch").gameObject.SetActive (true);
			}
			DisplayHeroGearInfo (heroGear, true);
		} else {
			Transform trnfUndefinedItem = m_trnfEqmtInfo.Find("ImageUndefinedItem");
			trnfUndefinedItem.gameObject.SetActive(true);
			// Unidentified gear shows its name through format A03_TXT_273, a fixed grd_01 frame
			// and its tier, with no stats or options.
			trnfUndefinedItem.Find ("ItemName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_273"], heroGear.ItemName);
			Transform trnfItem = trnfUndefinedItem.Find("Item");
			trnfItem.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);
			if (heroGear.Owned) {
				trnfItem.Find("ImageBelong").gameObject.SetActive(true);
			} else {
				trnfItem.Find("ImageBelong").gameObject.SetActive(false);
			}
			trnfItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
			trnfItem.Find("TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_183"], heroGear.Tier);

			// GearType below 200 gets the one-hand or two-hand label and the gear type name; other
			// types hide those rows.
			if( heroGear.GearType < 200 ) {
				trnfItem.Find ("TextHand").gameObject.SetActive (true);
				trnfItem.Find ("Image").gameObject.SetActive (true);
				trnfItem.Find ("TextWeapon").gameObject.SetActive (true);
				if( heroGear.TwoHand ) {
					trnfItem.Find ("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_206"];
				} else {
					trnfItem.Find ("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_205"];
				}
				trnfItem.Find ("TextWeapon").GetComponent<Text>().text = heroGear.GearTypeName;
			} else {
				trnfItem.Find ("TextHand").gameObject.SetActive (false);
				trnfItem.Find ("Image").gameObject.SetActive (false);
				trnfItem.Find ("TextWeapon").gameObject.SetActive (false);
			}

		}
	}

	/// <summary>
	/// Fills the header and base stats, then the stat change against equipped gear, then the rare,
	/// attribute, rune and bless options. bInven true is passed for inventory gear and turns on the
	/// upgrade arrow and the change list; equipped gear passes false.
	/// </summary>
	void DisplayHeroGearInfo (HeroGear heroGear, bool bInven) {
		Transform trnfEqmtOptions = m_trnfEqmtInfo.Find("ImageEquipmentOptions");
		trnfEqmtOptions.gameObject.SetActive(true);
		Transform trnfEqmtInfo = m_trnfEqmtInfo.Find("ImageEquipmentInfo");
		trnfEqmtInfo.gameObject.SetActive(true);
		m_trnfEqmtInfo.Find ("ImageItemInfo").gameObject.SetActive (false);
		m_trnfEqmtInfo.Find ("ImageUndefinedItem").gameObject.SetActive (false);
		m_trnfEqmtInfo.Find ("ImageQuestItemInfo").gameObject.SetActive (false);
		
		trnfEqmtInfo.Find ("ItemName").GetComponent<Text>().text = heroGear.ItemName;
		
		Transform trnfItem = trnfEqmtInfo.Find("Item");
		// Both branches simply forward bInven as the bBattlePoint flag.
		if( bInven ) {
			DisplayHeroGearImage(trnfItem, heroGear, true);
		} else {
			DisplayHeroGearImage (trnfItem, heroGear, false);
		}
		
		Text ilText = trnfItem.Find ("TextBattlePower/Text").GetComponent<Text>();
		int nBattlePoint = heroGear.BattlePoint;
		ilText.text = nBattlePoint.ToString("#,##0");
		// The tier line takes colour, tier and grade name as its three format arguments.
		trnfItem.Find ("TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_051"],heroGear.ItemColor, heroGear.Tier, heroGear.GradeName);

		///////////////////// 장비종류
		if( heroGear.GearType < 200 ) {
			trnfItem.Find ("TextHand").gameObject.SetActive (true);
			trnfItem.Find ("Image").gameObject.SetActive (true);
			trnfItem.Find ("TextWeapon").gameObject.SetActive (true);
			if( heroGear.TwoHand ) {
				trnfItem.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_206"];
			} else {
				trnfItem.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_205"];
			}
			trnfItem.Find("TextWeapon").GetComponent<Text>().text = heroGear.GearTypeName;
		} else {
			trnfItem.Find ("TextHand").gameObject.SetActive (false);
			trnfItem.Find ("Image").gameObject.SetActive (false);
			trnfItem.Find ("TextWeapon").gameObject.SetActive (false);
		}

		if( heroGear.EnchantLevel >= 15 ) {
			m_trnfEqmtInfo.Find ("ImageEquipmentInfo/Buttons/ButtonEnch").gameObject.SetActive (false);
		} else if( heroGear.EquippedSlotId == 12 && !IsTutorial ) {
			m_trnfEqmtInfo.Find ("ImageEquipmentInfo/Buttons/ButtonEnch").gameObject.SetActive (false);
		} else {
			m_trnfEqmtInfo.Find ("ImageEquipmentInfo/Buttons/ButtonEnch").gameObject.SetActive (true);
		}

		string sColor = "FF0000";
		Transform trnfTextOptionCnd = trnfEqmtInfo.Find("TextOptionCnd");
		// CharacterId 0 is treated like a match for the selected character. Any other mismatch
		// paints the class row red through A03_TXT_211.
		if( heroGear.CharacterId == 0 || heroGear.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId ) {
			trnfTextOptionCnd.Find("TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_057"];
			trnfTextOptionCnd.Find("TextJob/Text").GetComponent<Text>().text = heroGear.CharacterName;
		} else {
			trnfTextOptionCnd.Find("TextJob").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"],sColor,Config.instance.Dic["A03_TXT_057"]);
			trnfTextOptionCnd.Find("TextJob/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"],sColor,heroGear.CharacterName);
		}

		// The level row turns red only when RequiredHeroLevel is above TotalLevel.
		if (heroGear.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel)
		{
			trnfTextOptionCnd.Find("TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_058"];
			trnfTextOptionCnd.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_059"],heroGear.RequiredHeroLevel);
		}
		else
		{
			trnfTextOptionCnd.Find("TextLvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"],sColor,Config.instance.Dic["A03_TXT_058"]);
			trnfTextOptionCnd.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"],sColor,String.Format(Config.instance.Dic["A03_TXT_059"],heroGear.RequiredHeroLevel));
		}


		// Only two requirement rows exist. nReqStatCount sends the first positive requirement to
		// TextStat1 and every later one to TextStat2, so with three or more the last one written
		// stays in TextStat2.
		trnfTextOptionCnd.Find ("TextStat1").gameObject.SetActive (false);
		trnfTextOptionCnd.Find ("TextStat2").gameObject.SetActive (false);
		int nReqStatCount = 0;
		
		if( heroGear.RequiredStrength > 0 )
		{
			string sInfoColor = "FFFFFF";
			// Each requirement row turns red when the character's stat is below it. Example:
			// RequiredStrength 40 against CharacterStrength 35 is red.
			if( heroGear.RequiredStrength > Config.instance.SelectedPlayCharacter.CharacterStrength ) {
				sInfoColor = "FF0000";
			}
			if( nReqStatCount == 0 )
			{
				trnfTextOptionCnd.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"],sInfoColor, Config.instance.GetAttrName(1));
				trnfTextOptionCnd.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"],sInfoColor,heroGear.RequiredStrength);
				trnfTextOptionCnd.Find ("TextStat1").gameObject.SetActive (true);
			}
			else
			{
				trnfTextOptionCnd.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"],sInfoColor, Config.instance.GetAttrName(1));
				trnfTextOptionCnd.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"],sInfoColor,heroGear.RequiredStrength);
				trnfTextOptionCnd.Find ("TextStat2").gameObject.SetActive (true);
			}
			nReqStatCount++;
		}
		
		if( heroGear.RequiredAgility > 0 )
		{
			string sInfoColor = "FFFFFF";
			if( heroGear.RequiredAgility > Config.instance.SelectedPlayCharacter.CharacterAgility ) {
				sInfoColor = "FF0000";
			}
			
			if( nReqStatCount == 0 )
			{
				trnfTextOptionCnd.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"],sInfoColor, Config.instance.GetAttrName(2));
				trnfTextOptionCnd.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"],sInfoColor,heroGear.RequiredAgility);
				trnfTextOptionCnd.Find ("TextStat1").gameObject.SetActive (true);
			}
			else
			{
				trnfTextOptionCnd.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"],sInfoColor, Config.instance.GetAttrName(2));
				trnfTextOptionCnd.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"],sInfoColor,heroGear.RequiredAgility);
				trnfTextOptionCnd.Find ("TextStat2").gameObject.SetActive (true);
			}
			nReqStatCount++;
		}
		
		if( heroGear.RequiredIntelligence > 0 )
		{
			string sInfoColor = "FFFFFF";
			if( heroGear.RequiredIntelligence > Config.instance.SelectedPlayCharacter.CharacterIntelligence ) {
				sInfoColor = "FF0000";
			}
			if( nReqStatCount == 0 )
			{
				trnfTextOptionCnd.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"],sInfoColor, Config.instance.GetAttrName(3));
				trnfTextOptionCnd.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"],sInfoColor,heroGear.RequiredIntelligence);
				trnfTextOptionCnd.Find ("TextStat1").gameObject.SetActive (true);
			}
			else
			{
				trnfTextOptionCnd.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"],sInfoColor, Config.instance.GetAttrName(3));
				trnfTextOptionCnd.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"],sInfoColor,heroGear.RequiredIntelligence);
				trnfTextOptionCnd.Find ("TextStat2").gameObject.SetActive (true);
			}
			nReqStatCount++;
		}
		
		// Stamina is checked last, so the counter is not raised after it.
		if( heroGear.RequiredStamina > 0 )
		{
			string sInfoColor = "FFFFFF";
			if( heroGear.RequiredStamina > Config.instance.SelectedPlayCharacter.CharacterStamina ) {
				sInfoColor = "FF0000";
			}
			if( nReqStatCount == 0 )
			{
				trnfTextOptionCnd.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"],sInfoColor , Config.instance.GetAttrName(4));
				trnfTextOptionCnd.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sInfoColor,heroGear.RequiredStamina);
				trnfTextOptionCnd.Find ("TextStat1").gameObject.SetActive (true);
			}
			else
			{
				trnfTextOptionCnd.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"],sInfoColor , Config.instance.GetAttrName(4));
				trnfTextOptionCnd.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"],sInfoColor,heroGear.RequiredStamina);
				trnfTextOptionCnd.Find ("TextStat2").gameObject.SetActive (true);
			}
		}
		
		Transform trnfTextOption = trnfEqmtInfo.Find("TextOption");

		// Slot 6 gets an extra row with GetSkillDegreeStep and a progress bar. Example:
		// SkillDegree 30 with MaxSkillDegree 120 sets the slider to 0.25 and shows 25%.
		if( heroGear.EquippedSlotId == 6 ) {
			Transform trnfTextOpt0 = trnfTextOption.Find("TextOpt0");
			trnfTextOpt0.gameObject.SetActive(true);
			int skillDegreeStep = heroGear.GetSkillDegreeStep();
			trnfTextOpt0.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_389"], skillDegreeStep);
			// The 1f factor makes the division floating-point.
			float fSlider = heroGear.SkillDegree * 1f / heroGear.GetGearGrade().MaxSkillDegree;
			Slider slider = trnfTextOpt0.Find ("Slider").GetComponent<Slider>();
			slider.value = fSlider;
			slider.transform.Find ("Text").GetComponent<Text> ().text = (fSlider * 100).ToString("0") + "%";
		} else {
			trnfTextOption.Find("TextOpt0").gameObject.SetActive(false);
		}

		// All three base-stat rows are hidden first and then filled top down; nPos is the next
		// free row.
		for( int nIndex = 0 ; nIndex < 3 ; ++nIndex )
		{
			trnfTextOption.Find("TextOpt" + (nIndex+1)).gameObject.SetActive(false);
		}
		
		int nPos = 1;
		// Strength, agility and stamina need no nPos guard, because at most two rows can be taken
		// before the third of them. From intelligence on, a stat shows only while a row is free,
		// in the order written here.
		if( heroGear.Strength > 0 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(1);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(1,heroGear.Strength));
			nPos++;
		}
		
		if( heroGear.Agility > 0 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(2);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(2,heroGear.Agility));
			nPos++;
		}
		
		if( heroGear.Stamina > 0 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(4);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(4,heroGear.Stamina));
			nPos++;
		}
		
		if( heroGear.Intelligence > 0 && nPos < 4 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(3);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(3,heroGear.Intelligence));
			nPos++;
		}
		
		if( heroGear.MaxHp > 0 && nPos < 4 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(5);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(5,heroGear.MaxHp));
			nPos++;
		}
		
		if( heroGear.MaxMp > 0 && nPos < 4 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(6);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(6,heroGear.MaxMp));
			nPos++;
		}
		
		if( heroGear.PhysicalOffense > 0 && nPos < 4 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(7);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(7,heroGear.PhysicalOffense));
			nPos++;
		}
		
		if( heroGear.MagicalOffense > 0 && nPos < 4 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(8);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(8,heroGear.MagicalOffense));
			nPos++;
		}
		
		if( heroGear.PhysicalDefense > 0 && nPos < 4 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(9);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(9,heroGear.PhysicalDefense));
			nPos++;
		}
		
		if( heroGear.MagicalDefense > 0 && nPos < 4 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(10);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(10,heroGear.MagicalDefense));
			nPos++;
		}
		
		if( heroGear.Accuracy > 0 && nPos < 4 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(11);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(11,heroGear.Accuracy));
			nPos++;
		}
		
		if( heroGear.Dodge > 0 && nPos < 4 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(12);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(12,heroGear.Dodge));
			nPos++;
		}
		
		if( heroGear.Critical > 0 && nPos < 4 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(13);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(13,heroGear.Critical));
			nPos++;
		}
		
		if( heroGear.Block > 0 && nPos < 4 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(14);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(14,heroGear.Block));
			nPos++;
		}
		
		if( heroGear.AttackSpeed > 0 && nPos < 4 )
		{
			Debug.Log (heroGear.AttackSpeed);
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(15);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(15, heroGear.AttackSpeed));
			nPos++;
		}
		
		if( heroGear.MoveSpeed > 0 && nPos < 4 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(16);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(16,heroGear.MoveSpeed));
			nPos++;
		}
		
		if( heroGear.PhysicalOffenseAmp > 0 && nPos < 4 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(17);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(17,heroGear.PhysicalOffenseAmp));
			nPos++;
		}
		
		if( heroGear.MagicalOffenseAmp > 0 && nPos < 4 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(18);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(18,heroGear.MagicalOffenseAmp));
			nPos++;
		}
		
		if( heroGear.PhysicalDefenseAmp > 0 && nPos < 4 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(29);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(29,heroGear.PhysicalDefenseAmp));
			nPos++;
		}
		
		if( heroGear.MagicalDefenseAmp > 0 && nPos < 4 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(30);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(30,heroGear.MagicalDefenseAmp));
			nPos++;
		}
		
		if( heroGear.HpAmp > 0 && nPos < 4 )
		{
			trnfTextOption.Find("TextOpt" + nPos).gameObject.SetActive(true);
			trnfTextOption.Find("TextOpt" + nPos).GetComponent<Text>().text = Config.instance.GetAttrName(19);
			trnfTextOption.Find("TextOpt" + nPos + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(19,heroGear.HpAmp));
			nPos++;
		}
		
		// The disassembly yield shows MagicPowderCount with thousands separators.
		trnfEqmtInfo.Find ("TextDisassemble/Text").GetComponent<Text>().text = heroGear.MagicPowderCount.ToString("#,##0");

		//////////////////////////옵션



		///////////////////////
		Transform trnfContent = m_trnfEqmtInfo.Find("ImageEquipmentOptions/Scroll View/Viewport/Content");
		// Scrolls the options list back to the top for each new gear.
		trnfContent.GetComponent<RectTransform>().localPosition = new Vector3(0,0,0);

		Transform trnfTextOptionChange = trnfContent.Find ("TextOptionChange");
		trnfTextOptionChange.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_076"];
		// DestroyImmediate removes each child at once, so child 0 is always the next one. With
		// Destroy the removal waits for the end of the frame, and the loop would keep hitting the
		// same child.
		int nLengTxtOptionChange = trnfTextOptionChange.childCount;
		for( int nIndex = 0 ; nIndex < nLengTxtOptionChange; ++nIndex ) {
			DestroyImmediate(trnfTextOptionChange.GetChild(0).gameObject);
		}
		
		// Only inventory gear gets a comparison; for equipped gear the rows are still cleared
		// above.
		if( bInven ) {
			trnfTextOptionChange.gameObject.SetActive(true);
			int nPart = heroGear.EquippedSlotId;
			HeroGear gpEquippedHeroGear = Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(nPart);
			HeroGear gpEquippedHeroGear2 = null;
			// Slots 2 and 4 are paired with slots 3 and 5. The target becomes the second slot's
			// gear when the first is stronger or the second is empty. So with either slot empty
			// nothing is compared, and with both filled the weaker one is used. Example: 900 and
			// 700 compare against 700.
			if( nPart == 2 || nPart == 4 ) {
				gpEquippedHeroGear2 = Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(nPart+1);
				if( gpEquippedHeroGear != null ) {
					if( gpEquippedHeroGear2 == null || gpEquippedHeroGear.BattlePoint > gpEquippedHeroGear2.BattlePoint ) {
						gpEquippedHeroGear = gpEquippedHeroGear2;
					}
				}
			}

			if( gpEquippedHeroGear != null ) {
				// Gains use green 74E521 and losses red FF0000 through MakeTextOptRare; a zero
				// difference makes no row.
				string sColor1 = "74E521";
				string sColor2 = "FF0000";
				float nValue = 0;
				
				// Each difference is the candidate's total minus the equipped gear's total, paired
				// with its attribute id.
				nValue = heroGear.TotalStrength - gpEquippedHeroGear.TotalStrength;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,1,nValue,sColor1,sColor2);
				}

				nValue = heroGear.TotalAgility - gpEquippedHeroGear.TotalAgility;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,2,nValue,sColor1,sColor2);
				}
				
				nValue = heroGear.TotalIntelligence - gpEquippedHeroGear.TotalIntelligence;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,3,nValue,sColor1,sColor2);
				}
				
				nValue = heroGear.TotalStamina - gpEquippedHeroGear.TotalStamina;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,4,nValue,sColor1,sColor2);
				}
				
				nValue = heroGear.TotalMaxHp - gpEquippedHeroGear.TotalMaxHp;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,5,nValue,sColor1,sColor2);
				}
				
				nValue = heroGear.TotalMaxMp - gpEquippedHeroGear.TotalMaxMp;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,6,nValue,sColor1,sColor2);
				}
				
				nValue = heroGear.TotalPhysicalOffense - gpEquippedHeroGear.TotalPhysicalOffense;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,7,nValue,sColor1,sColor2);
				}
				
				nValue = heroGear.TotalMagicalOffense - gpEquippedHeroGear.TotalMagicalOffense;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,8,nValue,sColor1,sColor2);
				}

				nValue = heroGear.TotalPhysicalDefense - gpEquippedHeroGear.TotalPhysicalDefense;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,9,nValue,sColor1,sColor2);
				}

				nValue = heroGear.TotalMagicalDefense - gpEquippedHeroGear.TotalMagicalDefense;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,10,nValue,sColor1,sColor2);
				}

				nValue = heroGear.TotalAccuracy - gpEquippedHeroGear.TotalAccuracy;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,11,nValue,sColor1,sColor2);
				}
				
				nValue = heroGear.TotalDodge - gpEquippedHeroGear.TotalDodge;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,12,nValue,sColor1,sColor2);
				}
				
				nValue = heroGear.TotalCritical - gpEquippedHeroGear.TotalCritical;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,13,nValue,sColor1,sColor2);
				}
				
				nValue = heroGear.TotalBlock - gpEquippedHeroGear.TotalBlock;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,14,nValue,sColor1,sColor2);
				}
				
				nValue = heroGear.TotalAttackSpeed - gpEquippedHeroGear.TotalAttackSpeed;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,15,nValue,sColor1,sColor2);
				}

				nValue = heroGear.TotalMoveSpeed - gpEquippedHeroGear.TotalMoveSpeed;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,16,nValue,sColor1,sColor2);
				}
				
				// Amp totals are multiplied by 10000 before formatting; ids 17 to 20, 29 and 30
				// are scaled this way and the rest are not. Example: a difference of 0.015 becomes
				// 150.
				nValue = (heroGear.TotalPhysicalOffenseAmp - gpEquippedHeroGear.TotalPhysicalOffenseAmp) * 10000;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,17,nValue,sColor1,sColor2);
				}
				
				nValue = (heroGear.TotalMagicalOffenseAmp - gpEquippedHeroGear.TotalMagicalOffenseAmp) * 10000;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,18,nValue,sColor1,sColor2);
				}
				
				nValue = (heroGear.TotalHpAmp - gpEquippedHeroGear.TotalHpAmp) * 10000;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,19,nValue,sColor1,sColor2);
				}
				
				nValue = (heroGear.TotalMpAmp - gpEquippedHeroGear.TotalMpAmp) * 10000;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,20,nValue,sColor1,sColor2);
				}
				
				nValue = heroGear.TotalHpPerSecond - gpEquippedHeroGear.TotalHpPerSecond;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,21,nValue,sColor1,sColor2);
				}
				
				nValue = heroGear.TotalMpPerSecond - gpEquippedHeroGear.TotalMpPerSecond;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,22,nValue,sColor1,sColor2);
				}
				
				nValue = heroGear.TotalHpPerHit - gpEquippedHeroGear.TotalHpPerHit;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,23,nValue,sColor1,sColor2);
				}
				
				nValue = heroGear.TotalMpPerHit - gpEquippedHeroGear.TotalMpPerHit;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,24,nValue,sColor1,sColor2);
				}
				
				nValue = heroGear.TotalAddDamage - gpEquippedHeroGear.TotalAddDamage;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,25,nValue,sColor1,sColor2);
				}
				
				nValue = heroGear.TotalDamageReduction - gpEquippedHeroGear.TotalDamageReduction;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,26,nValue,sColor1,sColor2);
				}

				nValue = heroGear.TotalOptDamageReflex - gpEquippedHeroGear.TotalOptDamageReflex;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,27,nValue,sColor1,sColor2);
				}

				nValue = heroGear.TotalAllStat - gpEquippedHeroGear.TotalAllStat;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,28,nValue,sColor1,sColor2);
				}

				nValue = (heroGear.TotalPhysicalDefenseAmp - gpEquippedHeroGear.TotalPhysicalDefenseAmp) * 10000;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,29,nValue,sColor1,sColor2);
				}

				nValue = (heroGear.TotalMagicalDefenseAmp - gpEquippedHeroGear.TotalMagicalDefenseAmp) * 10000;
				if( nValue != 0 ) {
					MakeTextOptRare(trnfTextOptionChange,30,nValue,sColor1,sColor2);
				}
			}

		}

		// Removes generated rows back to front, from the last child down to index 2, keeping the
		// first two children and any child named Button. Walking backwards keeps the remaining
		// indices valid after each immediate destroy.
		Transform trnfTextOptionRare = trnfContent.Find ("TextOptionRare");
		int nLengTxtOptionRare = trnfTextOptionRare.childCount;
		for( int nIndex = nLengTxtOptionRare - 1 ; nIndex > 1; --nIndex ) {
			Transform trnfText = trnfTextOptionRare.GetChild (nIndex);
			if( trnfText.name == "Button" ) {
				continue;
			}
			DestroyImmediate(trnfText.gameObject);
		}
		trnfTextOptionRare.Find("TextNo").gameObject.SetActive(false);

		// The rare option button is hidden from grade 5 upward.
		if (heroGear.Grade >= 5) {
			trnfContent.Find("TextOptionRare/Button").gameObject.SetActive (false);
		} else {
			trnfContent.Find("TextOptionRare/Button").gameObject.SetActive (true);
		}

		// Rare options use MakeTextOptRare's white defaults and are added only for positive
		// values.
		if (heroGear.OptStrength > 0) {
			MakeTextOptRare(trnfTextOptionRare,1,heroGear.OptStrength);
		}

		if (heroGear.OptAgility > 0) {
			MakeTextOptRare(trnfTextOptionRare,2,heroGear.OptAgility);
		}

		if (heroGear.OptIntelligence > 0) {
			MakeTextOptRare(trnfTextOptionRare,3,heroGear.OptIntelligence);
		}

		if (heroGear.OptStamina > 0) {
			MakeTextOptRare(trnfTextOptionRare,4,heroGear.OptStamina);
		}
		
		if (heroGear.OptMaxHp > 0) {
			MakeTextOptRare(trnfTextOptionRare,5,heroGear.OptMaxHp);
		}
		
		if (heroGear.OptMaxMp > 0) {
			MakeTextOptRare(trnfTextOptionRare,6,heroGear.OptMaxMp);
		}
		
		if (heroGear.OptPhysicalOffense > 0) {
			MakeTextOptRare(trnfTextOptionRare,7,heroGear.OptPhysicalOffense);
		}
		
		if (heroGear.OptMagicalOffense > 0) {
			MakeTextOptRare(trnfTextOptionRare,8,heroGear.OptMagicalOffense);
		}
		
		if (heroGear.OptPhysicalDefense > 0) {
			MakeTextOptRare(trnfTextOptionRare,9,heroGear.OptPhysicalDefense);
		}
		
		if (heroGear.OptMagicalDefense > 0) {
			MakeTextOptRare(trnfTextOptionRare,10,heroGear.OptMagicalDefense);
		}
		
		if (heroGear.OptAccuracy > 0) {
			MakeTextOptRare(trnfTextOptionRare,11,heroGear.OptAccuracy);
		}
		
		if (heroGear.OptDodge > 0) {
			MakeTextOptRare(trnfTextOptionRare,12,heroGear.OptDodge);
		}
		
		if (heroGear.OptCritical > 0) {
			MakeTextOptRare(trnfTextOptionRare,13,heroGear.OptCritical);
		}
		
		if (heroGear.OptBlock > 0) {
			MakeTextOptRare(trnfTextOptionRare,14,heroGear.OptBlock);
		}
		
		if (heroGear.OptAttackSpeed > 0) {
			MakeTextOptRare(trnfTextOptionRare,15,heroGear.OptAttackSpeed);
		}
		
		if (heroGear.OptMoveSpeed > 0) {
			MakeTextOptRare(trnfTextOptionRare,16,heroGear.OptMoveSpeed);
		}

		if (heroGear.OptPhysicalOffenseAmp > 0) {
			MakeTextOptRare(trnfTextOptionRare,17,heroGear.OptPhysicalOffenseAmp);
		}

		if (heroGear.OptMagicalOffenseAmp > 0) {
			MakeTextOptRare(trnfTextOptionRare,18,heroGear.OptMagicalOffenseAmp);
		}

		if (heroGear.OptHpAmp > 0) {
			MakeTextOptRare(trnfTextOptionRare,19,heroGear.OptHpAmp);
		}

		if (heroGear.OptMpAmp > 0) {
			MakeTextOptRare(trnfTextOptionRare,20,heroGear.OptMpAmp);
		}

		if (heroGear.OptHpPerSecond > 0) {
			MakeTextOptRare(trnfTextOptionRare,21,heroGear.OptHpPerSecond);
		}
		
		if (heroGear.OptMpPerSecond > 0) {
			MakeTextOptRare(trnfTextOptionRare,22,heroGear.OptMpPerSecond);
		}
		
		if (heroGear.OptHpPerHit > 0) {
			MakeTextOptRare(trnfTextOptionRare,23,heroGear.OptHpPerHit);
		}
		
		if (heroGear.OptMpPerHit > 0) {
			MakeTextOptRare(trnfTextOptionRare,24,heroGear.OptMpPerHit);
		}
		
		if (heroGear.OptAddDamage > 0) {
			MakeTextOptRare(trnfTextOptionRare,25,heroGear.OptAddDamage);
		}
		
		if (heroGear.OptDamageReduction > 0) {
			MakeTextOptRare(trnfTextOptionRare,26,heroGear.OptDamageReduction);
		}

		if (heroGear.OptDamageReflex > 0) {
			MakeTextOptRare(trnfTextOptionRare,27,heroGear.OptDamageReflex);
		}
		
		if (heroGear.OptAllStat > 0) {
			MakeTextOptRare(trnfTextOptionRare,28,heroGear.OptAllStat);
		}
		
		if (heroGear.OptPhysicalDefenseAmp > 0) {
			MakeTextOptRare(trnfTextOptionRare,29,heroGear.OptPhysicalDefenseAmp);
		}
		
		if (heroGear.OptMagicalDefenseAmp > 0) {
			MakeTextOptRare(trnfTextOptionRare,30,heroGear.OptMagicalDefenseAmp);
		}
		
		// TextNo appears when fewer than three children remain after the rows are added.
		if( trnfTextOptionRare.childCount < 3 ) {
			trnfTextOptionRare.Find("TextNo").gameObject.SetActive(true);
		}

		///////////////////////// 속성 옵션
		Transform trnfTextOptionAttr = trnfContent.Find ("TextOptionAttr");
		// The attribute section shows only when attrEnchantEnabled is set; its maximum level comes
		// from the gear's grade row.
		if( heroGear.attrEnchantEnabled ) {
			int nMaxEnhantLevel = Config.instance.GradeList.Find (a => a.GradeId == heroGear.Grade).MaxGearAttrEnchantLevel;
			trnfTextOptionAttr.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_138"], heroGear.AttrEnchantLevel, nMaxEnhantLevel);
			trnfTextOptionAttr.gameObject.SetActive(true);
			trnfContent.Find ("ImageSplit2").gameObject.SetActive (true);
			// At level 0 the no-attribute text replaces both attribute rows. Otherwise up to two
			// entries from GetGearAttrEnchantLevelAttrList are shown, and rows past the list's end
			// are hidden.
			if( heroGear.AttrEnchantLevel == 0 ) {
				trnfTextOptionAttr.Find("TextNo").gameObject.SetActive(true);
				for( int nIndex = 0; nIndex < 2 ; ++nIndex ) {
					trnfTextOptionAttr.Find("TextAttr" + nIndex).gameObject.SetActive(false);
				}
			} else{
				trnfTextOptionAttr.Find("TextNo").gameObject.SetActive(false);
				List<GearAttrEnchantLevelAttr> listGearAttrEnchantAttr = heroGear.GetGearAttrEnchantLevelAttrList ();
				for( int nIndex = 0; nIndex < 2 ; ++nIndex ) {
					if( nIndex < listGearAttrEnchantAttr.Count ) {
						Transform trnfAttr = trnfTextOptionAttr.Find("TextAttr" + nIndex);
						trnfAttr.gameObject.SetActive(true);
						trnfAttr.GetComponent<Text>().text = Config.instance.GetAttrName(listGearAttrEnchantAttr[nIndex].AttrId);
						// The icon number is the last two digits of the gear type's material item
						// id. Example: 12307 gives elem_7.
						trnfAttr.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + (Config.instance.GearTypeList.Find(a => a.GearTypeId==heroGear.GearType).AttrEnchantMaterialItemId % 100));
						trnfAttr.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(listGearAttrEnchantAttr[nIndex].AttrId, listGearAttrEnchantAttr[nIndex].Value));
					} else {
						trnfTextOptionAttr.Find("TextAttr" + nIndex).gameObject.SetActive(false);
					}
				}
			}
			// The attribute enchant button disappears once AttrEnchantLevel reaches the grade
			// maximum.
			if( heroGear.AttrEnchantLevel >= nMaxEnhantLevel ) {
				trnfTextOptionAttr.Find("Button").gameObject.SetActive(false);
			} else {
				trnfTextOptionAttr.Find("Button").gameObject.SetActive(true);
			}
		} else {
			trnfTextOptionAttr.gameObject.SetActive(false);
			trnfContent.Find ("ImageSplit2").gameObject.SetActive (false);
		}

		Transform trnfTextOptionPiercing = trnfContent.Find ("TextOptionPiercing");
		Grade grade = Config.instance.GradeList.Find(a => a.GradeId == heroGear.Grade);
		// Runes need both the gear flag and the grade flag. The rows come from every GearTypeRune
		// of this gear type.
		if( heroGear.RuneEnchantEnabled && grade.RuneEnchantEnabled) {
			trnfTextOptionPiercing.gameObject.SetActive(true);
			trnfContent.Find ("ImageSplit3").gameObject.SetActive (true);
			trnfTextOptionPiercing.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_401"];

			List<GearTypeRune> listRune = Config.instance.GearTypeRuneList.FindAll(a => a.GearType == heroGear.GearType);
			
				trnfContent.Find ("ImageSplit3").gameObject.SetActive (true);
				trnfTextOptionPiercing.gameObject.SetActive(true);
				// Rows shown for an earlier gear with more runes are hidden first.
				for( int nIndex = 0; nIndex < trnfTextOptionPiercing.childCount; ++nIndex ) {
					if( trnfTextOptionPiercing.GetChild(nIndex).name.StartsWith("TextP") )
						trnfTextOptionPiercing.GetChild(nIndex).gameObject.SetActive(false);
				}
				for( int nIndex = 0; nIndex < listRune.Count; ++nIndex ) {
					Transform trnfPierAttr = trnfTextOptionPiercing.Find("TextP" + nIndex);
					trnfPierAttr.gameObject.SetActive(true);
					// A rune the gear already has shows its own attribute and value. A rune it
					// lacks shows the rune's attribute with value 0.
					HeroGearRune heroGearRune = heroGear.HeroGearRuneList.Find(a => a.RuneId == listRune[nIndex].RuneId);
					if( heroGearRune != null ) {
						trnfPierAttr.GetComponent<Text>().text = Config.instance.GetAttrName(heroGearRune.AttrId);
						GearRune gearRune = Config.instance.GearRuneList.Find (a => a.RuneId == heroGearRune.RuneId);
						trnfPierAttr.Find ("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + (gearRune.MaterialItemId % 100));
						trnfPierAttr.Find ("Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(heroGearRune.AttrId, heroGearRune.Value);

						// The max line uses the setting that matches gear id, grade and rune. No
						// setting, or a max of 0 or less, shows A05_TXT_236 instead.
						GearRuneEnchantSetting grsetting = Config.instance.GearRuneEnchantSettingList.Find(a => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == heroGearRune.RuneId);
						if( grsetting != null ) {
							trnfPierAttr.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(heroGearRune.AttrId, grsetting.MaxValue));
							if( grsetting.MaxValue <= 0 ) {
								trnfPierAttr.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
							}
						} else {
							trnfPierAttr.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
						}
					} else {
						GearRune gearRune = Config.instance.GearRuneList.Find(a => a.RuneId == listRune[nIndex].RuneId);
						trnfPierAttr.GetComponent<Text>().text = Config.instance.GetAttrName(gearRune.AttrId);
						trnfPierAttr.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + (gearRune.MaterialItemId % 100));
						trnfPierAttr.Find ("Text").GetComponent<Text>().text = "0";

						GearRuneEnchantSetting grsetting = Config.instance.GearRuneEnchantSettingList.Find(a => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == listRune[nIndex].RuneId);
						if( grsetting != null ) {
							trnfPierAttr.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(gearRune.AttrId, grsetting.MaxValue));
							if( grsetting.MaxValue <= 0 ) {
								trnfPierAttr.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
							}
						} else {
							trnfPierAttr.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
						}
					}
				}
		} else {
			trnfTextOptionPiercing.gameObject.SetActive(false);
			trnfContent.Find ("ImageSplit3").gameObject.SetActive (false);
		}

		Transform trnfBless = trnfContent.Find ("TextOptionBless");
		// The bless section is hidden when the five bless values sum to 0.
		if( heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength + heroGear.BlessCritical == 0 ) {
			trnfBless.gameObject.SetActive(false);
			trnfContent.Find ("ImageSplit4").gameObject.SetActive (false);
		} else {
			trnfBless.gameObject.SetActive(true);
			trnfContent.Find ("ImageSplit4").gameObject.SetActive (true);
			
			// Only the first positive bless value is shown, in the order strength, agility,
			// stamina, intelligence, critical.
			if( heroGear.BlessStrength > 0 ) {
				trnfBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(1);
				trnfBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(1,heroGear.BlessStrength));
			} else if( heroGear.BlessAgility > 0 ) {
				trnfBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(2);
				trnfBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(2,heroGear.BlessAgility));
			} else if( heroGear.BlessStamina > 0 ) {
				trnfBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(4);				
				trnfBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(4,heroGear.BlessStamina));
			} else if( heroGear.BlessIntelligence > 0 ) {
				trnfBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(3);
				trnfBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(3,heroGear.BlessIntelligence));
			} else if( heroGear.BlessCritical > 0 ) {
				trnfBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(13);
				trnfBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(13, heroGear.BlessCritical));
			}
		}
		/////////////////////////
	}

	/// <summary>
	/// Clones the option row template under trnfParant and writes the attribute name and value.
	/// Values of 0 or more use sColor1 with A03_TXT_209; negatives use sColor2 with A03_TXT_210 and
	/// the absolute value. Example: -25 prints 25 in the loss format.
	/// </summary>
	void MakeTextOptRare (Transform trnfParant, int attrid, float nValue, string sColor1 = "FFFFFF", string sColor2 = "FFFFFF") {
		Transform trnfResult = (Instantiate (m_trnfOptPref, trnfParant.position, Quaternion.identity) as Transform);
		RectTransform rcTrnf = trnfResult.GetComponent<RectTransform> ();
		
		// Layout fields are reset after reparenting so the clone sits flush, at unit scale and
		// with no rotation.
		rcTrnf.SetParent (trnfParant);
		rcTrnf.anchoredPosition3D = new Vector3 (0, 0, 0);
		rcTrnf.offsetMax = new Vector2 (0, 1);
		rcTrnf.offsetMin = new Vector2 (0, 1);
		rcTrnf.localScale = new Vector3 (1, 1, 1);
		rcTrnf.localEulerAngles = new Vector3 (0, 0, 0);

		if( nValue >= 0 ) {
			trnfResult.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor1, Config.instance.GetAttrName(attrid));
			trnfResult.Find ("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_209"],sColor1, Config.instance.FormatAttributeValue(attrid, (nValue)));
		} else {
			trnfResult.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor2, Config.instance.GetAttrName(attrid));
			trnfResult.Find ("Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_210"],sColor2, Config.instance.FormatAttributeValue(attrid, (Mathf.Abs(nValue))));
		}
	}
	
	public void CloseHeroGearInfo () {
		SelectedEquippedHeroGear = null;
		SelectedInventorySlot = null;
		m_trnfEqmtInfo.gameObject.SetActive (false);
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Fills a gear slot icon: bless badge, gear sprite, owned mark, upgrade or downgrade arrow,
	/// lock, tier text and grade frame.
	/// </summary>
	void DisplayHeroGearImage (Transform trnfSlot, HeroGear heroGear, bool bBattlePoint = true) {
		// The badge sprite is chosen by grade, so grade 4 loads opt_04.
		if( heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength + heroGear.BlessCritical > 0 ) {
			trnfSlot.Find ("ImageOption").gameObject.SetActive (true);
			trnfSlot.Find("ImageOption").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + heroGear.Grade.ToString("00"));
		} else {
			trnfSlot.Find ("ImageOption").gameObject.SetActive (false);
		}

		trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
		trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);

		if (heroGear.Owned) {
			trnfSlot.Find("ImageBelong").gameObject.SetActive(true);
		} else {
			trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
		}

		if( bBattlePoint ) {
			// Gear for another character, meaning a non-zero CharacterId that differs from the
			// selected one, shows no arrow.
			if( heroGear.CharacterId != 0 && heroGear.CharacterId != Config.instance.SelectedPlayCharacter.CharacterId ) {
				trnfSlot.Find ("UpDown").gameObject.SetActive (false);
			} else {
				int nPart = heroGear.EquippedSlotId;
				// Same paired-slot rule as the stat comparison in DisplayHeroGearInfo.
				HeroGear gpEquippedHeroGear = Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(nPart);
				HeroGear gpEquippedHeroGear2 = null;
				if( nPart == 2 || nPart == 4 ) {
					gpEquippedHeroGear2 = Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(nPart+1);
					if( gpEquippedHeroGear != null ) {
						if( gpEquippedHeroGear2 == null || gpEquippedHeroGear.BattlePoint > gpEquippedHeroGear2.BattlePoint ) {
							gpEquippedHeroGear = gpEquippedHeroGear2;
						}
					}
				}
				
				// An empty comparison target shows an upgrade arrow, except for slot 7.
				if( gpEquippedHeroGear == null && heroGear.EquippedSlotId != 7 ) {
					trnfSlot.Find ("UpDown").gameObject.SetActive (true);
					trnfSlot.Find ("UpDown/ImageUp").gameObject.SetActive (true);
					trnfSlot.Find ("UpDown/ImageDown").gameObject.SetActive (false);
				} else {
					// Otherwise the arrow compares GetExpectBattlePower for this gear with the
					// current BattlePower; equal values hide it.
					int nExpBattlePower = Config.instance.SelectedPlayCharacter.GetExpectBattlePower(heroGear);
					if( nExpBattlePower > Config.instance.SelectedPlayCharacter.BattlePower ) {
						trnfSlot.Find ("UpDown").gameObject.SetActive (true);
						trnfSlot.Find ("UpDown/ImageUp").gameObject.SetActive (true);
						trnfSlot.Find ("UpDown/ImageDown").gameObject.SetActive (false);
					} else if( nExpBattlePower < Config.instance.SelectedPlayCharacter.BattlePower ) {
						trnfSlot.Find ("UpDown").gameObject.SetActive (true);
						trnfSlot.Find ("UpDown/ImageUp").gameObject.SetActive (false);
						trnfSlot.Find ("UpDown/ImageDown").gameObject.SetActive (true);
					} else {
						trnfSlot.Find ("UpDown").gameObject.SetActive (false);
					}
				}
			}
		} else {
			trnfSlot.Find ("UpDown").gameObject.SetActive (false);
		}

		// The lock icon marks gear that IsWearable rejects, independent of the arrow.
		if( Config.instance.SelectedPlayCharacter.IsWearable(heroGear) == false)
   	 	{
			trnfSlot.Find ("ImageItemLock").gameObject.SetActive (true);
		} else {
			trnfSlot.Find ("ImageItemLock").gameObject.SetActive (false);
		}

		SetTierTextColor(trnfSlot.Find ("TextCount"), heroGear.Tier);
		trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade.ToString("00"));
	}
	
	// 장비 착용
	public void OnPutOnGear() {
		int nPart;

		HeroGear heroGear = (HeroGear)SelectedInventorySlot.SlotItem;

		// For slots 2 and 4 the gear goes to the second slot when the first is filled and the
		// second is empty or weaker; otherwise it goes to the first. Example: slot 2 at 900 and
		// slot 3 at 700 sends slot 3; an empty slot 2 sends slot 2; equal battle points send slot
		// 2.
		nPart = heroGear.EquippedSlotId;
		if( nPart == 2 || nPart == 4 ) {
			HeroGear gpEquippedHeroGear = Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(nPart);
			HeroGear gpEquippedHeroGear2 = Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(nPart+1);
			if( nPart == 2 || nPart == 4 ) {
				if( gpEquippedHeroGear != null ) {
					if( gpEquippedHeroGear2 == null ) {
						nPart++;
					} else if( gpEquippedHeroGear.BattlePoint > gpEquippedHeroGear2.BattlePoint ) {
						nPart++;
					}
				}
			}
		}

		PutOnGear (nPart, heroGear.AccountHeroGearId);
	}
	
	// 장비 탈착
	public void OnTakeOffGear() {
		// Uses the SlotId of the equipped entry, not the gear's EquippedSlotId.
		TakeOffGear (SelectedEquippedHeroGear.SlotId);
	}

	// 장비 분해
	public void OnDisassembleGear () {
		
		// Only inventory gear can be disassembled; with an equipped selection nothing is raised.
		if( SelectedInventorySlot != null ) {
			DisassembleGear (((HeroGear)SelectedInventorySlot.SlotItem).AccountHeroGearId, ((HeroGear)SelectedInventorySlot.SlotItem).Grade, ((HeroGear)SelectedInventorySlot.SlotItem).EnchantLevel);
		} else {
		}
	}
	
	/// <summary>
	/// Listeners are cleared before adding, so each open binds exactly the given confirm and cancel
	/// actions. The cached transform is ImageBg, so toggling its parent shows or hides the whole
	/// confirm box.
	/// </summary>
	public void OpenDisassembleCoinfirm (UnityAction actionConfirm, UnityAction actionCancel) {
		if( !gameObject.activeSelf ) {
			gameObject.SetActive(true);
		}
		m_trnfDisassembleConfirm.parent.gameObject.SetActive (true);
		
		Button button = m_trnfDisassembleConfirm.Find("ButtonConfirm").GetComponent<Button>();
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(actionConfirm);
		
		button = m_trnfDisassembleConfirm.Find("ButtonCancel").GetComponent<Button>();
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(actionCancel);
	}
	
	/// <summary>
	/// Hides the confirm box together with this popup; CloseDisassembleConfirm hides only the box.
	/// </summary>
	public void CloseDisassembleConfirmWithPopup () {
		m_trnfDisassembleConfirm.parent.gameObject.SetActive (false);
		gameObject.SetActive(false);
	}
	
	public void CloseDisassembleConfirm () {
		m_trnfDisassembleConfirm.parent.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Rows are named by number. Item0 holds the magic powder count, and each result item uses Item
	/// followed by (itemId - 8000) * 10, plus 1 when owned. Example: itemId 8003 owned fills
	/// Item31.
	/// </summary>
	public void OpenDisassembleGearResult (int nMagicCnt, ClientCommon.PacketData.PDGearDisassembleResultItem[] items) {
		string sTxt = string.Empty;
		gameObject.SetActive(true);
		m_trnfDisassembleAcqList.gameObject.SetActive (true);
		Transform trnfContent = m_trnfDisassembleAcqList.Find("ImageBackground/Scroll View/Viewport/Content");
		// For i of 0 the powder row is written; for i from 1 to 4 rows i*10 and i*10+1 are hidden,
		// so only the items received become visible.
		for (int i = 0; i < 5; i++) {
			if (i == 0) {
				trnfContent.Find("Item" + i + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_044"], nMagicCnt);
			} else {
				for(int j = 0; j < 2 ; j++) {
					trnfContent.Find("Item" + ((i * 10) + j)).gameObject.SetActive(false);
				}
			}
		}
		
		for(int i = 0; i < items.Length; i++) {
			int nIndex = ((items[i].itemId - 8000) * 10);
			if( items[i].owned ) {
				nIndex++;
			}
			// Item ids 8001 to 8004 each pick their own format string, which is then filled with
			// the item count.
			switch( items[i].itemId ) {
				case 8001:
					sTxt = Config.instance.Dic["A03_TXT_045"];
				break;
				case 8002:
					sTxt = Config.instance.Dic["A03_TXT_046"];
				break;
				case 8003:
					sTxt = Config.instance.Dic["A03_TXT_047"];
				break;
				case 8004:
					sTxt = Config.instance.Dic["A03_TXT_048"];
				break;
			}
			trnfContent.Find("Item" + nIndex).gameObject.SetActive(true);
			trnfContent.Find("Item" + nIndex  + "/Text").GetComponent<Text>().text = string.Format(sTxt, items[i].count);
		}
		
		Button button = m_trnfDisassembleAcqList.Find("ButtonConfirm").GetComponent<Button>();
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener (CloseOpenDisassembleGearResult);
	}
	
	public void CloseOpenDisassembleGearResult () {
		m_trnfDisassembleAcqList.gameObject.SetActive (false);
		gameObject.SetActive(false);
	}

	public void UpdateDisassembleGear (ClientCommon.PacketData.PDInventorySlot[] invenSlots) {
	}

	// 장비 제련
	public void OnGoRefinery (int nDv) {
		// Prefers the inventory selection and falls back to the equipped one.
		if( SelectedInventorySlot != null ) {
			GoRefinery (nDv,((HeroGear)SelectedInventorySlot.SlotItem).AccountHeroGearId);
		} else {
			GoRefinery (nDv,SelectedEquippedHeroGear.HeroGear.AccountHeroGearId);
		}
	}
	////////////////////////////////////////////////////////////////////////
	
	////////////////////////////////////////////////////////////////////////
	// EqmtInfo 장비 정보
	// HeroItem 아이템 사용 
	public void OnUseHeroItem () {
		// Reads the count from the stepper text. Multi-use items send it when it does not exceed
		// the owned count; single-use items always send 1.
		Text ilOrderCount = m_trnfEqmtInfo.Find ("ImageItemInfo/SellDiv/TextCount/Stepper/Text").GetComponent<Text>();
		HeroItem heroItem = (HeroItem) SelectedInventorySlot.SlotItem;
		
		if( heroItem.Item.Usable ) {
			int nOwnedCnt = SelectedInventorySlot.Count;
			int nCnt = int.Parse(ilOrderCount.text);
			if( heroItem.Item.MultipleUsable ) {
				if( nCnt <= nOwnedCnt ) {
					UseHeroItem (SelectedInventorySlot.SlotNo, nCnt);
				}
			} else {
				UseHeroItem (SelectedInventorySlot.SlotNo, 1);
			}
		}
	}
	
	// 아이템 판매
	public void OnSellHeroItem () {
		Text ilOrderCount = m_trnfEqmtInfo.Find ("ImageItemInfo/SellDiv/TextCount/Stepper/Text").GetComponent<Text>();
		HeroItem heroItem = (HeroItem) SelectedInventorySlot.SlotItem;
		int nOwnedCnt = SelectedInventorySlot.Count;
		int nCnt = int.Parse(ilOrderCount.text);

		// 복합 이용권 판매
		if (heroItem.Item.ItemType == 50) {
			// Type 50 goes to DisassembleCostumeTicket with the stepper count and no owned-count
			// comparison.
			DisassembleCostumeTicket(SelectedInventorySlot.SlotNo, nCnt);
		}else if (heroItem.Item.Saleable) {
			// Saleable items are sold only when the count does not exceed what the slot holds.
			if( nCnt <= nOwnedCnt ) {
				SellHeroItem (SelectedInventorySlot.SlotNo, nCnt);
			}
		}
	}

	// 아이템 나누기
	public void OnSplitHeroItem () {
		Text ilOrderCount = m_trnfEqmtInfo.Find ("ImageItemInfo/SellDiv/TextCount/Stepper/Text").GetComponent<Text>();
		HeroItem heroItem = (HeroItem) SelectedInventorySlot.SlotItem;
		int nOwnedCnt = SelectedInventorySlot.Count;
		int nCnt = int.Parse(ilOrderCount.text);

		// Splits with the stepper count as entered.
		SplitHeroItem(SelectedInventorySlot.SlotNo, nCnt);
	}
	////////////////////////////////////////////////////////////////////////

	////////////////////////////////////////////////////////////////////////
	// ExtendSlot 슬롯 확장
	
	public void OpenExtendSlot (int nSlotNo) {
		// Opens only for a slot at or past the current InventorySlotCount. The count of new slots
		// runs from the first locked slot to the tapped one. Example: 50 slots and slot 52 give 3.
		if( Config.instance.SelectedPlayCharacter.InventorySlotCount <= nSlotNo ) {
			gameObject.SetActive(true);
			m_trnfExtSlot.gameObject.SetActive (true);
			
			m_nSlotNo = nSlotNo;
			m_nExtCnt = nSlotNo - Config.instance.SelectedPlayCharacter.InventorySlotCount + 1;
			m_trnfExtSlot.Find("ImageBackground/TextExtSlot/Image/Text").GetComponent<Text>().text = m_nExtCnt.ToString();
			// Fills the values once now; bTimer then lets Update refresh them every frame.
			DisplayExtendsReq ();
			bTimer = true;
		}
	}
	
	void DisplayExtendsReq () {
		// Elapsed time is the stored login duration plus the real time passed since the
		// character's stored RealtimeSinceStartup snapshot.
		int nTimeGab = (int)(Config.instance.SelectedPlayCharacter.InventoryExtendLoginDuration + (Time.realtimeSinceStartup - Config.instance.SelectedPlayCharacter.RealtimeSinceStartup));
		int nUnOwnDia = 0;
		int nDurSecond = 0;
		int nTotalSecond = 0;
		float nUnOwnDiaPerHour = 0;
		
		// The recipe for the current slot count supplies time and diamond figures. At exactly 50
		// slots its values are used as they are; otherwise the step from the previous recipe is
		// used. Example: recipes of 3600 s/60 and 7200 s/130 give a step of 3600 s and 70
		// diamonds.
		InventorySlotExtendRecipe inventorySlotExtendRecipe = Config.instance.InventorySlotExtendRecipeList.Find (a => a.SlotNo == Config.instance.SelectedPlayCharacter.InventorySlotCount);
		if (Config.instance.SelectedPlayCharacter.InventorySlotCount == 50) {
			nDurSecond = inventorySlotExtendRecipe.RequiredTime;
			nTotalSecond = inventorySlotExtendRecipe.UnOwnDia;
		} else {
			InventorySlotExtendRecipe inventorySlotExtendRecipeBefore = Config.instance.InventorySlotExtendRecipeList.Find (a => a.SlotNo == Config.instance.SelectedPlayCharacter.InventorySlotCount-1);
			nDurSecond = inventorySlotExtendRecipe.RequiredTime - inventorySlotExtendRecipeBefore.RequiredTime;
			nTotalSecond = inventorySlotExtendRecipe.UnOwnDia - inventorySlotExtendRecipeBefore.UnOwnDia;
		}

		// Seconds per diamond, times 5, gives seconds per 5-diamond unit. Example: 3600 s over
		// 60 diamonds gives 60*5 = 300.
		nUnOwnDiaPerHour = nDurSecond * 1.0f / nTotalSecond * 5;
		// Remaining time for the next slot. At zero or below, the time text shows A03_TXT_269 and
		// that slot costs nothing.
		int nTime = nDurSecond - nTimeGab;

		int nTimeHour = 0;
		int nTimeMinute = 0;
		int nTimeSecond = 0;
		if( nTime > 0 ) {
			
			// Despite the names, nTimeSecond ends up holding minutes and nTimeMinute seconds. The
			// format prints hours, nTimeSecond, nTimeMinute. Example: 3725 s gives 01:02:05.
			nTimeHour = nTime / 3600;
			nTimeMinute = nTime % 3600;
			nTimeSecond = nTimeMinute / 60;
			nTimeMinute %= 60;
			// The cost rounds up to whole 5-diamond units. Example: 1000 s left at 300 s per unit
			// gives ceil(3.33) = 4 units, or 20 diamonds.
			nUnOwnDia = (int)Mathf.Ceil(nTime * 1.0F / nUnOwnDiaPerHour) * 5;
			m_trnfExtSlot.Find("ImageBackground/TextTime/Image/Text").GetComponent<Text>().text = string.Format("{0}:{1}:{2}",nTimeHour.ToString("00"),nTimeSecond.ToString("00"),nTimeMinute.ToString("00"));
		} else {
			nUnOwnDia = 0;
			m_trnfExtSlot.Find("ImageBackground/TextTime/Image/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_269"];
		}


		// For slots past the next one, the diamond difference between the target slot's recipe and
		// the current one is added on top.
		if( m_nSlotNo - Config.instance.SelectedPlayCharacter.InventorySlotCount >= 1 ) {
			InventorySlotExtendRecipe inventorySlotExtendRecipes = Config.instance.InventorySlotExtendRecipeList.Find (a => a.SlotNo == m_nSlotNo);
			nUnOwnDia += (inventorySlotExtendRecipes.UnOwnDia - inventorySlotExtendRecipe.UnOwnDia);
		}

		m_trnfExtSlot.Find("ImageBackground/TextDia/Image/Text").GetComponent<Text>().text = nUnOwnDia.ToString();

	}

	/// <summary>
	/// Stops the per-frame refresh before hiding the panel.
	/// </summary>
	public void CloseExtendSlot () {
		bTimer = false;	

		m_trnfExtSlot.gameObject.SetActive (false);
		gameObject.SetActive(false);
		m_nExtCnt = 0;
	}

	public void OnExtendSlots () {
		// Passes the tapped slot number stored by OpenExtendSlot.
		ExtendSlots (m_nSlotNo);
	}

	public void OnChangeValueConfirm (Toggle toggle) {
		DisassembleCheck = toggle.isOn;
	}

	////////////////////////////////////////////////////////////////////////

	////////////////////////////////////////////////////////////////////////
	// Sound 사운드
	public void OnPlaySound (string sSnd) {
		PlaySound (sSnd);
	}

	public void PlayButtonSound (){
		// Fixed sound key, used by button listeners such as the close button of the active panel.
		OnPlaySound ("BTN");
	}
	////////////////////////////////////////////////////////////////////////

	public void OpenTraditionResult () {
		// Only shows the result panel; InitString already filled its labels.
		gameObject.SetActive(true);
		transform.Find ("ImageResult").gameObject.SetActive (true);
		Transform trnfImageTradResult = transform.Find ("ImageResult/mflyff_traditionUP");
	}

	public void CloseTraditionResult () {
		transform.Find ("ImageResult").gameObject.SetActive (false);
		gameObject.SetActive(false);
	}
	////////////////////////////////////////////////////////////////////////
	// BuffInfo 버프 정보 
	public void OpenBuffInfo (string sBuffTitle, List<BaseBuff> buffList) {
		// Sets the narrow panel size, then adds one cloned row per buff with its attribute name
		// and formatted value. Rows are removed only in CloseBuffInfo.
		gameObject.SetActive (true);
		m_trnfBuffInfo.Find ("TextBuffName").GetComponent<Text>().text = sBuffTitle;
		Transform trnfBuffs = m_trnfBuffInfo.Find ("Buffs");

		// Width 652 and separator width 620 are set here because OpenBuffInfo2 widens the same
		// panel to 952 and 899.
		m_trnfBuffInfo.GetComponent<RectTransform>().sizeDelta = new Vector2(652,503);
		m_trnfBuffInfo.Find ("Image").GetComponent<RectTransform>().sizeDelta = new Vector2(620,24);

		for (int nIndex = 0; nIndex < buffList.Count; ++nIndex) {
			Transform trnfText = (Instantiate (m_trnfBuffPref, trnfBuffs.position, Quaternion.identity) as Transform);
			RectTransform rcTrnf = trnfText.GetComponent<RectTransform> ();
			
			rcTrnf.SetParent (trnfBuffs);
			rcTrnf.anchoredPosition3D = new Vector3 (0, 0, 0);
			rcTrnf.offsetMax = new Vector2 (0, 1);
			rcTrnf.offsetMin = new Vector2 (0, 1);
			rcTrnf.localScale = new Vector3 (1, 1, 1);
			rcTrnf.localEulerAngles = new Vector3 (0, 0, 0);

			trnfText.GetComponent<Text>().text = Config.instance.GetAttrName(buffList[nIndex].AttrId);
			trnfText.Find ("Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(buffList[nIndex].AttrId, buffList[nIndex].Value);
		}
		m_trnfBuffInfo.gameObject.SetActive (true);
	}

	/// <summary>
	/// Uses the wider panel and lists every enchant set when nDv is 1, or every grade set for any
	/// other value, one cloned row each.
	/// </summary>
	public void OpenBuffInfo2 (int nDv) {
		gameObject.SetActive (true);
		m_trnfBuffInfo.GetComponent<RectTransform>().sizeDelta = new Vector2(952,503);
		m_trnfBuffInfo.Find ("Image").GetComponent<RectTransform>().sizeDelta = new Vector2(899,24);
		Transform trnfBuffs = m_trnfBuffInfo.Find ("Buffs");

		if( nDv == 1 ) {
			m_trnfBuffInfo.Find ("TextBuffName").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_274"];
			for( int nIndex = 0; nIndex < Config.instance.EquippedGearEnchantSetList.Count; ++nIndex ) {
				EquippedGearEnchantSet gpEquippedGearEnchantSet = Config.instance.EquippedGearEnchantSetList[nIndex];
				Transform trnfText = (Instantiate (m_trnfBuffPref2, trnfBuffs.position, Quaternion.identity) as Transform);
				RectTransform rcTrnf = trnfText.GetComponent<RectTransform> ();
				
				rcTrnf.SetParent (trnfBuffs);
				rcTrnf.anchoredPosition3D = new Vector3 (0, 0, 0);
				rcTrnf.offsetMax = new Vector2 (0, 1);
				rcTrnf.offsetMin = new Vector2 (0, 1);
				rcTrnf.localScale = new Vector3 (1, 1, 1);
				rcTrnf.localEulerAngles = new Vector3 (0, 0, 0);
				// The set whose id matches the character's active buff id is tinted green (116,
				// 229, 33), the same colour as 74E521.
				if( Config.instance.SelectedPlayCharacter.EnchantBuffID == gpEquippedGearEnchantSet.SetId ) {
					trnfText.GetComponent<Text>().color = new Color32(116, 229, 33, 255);
				}
				// Each row reads the first two entries of the set's buff list and divides their
				// values by 100. Example: 250 shows as 2.5.
				trnfText.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_275"], gpEquippedGearEnchantSet.EnchantLevel, gpEquippedGearEnchantSet.Count
				                                                   	  , gpEquippedGearEnchantSet.EquippedGearEnchantSetBuffList[0].Name, (gpEquippedGearEnchantSet.EquippedGearEnchantSetBuffList[0].Value/100.0F)
				                                                      , gpEquippedGearEnchantSet.EquippedGearEnchantSetBuffList[1].Name, (gpEquippedGearEnchantSet.EquippedGearEnchantSetBuffList[1].Value/100.0F));
			}
		} else {
			m_trnfBuffInfo.Find ("TextBuffName").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_276"];
			for( int nIndex = 0; nIndex < Config.instance.EquippedGearGradeSetList.Count; ++nIndex ) {
				EquippedGearGradeSet gpEquippedGearGradeSet = Config.instance.EquippedGearGradeSetList[nIndex];
				Transform trnfText = (Instantiate (m_trnfBuffPref2, trnfBuffs.position, Quaternion.identity) as Transform);
				RectTransform rcTrnf = trnfText.GetComponent<RectTransform> ();
				
				rcTrnf.SetParent (trnfBuffs);
				rcTrnf.anchoredPosition3D = new Vector3 (0, 0, 0);
				rcTrnf.offsetMax = new Vector2 (0, 1);
				rcTrnf.offsetMin = new Vector2 (0, 1);
				rcTrnf.localScale = new Vector3 (1, 1, 1);
				rcTrnf.localEulerAngles = new Vector3 (0, 0, 0);
				if( Config.instance.SelectedPlayCharacter.GradeBuffID == gpEquippedGearGradeSet.SetId ) {
					trnfText.GetComponent<Text>().color = new Color32(116, 229, 33, 255);
				}
				// Blessed grade sets use format A03_TXT_436 instead of A03_TXT_277, with the same
				// arguments.
				if( gpEquippedGearGradeSet.Blessed ) {
					trnfText.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_436"], Config.instance.GetGradeName(gpEquippedGearGradeSet.Grade), gpEquippedGearGradeSet.Count
					                                                   	  , gpEquippedGearGradeSet.EquippedGearGradeSetBuffList[0].Name, (gpEquippedGearGradeSet.EquippedGearGradeSetBuffList[0].Value/100.0F)
					                                                      , gpEquippedGearGradeSet.EquippedGearGradeSetBuffList[1].Name, (gpEquippedGearGradeSet.EquippedGearGradeSetBuffList[1].Value/100.0F));
				} else {
					trnfText.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_277"], Config.instance.GetGradeName(gpEquippedGearGradeSet.Grade), gpEquippedGearGradeSet.Count
					                                                   	  , gpEquippedGearGradeSet.EquippedGearGradeSetBuffList[0].Name, (gpEquippedGearGradeSet.EquippedGearGradeSetBuffList[0].Value/100.0F)
					                                                      , gpEquippedGearGradeSet.EquippedGearGradeSetBuffList[1].Name, (gpEquippedGearGradeSet.EquippedGearGradeSetBuffList[1].Value/100.0F));
				}
				
			}
		}

		

		m_trnfBuffInfo.gameObject.SetActive (true);
	}
	
	/// <summary>
	/// Clears the generated rows with the same destroy-child-0 loop used for the option list, so
	/// the next open starts empty.
	/// </summary>
	public void CloseBuffInfo () {
		if( m_trnfBuffInfo != null ) {
			m_trnfBuffInfo.gameObject.SetActive (false);
		}
		gameObject.SetActive(false);

		Transform trnfBuffs = m_trnfBuffInfo.Find ("Buffs");
		int nLengTxtOptionRare = trnfBuffs.childCount;
		for( int nIndex = 0 ; nIndex < nLengTxtOptionRare; ++nIndex ) {
			DestroyImmediate(trnfBuffs.GetChild(0).gameObject);
		}
	}
	////////////////////////////////////////////////////////////////////////

	////////////////////////////////////////////////////////////////////////
	// Active 별자리
	
	public void OpenConstellationBuff (Constellation constellation, int nStep) {
		// Fills two panels for a step: ActiveInfo1 and ActiveInfo2, each titled either in green
		// with A03_TXT_304 or in gold (#DBA771) with A03_TXT_305.
		string sTextTitleFormat = "<color={0}>{1}</color>";
		gameObject.SetActive (true);
		m_trnfActive.gameObject.SetActive (true);
		Transform trnfActiveInfo1 = m_trnfActive.Find("ActiveInfo1");
		Transform trnfActiveInfo2 = m_trnfActive.Find("ActiveInfo2");
		ConstellationStep constellationStep = constellation.GetConstellationStep (nStep);
		// Cycle 1 with fewer than 12 entries: both panels use the gold title, for cycles 1 and 2.
		if( constellationStep.MaxCycle == 1 && constellationStep.MaxEntryId < 12 ) {
			trnfActiveInfo1.Find("TextTit").GetComponent<Text>().text = string.Format(sTextTitleFormat,"#DBA771",string.Format (Config.instance.Dic ["A03_TXT_303"], constellation.Name, constellationStep.MaxCycle, Config.instance.Dic ["A03_TXT_305"]));
			DisplayBuffs(trnfActiveInfo1, constellationStep.GetConstellationCycle (constellationStep.MaxCycle));
			trnfActiveInfo2.Find("TextTit").GetComponent<Text>().text = string.Format(sTextTitleFormat,"#DBA771", string.Format (Config.instance.Dic ["A03_TXT_303"], constellation.Name, constellationStep.MaxCycle + 1, Config.instance.Dic ["A03_TXT_305"]));
			DisplayBuffs(trnfActiveInfo2, constellationStep.GetConstellationCycle (constellationStep.MaxCycle + 1));
			trnfActiveInfo2.gameObject.SetActive(true);
		} else if( constellationStep.MaxCycle == 3 && constellationStep.MaxEntryId == 12 ) {  // 마지막 스탭인 경우
			// Cycle 3 with MaxEntryId 12: only the green panel for cycle 3 is shown, and
			// ActiveInfo2 is hidden.
			trnfActiveInfo1.Find("TextTit").GetComponent<Text>().text = string.Format(sTextTitleFormat,"#74E521",string.Format (Config.instance.Dic ["A03_TXT_303"], constellation.Name, constellationStep.MaxCycle, Config.instance.Dic ["A03_TXT_304"]));
			DisplayBuffs(trnfActiveInfo1, constellationStep.GetConstellationCycle (constellationStep.MaxCycle));
			trnfActiveInfo2.gameObject.SetActive(false);
		} else {
			// With MaxEntryId 12 the current cycle is green and the next one gold. Otherwise the
			// previous cycle (MaxCycle - 1) is green and the current one gold. Example: MaxCycle 2
			// with MaxEntryId 7 shows cycle 1 green and cycle 2 gold.
			if( constellationStep.MaxEntryId == 12 ) {
				trnfActiveInfo1.Find("TextTit").GetComponent<Text>().text = string.Format(sTextTitleFormat,"#74E521",string.Format (Config.instance.Dic ["A03_TXT_303"], constellation.Name, constellationStep.MaxCycle, Config.instance.Dic ["A03_TXT_304"]));
				DisplayBuffs(trnfActiveInfo1, constellationStep.GetConstellationCycle (constellationStep.MaxCycle));
				trnfActiveInfo2.Find("TextTit").GetComponent<Text>().text = string.Format(sTextTitleFormat,"#DBA771", string.Format (Config.instance.Dic ["A03_TXT_303"], constellation.Name, constellationStep.MaxCycle + 1, Config.instance.Dic ["A03_TXT_305"]));
				DisplayBuffs(trnfActiveInfo2, constellationStep.GetConstellationCycle (constellationStep.MaxCycle + 1));
			} else {
				trnfActiveInfo1.Find("TextTit").GetComponent<Text>().text = string.Format(sTextTitleFormat,"#74E521",string.Format (Config.instance.Dic ["A03_TXT_303"], constellation.Name, constellationStep.MaxCycle - 1, Config.instance.Dic ["A03_TXT_304"]));
				DisplayBuffs(trnfActiveInfo1, constellationStep.GetConstellationCycle (constellationStep.MaxCycle - 1));
				trnfActiveInfo2.Find("TextTit").GetComponent<Text>().text = string.Format(sTextTitleFormat, "#DBA771", string.Format (Config.instance.Dic ["A03_TXT_303"], constellation.Name, constellationStep.MaxCycle, Config.instance.Dic ["A03_TXT_305"]));
				DisplayBuffs(trnfActiveInfo2, constellationStep.GetConstellationCycle (constellationStep.MaxCycle));
			}
			trnfActiveInfo2.gameObject.SetActive(true);
		}
	}

	public void CloseConstellationBuff () {
		gameObject.SetActive (false);
		m_trnfActive.gameObject.SetActive (false);
	}

	/// <summary>
	/// Writes seven fixed rows: attribute ids 7 to 12 into TextAttr0 to TextAttr5, then id 5 into
	/// TextAttr6, each with the cycle's value for that id.
	/// </summary>
	public void DisplayBuffs(Transform trnf, ConstellationCycle constellationCycle) {
		trnf.Find("TextAttr0").GetComponent<Text>().text = Config.instance.GetAttrName(7);
		trnf.Find("TextAttr0/Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(7,constellationCycle.GetCycleBuffAttrValue(7));
		
		trnf.Find("TextAttr1").GetComponent<Text>().text = Config.instance.GetAttrName(8);
		trnf.Find("TextAttr1/Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(8,constellationCycle.GetCycleBuffAttrValue(8));
		
		trnf.Find("TextAttr2").GetComponent<Text>().text = Config.instance.GetAttrName(9);
		trnf.Find("TextAttr2/Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(9,constellationCycle.GetCycleBuffAttrValue(9));
		
		trnf.Find("TextAttr3").GetComponent<Text>().text = Config.instance.GetAttrName(10);
		trnf.Find("TextAttr3/Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(10,constellationCycle.GetCycleBuffAttrValue(10));
		
		trnf.Find("TextAttr4").GetComponent<Text>().text = Config.instance.GetAttrName(11);
		trnf.Find("TextAttr4/Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(11,constellationCycle.GetCycleBuffAttrValue(11));
		
		trnf.Find("TextAttr5").GetComponent<Text>().text = Config.instance.GetAttrName(12);
		trnf.Find("TextAttr5/Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(12,constellationCycle.GetCycleBuffAttrValue(12));
		
		trnf.Find("TextAttr6").GetComponent<Text>().text = Config.instance.GetAttrName(5);
		trnf.Find("TextAttr6/Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(5,constellationCycle.GetCycleBuffAttrValue(5));
	}
	////////////////////////////////////////////////////////////////////////
	void SetTierTextColor(Transform trText, int nTier) {

		// Writes the tier label in white and makes sure an Outline exists. The outline colour,
		// offset and alpha flag are then set in every case, so an Outline already on the object is
		// overwritten too. A null transform does nothing.
		if (trText == null) return;
		Text textTextCount;
		textTextCount = trText.GetComponent<Text>();
		textTextCount.text = string.Format(Config.instance.Dic["A03_TXT_437"], nTier);
		textTextCount.color = new Color32(255,255,255,255);

		Transform trolText = trText.GetComponent<Transform>();
		Outline outLine = trolText.GetComponent<Outline>();

		if (outLine == null) {
			outLine = trolText.gameObject.AddComponent<Outline>();
			outLine.effectColor = new Color32(44,40,37,255);
			outLine.effectDistance = new Vector2(1,-1);
			outLine.useGraphicAlpha = true;
		}

		outLine.effectColor = new Color32(44, 40, 37, 255);
		outLine.effectDistance = new Vector2(1, -1);
		outLine.useGraphicAlpha = true;

		trolText.gameObject.SetActive(true);
	}
}
