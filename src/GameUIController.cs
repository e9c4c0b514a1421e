/*
 * Controller half of the game HUD, written as one part of a partial class: it holds the GameUI
 * view it drives, plus many fields, most of the int ones starting at -1 or the lists empty, that
 * keep ids, slot numbers and counts. The constructor binds the view and zeroes both potion timers.
 * InitializeCharacterInfo recalculates the selected character's values first and then refreshes
 * each view element from them.
 */
using System.Collections.Generic;
using ClientCommon;
using UnityEngine;
using UnityEngine.UI;

public partial class GameUIController
{
	private List<Chat> m_chatList = new List<Chat>();

	private int _petPickMethod = -1;

	private int _petSlotNum = -1;

	public List<InventorySlot> GearInventorySlotList = new List<InventorySlot>();

	public List<InventorySlot> MarbleInventorySlotList = new List<InventorySlot>();

	private int m_nTempSlotId = -1;

	private int m_nTmpSlotNo = -1;

	private int m_nTmpCnt = -1;

	private int m_nMasterId = -1;

	private int m_nStoreId = -1;

	private int m_nProductId = -1;

	private int m_nPurchaseProductId = -1;

	private int m_nExcProductId = -1;

	private int m_nPickMethod = -1;

	private List<InventorySlot> m_DealSlot = new List<InventorySlot>();

	private Dictionary<int, int> m_DealSlotNoDic = new Dictionary<int, int>();

	private int m_nSelectedVip = -1;

	private int m_nRewardNum = -1;

	private string m_sAccountHeroPetId = string.Empty;

	public int _productID = -1;

	public int _produceType = 1;

	private int _entryID = -1;

	private bool m_bVisible = true;

	public GameUI _view;

	private int _requiredBattlePower;

	/// <summary>
	/// Stores the given view for all later calls, so every method that uses _view depends on this
	/// argument; both potion timers start at 0 here rather than relying on their float default.
	/// </summary>
	public GameUIController(GameUI gameUI)
	{
		this._view = gameUI;
		this.HpPotionTimer = 0f;
		this.AutomaticHpPotionTimer = 0f;
	}

	public float HpPotionTimer { get; set; }

	public float AutomaticHpPotionTimer { get; set; }

	/// <summary>
	/// Both teleport command bodies have private setters, so only code inside this class can assign
	/// them; outside code can only read them.
	/// </summary>
	public CommandBody.TeleportSameCommandBody teleportSameCommandBody { get; private set; }

	public CommandBody.TeleportOtherCommandBody teleportOtherCommandBody { get; private set; }

	private bool m_bAuto;

	private string m_sTempAccountHeroGearId;

	private int m_nRequiredBattlePower;

	private bool m_bChapterComplete;

	private string sComposeGearId;

	private string sExtractionGearId;

	private string sInheritGearId;

	private int m_nSkillId;

	private int m_nTempSlotNo;

	private int m_nTempCnt;

	private int m_nDealSlotNo;

	private List<bool> m_lootList;

	private int gmPrefSettingType;

	private bool gmPrefSettingValue;

	private List<bool> m_acntList;

	private int m_nBuffId;

	public int m_nCnt;

	public int m_nSlotNo;

	private int[] m_arrEntryId;

	private bool partyAutoAcceptApply;

	private int partyDistributeType;

	private int m_nAccessTime;

	private int m_nLoginCount;

	public int m_nConstellationId;

	public int m_nCycleId;

	private int m_nStep;

	private string m_accountHeroPetId;

	private int m_nPvpModeId;

	private int m_nSkyDungeonId;

	public int m_nInAppProductId;

	private int m_nBuyCount;

	private string m_sPrice;

	private ContinuationChargeEntry _continuationChargeEntry;

	private DailyChargeEntry _dailyChargeEntry;

	private AccumulateChargeEntry _accumlateChargeEntry;

	private AccumulateConsumeEntry _accumulateConsumeEntry;

	private int m_nEntryId;

	private int _receiveDays;

	private List<PackageProduct> m_PackageProductList;

	private int m_nContinentId;

	private int m_nTempRuneId;

	private int m_nCostumeId;

	private int m_nAutomaticHpPotionId;

	private int m_nManualHpPotionId;

	public void InitializeCharacterInfo()
	{
		// Battle power and set buffs are recomputed before any view setter runs, so the setters
		// below are called after the character's values are brought up to date.
		Config.instance.SelectedPlayCharacter.UpdateBattlePower();
		// Any set-buff message is passed to the player through the view's DisplayToastMessage,
		// wrapped as a Character.ToastDelegate.
		Config.instance.SelectedPlayCharacter.UpdateSetBuff(new Character.ToastDelegate(this._view.DisplayToastMessage), true);
		this._view.SetVIPLevel();
		this._view.SetLevel();
		this._view.SetCharacterName();
		this._view.SetCharacterImage();
		this._view.SetHP();
		this._view.SetFP();
		this._view.SetExperience();
		this._view.SetBattlePower();
		this._view.SetPartyMemberCount();
	}
}
