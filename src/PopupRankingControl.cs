/*
 * Runs a ranking popup with five boards, chosen by toggles 0 to 4, and only pulls data or sends
 * requests through its public events. A toggle or the daily timer raises a request event. The host
 * answers by calling the matching Update method, which rebuilds a list of entries sorted by
 * ranking and then calls ChangeDisplay. A per-frame coroutine keeps a window of up to about 24
 * ranks around the scroll viewport filled with reused card objects, adding and freeing cards as
 * the content moves. Choosing a card dims it, asks for that hero's cheer count and builds a 3D
 * model of the hero. The cheer and inquiry buttons then act on that selected entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;

public class PopupRankingControl : MonoBehaviour
{
	/// <summary>
	/// Outgoing requests and notifications. Each one is invoked without a null check, so the host
	/// must subscribe to every event before the matching path runs, or the call throws
	/// NullReferenceException.
	/// </summary>
	public delegate void SendBattlePowerRankingDelegate();
	public event SendBattlePowerRankingDelegate SendBattlePowerRankingEvent;
	
	public delegate void SendLevelRankingDelegate();
	public event SendLevelRankingDelegate SendLevelRankingEvent;
	
	public delegate void SendGoldRankingDelegate();
	public event SendGoldRankingDelegate SendGoldRankingEvent;
	
	public delegate void SendFieldOfHonorRankingDelegate();
	public event SendFieldOfHonorRankingDelegate SendFieldOfHonorRankingEvent;
	
	public delegate void SendAbyssTowerRankingDelegate();
	public event SendAbyssTowerRankingDelegate SendAbyssTowerRankingEvent;
	
	public delegate void SendCheerDelegate( int nAccountHeroId );
	public event SendCheerDelegate SendCheerEvent;
	
	public delegate void SendFieldOfHonorCheerDelegate( int nTargetRanking );
	public event SendFieldOfHonorCheerDelegate SendFieldOfHonorCheerEvent;
	
	public delegate void SendAccountHeroCheerCountDelegate( int nAccountHeroId );
	public event SendAccountHeroCheerCountDelegate SendAccountHeroCheerCountEvent;
	
	public delegate void ToastingDelegate( string Msg, int type, ToastPosition position );
	public event ToastingDelegate ToastingEvent;
	
	public delegate void InquiryRankerDelegate( int nAccountHeroId );
	public event InquiryRankerDelegate InquiryRankerEvent;
	
	public delegate void PlaySoundDelegate( string sSound );
	public event PlaySoundDelegate PlaySound;
	
	/// <summary>
	/// Rows per page. The initial pool holds three pages (24 cards), and the visible window reaches
	/// two pages above and one page below the viewport bottom.
	/// </summary>
	private const int m_nCardsPerPage = 8;
	/// <summary>
	/// Daily cheer limit. It is shown as "count / 10" in the cheer text and checked before any
	/// cheer request is sent.
	/// </summary>
	private const int k_MaxCheerCount = 10;
	
	private Transform m_trnfBg;

	/// <summary>
	/// Index 0 holds the scroll list and banner, index 1 the inquiry button and cheer-count text,
	/// and index 2 the player's own rank and the reset countdown.
	/// </summary>
	private Transform[] m_trnfSections = new Transform[3];
	
	private Transform m_trnfContent;
	private RectTransform m_rtrnfContent;
	/// <summary>
	/// Reusable card objects. A card is free when isActive is false; AssembleRankingCardList adds
	/// more cards if all of them are in use.
	/// </summary>
	private List<CardPool> m_cardPool;
	
	private Scrollbar m_scrollBar;
	
	/// <summary>
	/// Viewport height in content units. It is divided by the 97-unit row pitch (85 card + 12 gap)
	/// to find the last rank reaching into view.
	/// </summary>
	private const int ViewportHeight = 700;

	/// <summary>
	/// One leaderboard entry, normalized from any of the five board types. Value holds whichever
	/// number that board ranks by. Because this is a struct, code that edits an entry in
	/// m_rankingInfoList must copy it out, change it and write it back.
	/// </summary>
	private struct RankingInfo
	{
		public int AccountHeroId;
		public long Value;
		public int CharacterId;
		public int HeroLevel;
		public string Name;
		public int Ranking;
		public int CheeredCount;
		public int Tradition;
		
		public int CostumeId;
		public bool CostumeVisible;
		public int MountTier;
		
		public List<PDRankingEquippedGear> EquippedGear;

		/// <summary>
		/// Every constructor ends with EquippedGear set to the list passed in, so the entry shares
		/// that list object with the caller. CheeredCount starts at 0 and is filled in later by the
		/// cheer responses.
		/// </summary>
		public RankingInfo( PDBattlePowerRanking battlePowerRanking, List<PDRankingEquippedGear> rankingGearList )
		{
			this.AccountHeroId = battlePowerRanking.accountHeroId;
			this.Value = battlePowerRanking.battlePower;
			this.CharacterId = battlePowerRanking.heroId;
			this.HeroLevel = battlePowerRanking.heroLevel;
			this.Name = battlePowerRanking.name;
			this.Ranking = battlePowerRanking.ranking;
			this.CheeredCount = 0;
			this.Tradition = battlePowerRanking.tradition;
			
			this.CostumeId = battlePowerRanking.costumeId;
			this.CostumeVisible = battlePowerRanking.costumeVisible;
			this.MountTier = battlePowerRanking.mountTier;
			this.EquippedGear = new List<PDRankingEquippedGear>();
			this.EquippedGear.Clear();
			this.EquippedGear = rankingGearList;
		}
		
		public RankingInfo( PDLevelRanking levelRanking, List<PDRankingEquippedGear> rankingGearList )
		{
			this.AccountHeroId = levelRanking.accountHeroId;
			this.Value = levelRanking.level;
			this.CharacterId = levelRanking.heroId;
			this.HeroLevel = levelRanking.heroLevel;
			this.Name = levelRanking.name;
			this.Ranking = levelRanking.ranking;
			this.CheeredCount = 0;
			this.Tradition = levelRanking.tradition;
			
			this.CostumeId = levelRanking.costumeId;
			this.CostumeVisible = levelRanking.costumeVisible;
			this.MountTier = levelRanking.mountTier;
			this.EquippedGear = new List<PDRankingEquippedGear>();
			this.EquippedGear.Clear();
			this.EquippedGear = rankingGearList;
		}
		
		public RankingInfo( PDGoldRanking goldRanking, List<PDRankingEquippedGear> rankingGearList )
		{
			this.AccountHeroId = goldRanking.accountHeroId;
			this.Value = goldRanking.gold;
			this.CharacterId = goldRanking.heroId;
			this.HeroLevel = goldRanking.heroLevel;
			this.Name = goldRanking.name;
			this.Ranking = goldRanking.ranking;
			this.CheeredCount = 0;
			this.Tradition = goldRanking.tradition;
			
			this.CostumeId = goldRanking.costumeId;
			this.CostumeVisible = goldRanking.costumeVisible;
			this.MountTier = goldRanking.mountTier;
			this.EquippedGear = new List<PDRankingEquippedGear>();
			this.EquippedGear.Clear();
			this.EquippedGear = rankingGearList;
		}
		
		public RankingInfo( PDFieldOfHonorRanking fieldOfHonorRanking, List<PDRankingEquippedGear> rankingGearList )
		{
			this.AccountHeroId = fieldOfHonorRanking.accountHeroId;
			this.Value = fieldOfHonorRanking.battlePower;
			this.CharacterId = fieldOfHonorRanking.heroId;
			this.HeroLevel = fieldOfHonorRanking.heroLevel;
			this.Name = fieldOfHonorRanking.name;
			this.Ranking = fieldOfHonorRanking.ranking;
			this.CheeredCount = 0;
			this.Tradition = fieldOfHonorRanking.tradition;
			
			this.CostumeId = fieldOfHonorRanking.costumeId;
			this.CostumeVisible = fieldOfHonorRanking.costumeVisible;
			this.MountTier = fieldOfHonorRanking.mountTier;
			this.EquippedGear = new List<PDRankingEquippedGear>();
			this.EquippedGear.Clear();
			this.EquippedGear = rankingGearList;
		}
		
		public RankingInfo( PDAbyssTowerRanking abyssTowerRanking, List<PDRankingEquippedGear> rankingGearList )
		{
			this.AccountHeroId = abyssTowerRanking.accountHeroId;
			this.Value = abyssTowerRanking.floor;
			this.CharacterId = abyssTowerRanking.heroId;
			this.HeroLevel = abyssTowerRanking.heroLevel;
			this.Name = abyssTowerRanking.name;
			this.Ranking = abyssTowerRanking.ranking;
			this.CheeredCount = 0;
			this.Tradition = abyssTowerRanking.tradition;
			
			this.CostumeId = abyssTowerRanking.costumeId;
			this.CostumeVisible = abyssTowerRanking.costumeVisible;
			this.MountTier = abyssTowerRanking.mountTier;
			this.EquippedGear = new List<PDRankingEquippedGear>();
			this.EquippedGear.Clear();
			this.EquippedGear = rankingGearList;
		}
	}
	
	/// <summary>
	/// Cached handles to one card's children. rankIndex holds the 1-based ranking shown on the
	/// card, or 0 while the card is free. The child lookups require the prefab to contain
	/// TextRanking, TextName, TextValue and Dim children and a Button.
	/// </summary>
	private class CardPool
	{
		public bool isActive;
		public Transform trnf;
		public Button button;
		public Text ranking;
		public Text name;
		public Text value;
		public int rankIndex;
		public GameObject dim;

		/// <summary>
		/// The card's RectTransform is reset to zero position, no rotation and unit scale after
		/// reparenting, so AssembleRankingCard alone decides where it sits. The card starts hidden
		/// and free.
		/// </summary>
		public CardPool( GameObject obj, Transform parent, int nIndex, PopupRankingControl rankingCtrl )
		{
			this.isActive = false;
			trnf = obj.transform;
			trnf.SetParent( parent );
			obj.name = "RankingCard" + nIndex;
			rankIndex = 0;
			ranking = trnf.Find( "TextRanking" ).GetComponent<Text>();
			name = trnf.Find( "TextName" ).GetComponent<Text>();
			value = trnf.Find( "TextValue" ).GetComponent<Text>();
			dim = trnf.Find( "Dim" ).gameObject;
			button = obj.GetComponent<Button>();
			dim.SetActive( false );
			
			obj.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			obj.GetComponent<RectTransform>().rotation = Quaternion.Euler( Vector3.zero );
			obj.GetComponent<RectTransform>().localScale = Vector3.one;
			obj.SetActive( false );
		}
	}

	private GameObject m_gmObjRankingItemPref;
	
	private int m_nCurrentLevel;
	
	/// <summary>
	/// Board currently shown, 0 to 4, or -1 before any toggle has been turned on. The -1 start lets
	/// the first EntryAction pass the same-index guard in OnChangeLeftToggleValue.
	/// </summary>
	private int m_nDisplayIndex = -1;
	
	private Transform m_trnfCharacterBox;
	
	private Transform m_trnfLastSelectedModel;
	
	/// <summary>
	/// Zero-based position in m_rankingInfoList of the selected entry, or -1 when none is selected.
	/// The cheer and inquiry paths return early on -1.
	/// </summary>
	private int m_nSelectedRankingIndex = -1;
	
	/// <summary>
	/// Holds the current board's entries sorted by ascending Ranking. Card code reads ranking i
	/// from position i-1, so it relies on the rankings being 1, 2, 3 and so on without gaps.
	/// </summary>
	private List<RankingInfo> m_rankingInfoList = new List<RankingInfo>();
	
	/// <summary>
	/// Card whose Dim overlay is on. It is cleared when that card is freed.
	/// </summary>
	private CardPool _oldSelectCard;
	
	/// <summary>
	/// The window is held as 1-based inclusive ranks. m_nHideTop and m_nHideBottom are the ranks
	/// that have cards now, m_nNewHideTop and m_nNewHideBottom are the target range worked out by
	/// SetNewRanking, and m_nCurrentBottom is the last rank reaching into the viewport.
	/// </summary>
	private int m_nCurrentBottom;
	private int m_nHideTop;
	private int m_nHideBottom;
	private int m_nNewHideTop;
	private int m_nNewHideBottom;
	
	/// <summary>
	/// While true, SetNewRanking, ClearRankingCardList and AssembleRankingCardList take their
	/// full-rebuild paths. AssembleRankingCardList resets it to false.
	/// </summary>
	private bool m_bDisplayChange = false;
	
	/// <summary>
	/// InitTransform must run first, because the other Init methods look things up under m_trnfBg
	/// and m_trnfSections.
	/// </summary>
	void Awake()
	{
		InitTransform();
		InitString();
		InitToggle();
		InitButton();
	}
	
	private void InitTransform()
	{
		m_trnfBg = transform.Find("PopupBackground");
		m_trnfSections[0] = m_trnfBg.Find("Section0");
		m_trnfSections[1] = m_trnfBg.Find("Section1");
		m_trnfSections[2] = m_trnfBg.Find("Section2");
		
		m_trnfContent = m_trnfSections[0].Find("ScrollView/Viewport/Content");
		m_rtrnfContent = m_trnfContent.GetComponent<RectTransform>();
		
		m_trnfCharacterBox = m_trnfBg.Find("CharacterModel");
		
		// The card prefab comes from an asset bundle. All pooled cards, including ones created
		// later, are cloned from it.
		m_gmObjRankingItemPref = Config.instance.LoadBundleAsset<GameObject>( "gui_ranking", "RankingCard" );
		
		m_scrollBar = m_trnfSections[ 0 ].Find( "ScrollView/Scrollbar" ).GetComponent<Scrollbar>();
			
		m_cardPool = new List<CardPool>();
		// Creates three pages of cards up front (8 × 3 = 24), which matches the widest window
		// SetNewRanking can produce: 16 ranks above the viewport bottom and 8 below it.
		for( int i = 0; i < m_nCardsPerPage * 3; ++i )
		{
			m_cardPool.Add( new CardPool( Instantiate(m_gmObjRankingItemPref) as GameObject, m_trnfContent, i, this ) );
		}
	}
	
	private void InitString()
	{
		m_trnfBg.Find( "ImageTitle/Text" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_NAME_001" ];
		
		Transform trnfToggles = m_trnfBg.Find( "Toggles" );
		trnfToggles.Find( "Toggle0/Label" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_BTN_001" ];
		trnfToggles.Find( "Toggle1/Label" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_BTN_002" ];
		trnfToggles.Find( "Toggle2/Label" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_BTN_003" ];
		trnfToggles.Find( "Toggle3/Label" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_BTN_004" ];
		trnfToggles.Find( "Toggle4/Label" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_BTN_005" ];
		
		
		m_trnfSections[ 0 ].Find( "ImageBanner/TextRank" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_TXT_001" ];
		m_trnfSections[ 0 ].Find( "ImageBanner/TextCharacter" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_TXT_002" ];
		m_trnfSections[ 0 ].Find( "TextNoRanking" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_TXT_040" ];		
		
		
		m_trnfSections[ 1 ].Find( "ButtonInquiry/Text" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_BTN_006" ];

		
		m_trnfSections[ 2 ].Find( "TextRank" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_TXT_004" ];
		m_trnfSections[ 2 ].Find( "Text1" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_TXT_041" ];
		
		m_trnfBg.Find( "ImageTextBg/TextCheer" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_TXT_006" ];
		// The cheer counter shows today's count against k_MaxCheerCount. UpdateCheer rewrites it
		// after each successful cheer.
		m_trnfBg.Find( "ImageTextBg/TextCount" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A12_TXT_007" ], Config.instance.SelectedPlayCharacter.GetCheerCount(), k_MaxCheerCount );
		m_trnfBg.Find( "ButtonCheer/Text" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_BTN_007" ];
	}
	
	private void InitToggle()
	{
		Transform trnfToggles = m_trnfBg.Find( "Toggles" );
		// Unity's Toggle raises onValueChanged only when the value actually changes. Inside a
		// toggle group, switching boards therefore fires "off" for the old toggle and "on" for the
		// new one, and each call restyles its own label.
		trnfToggles.GetChild( 0 ).GetComponent<Toggle>().onValueChanged.AddListener( (bool value) => { if( value ) OnChangeLeftToggleValue( 0 ); else OffChangeLeftToggleValue( 0 ); } );
		trnfToggles.GetChild( 1 ).GetComponent<Toggle>().onValueChanged.AddListener( (bool value) => { if( value ) OnChangeLeftToggleValue( 1 ); else OffChangeLeftToggleValue( 1 ); } );
		trnfToggles.GetChild( 2 ).GetComponent<Toggle>().onValueChanged.AddListener( (bool value) => { if( value ) OnChangeLeftToggleValue( 2 ); else OffChangeLeftToggleValue( 2 ); } );
		trnfToggles.GetChild( 3 ).GetComponent<Toggle>().onValueChanged.AddListener( (bool value) => { if( value ) OnChangeLeftToggleValue( 3 ); else OffChangeLeftToggleValue( 3 ); } );
		trnfToggles.GetChild( 4 ).GetComponent<Toggle>().onValueChanged.AddListener( (bool value) => { if( value ) OnChangeLeftToggleValue( 4 ); else OffChangeLeftToggleValue( 4 ); } );
		
		// Replaces any EventTrigger entries on each toggle with a click sound.
		InsertSoundEvent( trnfToggles.GetChild( 0 ), 1 );
		InsertSoundEvent( trnfToggles.GetChild( 1 ), 1 );
		InsertSoundEvent( trnfToggles.GetChild( 2 ), 1 );
		InsertSoundEvent( trnfToggles.GetChild( 3 ), 1 );
		InsertSoundEvent( trnfToggles.GetChild( 4 ), 1 );
	}
	
	private void InitButton()
	{
		m_trnfBg.Find( "ButtonCheer" ).GetComponent<Button>().onClick.RemoveAllListeners();
		// The single cheer button is routed by board: on board 3 the request names a ranking
		// position, and on all other boards it names a hero id.
		m_trnfBg.Find( "ButtonCheer" ).GetComponent<Button>().onClick.AddListener( () => { if( m_nDisplayIndex == 3 ) SendFieldOfHonorRankingCheer(); else SendCheer(); } );
		
		m_trnfSections[ 1 ].Find( "ButtonInquiry" ).GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfSections[ 1 ].Find( "ButtonInquiry" ).GetComponent<Button>().onClick.AddListener( () => { InquiryRanker(); } );
		
		InsertSoundEvent( m_trnfBg.Find( "ButtonCheer" ), 1 );
		InsertSoundEvent( m_trnfSections[ 1 ].Find( "ButtonInquiry" ), 1 );
	}
	
	/// <summary>
	/// The countdown coroutine starts here and runs until OnDestroy stops all coroutines.
	/// </summary>
	private void Start()
	{
		StartCoroutine( StartDisplayRemainTime() );
	}
	
	void OnDestroy()
	{
		this.StopAllCoroutines();
	}
	
	/// <summary>
	/// Once a second it shows the time left until the next server midnight and re-requests the
	/// current board when the server date rolls over. Example: at 22:15:30 the target is 00:00 the
	/// next day, ts is 1:44:30, and the text gets "01" and "44". TotalHours is used for the hours
	/// so the value never wraps.
	/// </summary>
	IEnumerator StartDisplayRemainTime()
	{
		DateTime dtOpen = Config.instance.GameConfig.GetCurrentServerTime().Date;
		while(true)
		{
			DateTime dtCur = Config.instance.GameConfig.GetCurrentServerTime();
			DateTime dtTo = dtCur.AddDays(1).Date;
			
			TimeSpan ts = dtTo - dtCur;
			
			m_trnfSections[ 2 ].Find( "Text1/TextTime" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A12_TXT_042" ], ((int)ts.TotalHours).ToString("00"), ts.Minutes.ToString("00") );
			
			// dtOpen holds the server date last seen. When the date changes, the board shown is
			// requested again (nothing is sent while m_nDisplayIndex is -1), and dtOpen moves to
			// the new date so the refresh happens once per day.
			if(dtOpen.Date != dtCur.Date)
			{
				UpdateDisplay();
				dtOpen = Config.instance.GameConfig.GetCurrentServerTime().Date;
			}
			
			yield return new WaitForSeconds(1f);
		}
	}
	
	/// <summary>
	/// Opens the popup on board 0. It also starts the per-frame UpdateRanking coroutine that keeps
	/// the card window in step with scrolling.
	/// </summary>
	public void EntryAction()
	{
		m_trnfBg.Find( "Toggles/Toggle0" ).GetComponent<Toggle>().isOn = true;
		
		StartCoroutine( UpdateRanking() );
	}

	/// <summary>
	/// Restyles the label and records the new index before sending the request. The later Update
	/// response calls ChangeDisplay with m_nDisplayIndex, so the banner text follows the index
	/// stored here. Reselecting the board already shown sends nothing.
	/// </summary>
	public void OnChangeLeftToggleValue(int nDisplayIndex)
	{
		if( m_nDisplayIndex == nDisplayIndex )
			return;
		
		var toggle = m_trnfBg.Find( "Toggles/Toggle" + nDisplayIndex ).GetComponent<Toggle>();
		ChangeToggleLabel( toggle );
		
		m_nDisplayIndex = nDisplayIndex;
		
		switch( nDisplayIndex )
		{
		case 0:
			SendBattlePowerRanking();
			break;
		case 1:
			SendLevelRanking();
			break;
		case 2:
			SendGoldRanking();
			break;
		case 3:
			SendFieldOfHonorRanking();
			break;
		case 4:
			SendAbyssTowerRanking();
			break;
		}
	}
	
	/// <summary>
	/// Only restyles the label of a toggle being turned off; no request is sent.
	/// </summary>
	public void OffChangeLeftToggleValue(int nDisplayIndex)
	{
		var toggle = m_trnfBg.Find( "Toggles/Toggle" + nDisplayIndex ).GetComponent<Toggle>();
		ChangeToggleLabel( toggle );
	}
	
	/// <summary>
	/// The label style depends on toggle.isOn read at call time: 33-point text with its Outline on
	/// when on, 30-point text without the Outline when off. Both the font size and the resize
	/// maximum are set so best-fit text cannot grow past them.
	/// </summary>
	private void ChangeToggleLabel( Toggle toggle )
	{
		Text ToggleLabel = toggle.transform.Find( "Label" ).GetComponent<Text>();
		if( toggle.isOn )
		{
			ToggleLabel.fontSize = 33;
			ToggleLabel.resizeTextMaxSize = 33;
			ToggleLabel.color = new Color32( 109, 60, 30, 255 );
			ToggleLabel.GetComponent<Outline>().enabled = true;
		}
		else
		{
			ToggleLabel.fontSize = 30;
			ToggleLabel.resizeTextMaxSize = 30;
			ToggleLabel.color = new Color32( 219, 167, 113, 255 );
			ToggleLabel.GetComponent<Outline>().enabled = false;
		}
	}
	
	/// <summary>
	/// Called after each board response, once m_rankingInfoList has been rebuilt. It sets the
	/// value-column header for the board, sizes the scroll content for all entries, scrolls back to
	/// the top and rebuilds every card from rank 1.
	/// </summary>
	private void ChangeDisplay( int nIndex )
	{
		switch( nIndex )
		{
		case 0:
			m_trnfSections[ 0 ].Find( "ImageBanner/TextBP" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_TXT_003" ];
			break;
		case 1:
			m_trnfSections[ 0 ].Find( "ImageBanner/TextBP" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_TXT_010" ];
			break;
		case 2:
			m_trnfSections[ 0 ].Find( "ImageBanner/TextBP" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_TXT_017" ];
			break;
		case 3:
			m_trnfSections[ 0 ].Find( "ImageBanner/TextBP" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_TXT_024" ];
			break;
		case 4:
			m_trnfSections[ 0 ].Find( "ImageBanner/TextBP" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_TXT_031" ];
			break;
		}

		// These values are set before the rebuild. The rebuild below then overwrites both from
		// m_nNewHideTop and m_nNewHideBottom.
		m_nHideTop = m_rankingInfoList.Count == 0 ? 0 : 1;
		m_nHideBottom = m_rankingInfoList.Count > 16 ? 16 : m_rankingInfoList.Count;
		
		// Height is one 92-unit first row plus 97 units for each further row. Example: 20 entries
		// give 92 + 19 × 97 = 1935.
		m_rtrnfContent.sizeDelta = new Vector2( 856, 92 + (m_rankingInfoList.Count - 1) * (85 + 12) );
		m_rtrnfContent.anchoredPosition3D = Vector3.zero;
		
		// Setting the flag sends the three steps below down their full-rebuild paths, and
		// AssembleRankingCardList clears it again.
		m_bDisplayChange = true;
		m_scrollBar.value = 1f;
		
		if( m_bDisplayChange ) 
		{
			SetNewRanking();
			ClearRankingCardList();
			AssembleRankingCardList();
			m_nHideBottom = m_nNewHideBottom;
			m_nHideTop = m_nNewHideTop;
		}
	}
	
	/// <summary>
	/// Sends the request for whichever board is shown. The countdown coroutine calls it at each
	/// server-day change, and it does nothing while no board has been chosen.
	/// </summary>
	private void UpdateDisplay()
	{
		switch( m_nDisplayIndex )
		{
		case 0:
			SendBattlePowerRanking();
			break;
		case 1:
			SendLevelRanking();
			break;
		case 2:
			SendGoldRanking();
			break;
		case 3:
			SendFieldOfHonorRanking();
			break;
		case 4:
			SendAbyssTowerRanking();
			break;
		}
	}
	
	/// <summary>
	/// Started by EntryAction. It checks the scroll window once per frame for as long as the object
	/// lives.
	/// </summary>
	IEnumerator UpdateRanking()
	{
		while(true)
		{
			UpdateRankingCard();
			
			yield return null;
		}
	}
	
	private void UpdateRankingCard()
	{
		// The last visible rank is ceil((content y + 700) / 97). Example: content y = 300 gives
		// 1000 / 97 ≈ 10.3, so rank 11. When that matches m_nCurrentBottom the window has not
		// moved and nothing is rebuilt.
		if( m_nCurrentBottom == Convert.ToInt32(Math.Ceiling(Convert.ToDouble((m_rtrnfContent.anchoredPosition3D.y + ViewportHeight) / (85 + 12))) ) )
			return;

		// The order matters. The target window is worked out first, cards outside it are freed
		// next so they can be reused, the missing ranks are filled after that, and only then does
		// the stored window become the target.
		SetNewRanking();
		ClearRankingCardList();
		AssembleRankingCardList();
		m_nHideBottom = m_nNewHideBottom;
		m_nHideTop = m_nNewHideTop;
	}
	
	/// <summary>
	/// Works out the target window of ranks from the list size and the scroll position. Example
	/// with 50 entries: at content y 300 the bottom rank is 11, the top is 1 (11 ≤ 16) and the
	/// bottom is 19. At content y 1500 the bottom rank is ceil(2200 / 97) = 23, the top is 23 - 16
	/// + 1 = 8 and the bottom is 31.
	/// </summary>
	private void SetNewRanking()
	{
		int nSize = m_rankingInfoList.Count;
			
		// After a board change the window starts at rank 1 whatever the scroll position, covering
		// up to two pages: 16 ranks, or fewer for short lists.
		if( m_bDisplayChange )
		{
			m_nNewHideTop = 1;
			if( nSize <= m_nCardsPerPage )
			{
				m_nNewHideBottom = m_nCurrentBottom = nSize;
			}
			else
			{
				m_nCurrentBottom = m_nCardsPerPage;
				m_nNewHideBottom = ( nSize <= m_nCardsPerPage * 2 ) ? nSize : m_nCardsPerPage * 2;
			}
		}
		else if( nSize <= m_nCardsPerPage * 2 )
		{
			// Lists of 16 or fewer entries always keep every rank in the window, so scrolling
			// never frees or adds cards for them.
			m_nNewHideTop = 1;
			m_nNewHideBottom = nSize;
			if(nSize <= m_nCardsPerPage)
			{
				m_nCurrentBottom = nSize;
			}
			else
			{
				m_nCurrentBottom = m_nCardsPerPage;
			}
		}
		else
		{
			// For long lists the same viewport formula as UpdateRankingCard is used, clamped to
			// the list size so the window never points past the last entry.
			m_nCurrentBottom = Convert.ToInt32(Math.Ceiling(Convert.ToDouble((m_rtrnfContent.anchoredPosition3D.y + ViewportHeight) / (85 + 12))));
			
			if(m_nCurrentBottom >= nSize)
			{
				m_nCurrentBottom = nSize;
			}

			// Keeps up to two pages of ranks above the viewport bottom; the top never drops below
			// rank 1.
			if(m_nCurrentBottom <= m_nCardsPerPage * 2)
			{
				m_nNewHideTop = 1;
			}
			else
			{
				m_nNewHideTop = m_nCurrentBottom - m_nCardsPerPage * 2 + 1;
			}

			
			// Keeps one page of ranks below the viewport bottom, clamped to the list size.
			if(m_nCurrentBottom + m_nCardsPerPage >= nSize)
			{
				m_nNewHideBottom = nSize;
			}
			else
			{
				m_nNewHideBottom = m_nCurrentBottom + m_nCardsPerPage;
			}
		}
	}
	
	/// <summary>
	/// After a board change every card is freed. Otherwise only active cards whose rank falls
	/// outside the new window are freed, and the cards still inside it are left as they are.
	/// </summary>
	private void ClearRankingCardList()
	{
		if( m_bDisplayChange )
		{
			ClearRankingCardListAll();
		}
		else
		{
			for( int i = 0 ;  i < m_cardPool.Count ; ++i )
			{
				if( !m_cardPool[ i ].isActive )
					continue;
				
				// Free cards carry rankIndex 0 and are skipped by the isActive check above, so
				// only cards that really show a rank are compared against the window.
				if( m_cardPool[ i ].rankIndex < m_nNewHideTop || m_cardPool[ i ].rankIndex > m_nNewHideBottom )
					OffRankingCard( m_cardPool[ i ] );
			}
		}
	}
	
	private void ClearRankingCardListAll()
	{
		for( int i = 0 ;  i < m_cardPool.Count ; ++i )
		{
			if( !m_cardPool[ i ].isActive )
				continue;
				
			OffRankingCard( m_cardPool[ i ] );
		}
	}
	
	/// <summary>
	/// Fills the target window with cards. After a board change it fills every rank and selects
	/// rank 1. When scrolling up or down it adds only the ranks that just entered the window. When
	/// the window jumped by more than a page it frees everything and refills the whole range
	/// instead. Each fill takes the first free card in the pool or creates and appends a new one.
	/// </summary>
	private void AssembleRankingCardList()
	{
		// The empty-board message shows exactly when the list has no entries.
		m_trnfSections[ 0 ].Find( "TextNoRanking" ).gameObject.SetActive( m_rankingInfoList.Count == 0 );
		
		CardPool StartCard = null;
		
		if( m_bDisplayChange ) 
		{
			// The selection is reset before the rebuild so AssembleRankingCard does not dim any
			// card of the new board. The reset also keeps the SelectRankingCard call below from
			// returning at its same-index guard.
			m_nSelectedRankingIndex = -1;
			for(int i = m_nNewHideTop; i <= m_nNewHideBottom; ++i)
			{
				CardPool pool = null;
				for(int j = 0; j < m_cardPool.Count; ++j) 
				{
					if( !m_cardPool[ j ].isActive )
					{
						pool = m_cardPool[ j ];
						break;
					}
				}

				if( pool == null )
				{
					pool = new CardPool( Instantiate(m_gmObjRankingItemPref) as GameObject, m_trnfContent, m_cardPool.Count, this );
					m_cardPool.Add( pool );
				}

				// Ranking i is read from list position i-1, which relies on the sorted list
				// holding consecutive rankings that start at 1.
				AssembleRankingCard(m_rankingInfoList[i - 1], pool);
				
				if(m_nNewHideTop == i)
				{
					StartCard = pool;
				}
			}
			
			// Selects list position 0 and passes the card built for the window top, which is rank
			// 1 on this path. For an empty board the loop does not run and SelectRankingCard
			// returns at its empty-list check.
			SelectRankingCard( 0, StartCard );
			
			m_bDisplayChange = false;
		}
		else if(m_nHideTop > m_nNewHideTop)
		{
			// A jump of more than one page is redrawn in full. Smaller moves add only ranks newTop
			// through oldTop-1, because ClearRankingCardList has already freed the ranks that left
			// at the bottom.
			if((m_nHideTop - m_nNewHideTop) > m_nCardsPerPage)
			{
				ClearRankingCardListAll();
					
				for( int i = m_nNewHideTop; i <= m_nNewHideBottom; ++i )
				{			
					CardPool pool = null;
					for( int j = 0 ; j < m_cardPool.Count ; ++j ) 
					{
						if( !m_cardPool[ j ].isActive )
						{
							pool = m_cardPool[ j ];
							break;
						}
					}
	
					if( pool == null )
					{
						pool = new CardPool( Instantiate(m_gmObjRankingItemPref) as GameObject, m_trnfContent, m_cardPool.Count, this );
						m_cardPool.Add( pool );
					}
					AssembleRankingCard( m_rankingInfoList[ i - 1 ], pool );	
				}
			}
			else
			{
				for( int i = m_nNewHideTop ; i < m_nHideTop ; ++i )
				{
					CardPool pool = null;
					for( int j  = 0 ; j  < m_cardPool.Count ; ++j  )
					{
						if( !m_cardPool[ j ].isActive )
						{
							pool = m_cardPool[ j ];
							break;
						}
					}
	
					if( pool == null )
					{
						pool = new CardPool( Instantiate(m_gmObjRankingItemPref) as GameObject, m_trnfContent, m_cardPool.Count, this );
						m_cardPool.Add( pool );
					}
					
					AssembleRankingCard( m_rankingInfoList[ i - 1 ], pool );									
				}
			}
		}
		else if(m_nNewHideBottom > m_nHideBottom)
		{
			// The same rule applies when scrolling down: a jump of more than a page is rebuilt in
			// full, and otherwise only ranks oldBottom+1 through newBottom are added.
			if((m_nNewHideBottom - m_nHideBottom) > m_nCardsPerPage)
			{
				ClearRankingCardListAll();
					
				for( int i = m_nNewHideTop ; i <= m_nNewHideBottom ; ++i )
				{
					CardPool pool = null;
					for( int j = 0 ; j < m_cardPool.Count ; ++j ) 
					{
						if( !m_cardPool[ j ].isActive )
						{
							pool = m_cardPool[ j ];
							break;
						}
					}
				
					if( pool == null )
					{
						pool = new CardPool( Instantiate(m_gmObjRankingItemPref) as GameObject, m_trnfContent, m_cardPool.Count, this );
						m_cardPool.Add( pool );
					}
				
					AssembleRankingCard( m_rankingInfoList[ i - 1 ], pool );									
				}
			}
			else
			{
				for( int i = m_nHideBottom + 1 ; i <= m_nNewHideBottom ; ++i )
				{
					CardPool pool = null;
					for( int j = 0 ; j < m_cardPool.Count ; ++j ) 
					{
						if( !m_cardPool[ j ].isActive )
						{
							pool = m_cardPool[ j ];
							break;
						}
					}

					if( pool == null )
					{
						pool = new CardPool( Instantiate(m_gmObjRankingItemPref) as GameObject, m_trnfContent, m_cardPool.Count, this );
						m_cardPool.Add( pool );
					}
					
					AssembleRankingCard( m_rankingInfoList[ i - 1 ], pool );									
				}
			}
		}
	}
	
	/// <summary>
	/// Returns a card to the pool. If the card held the selection, its dim is removed and the card
	/// is forgotten. The selected index itself is kept, so AssembleRankingCard dims the card again
	/// if that rank scrolls back into the window.
	/// </summary>
	private void OffRankingCard( CardPool cardPool )
	{
		cardPool.isActive = false;
		cardPool.trnf.gameObject.SetActive( false );
		cardPool.rankIndex = 0;

		if(_oldSelectCard != null && _oldSelectCard == cardPool)
		{
			cardPool.dim.SetActive( false );
			_oldSelectCard = null;
		}
	}
	
	/// <summary>
	/// Binds one entry to a card and shows it at its fixed row. The click listener is replaced
	/// rather than added to, because pooled cards are bound again many times.
	/// </summary>
	private void AssembleRankingCard( RankingInfo rankingInfo, CardPool cardPool)
	{
		cardPool.rankIndex = rankingInfo.Ranking;
		cardPool.isActive = true;
		cardPool.name.text = rankingInfo.Name;
		cardPool.value.text = rankingInfo.Value.ToString();
		cardPool.ranking.text = rankingInfo.Ranking.ToString();
		cardPool.button.onClick.RemoveAllListeners();
		// The lambda captures this entry's ranking and this card, so a click selects list position
		// Ranking - 1 even if the card is later reused for another rank.
		cardPool.button.onClick.AddListener(() => { SelectRankingCard(rankingInfo.Ranking - 1 , cardPool); PlaySound( "BTN" ); });
		// Rows sit 97 units apart, starting 46 units below the content top. Example: rank 1 is at
		// y = -46 and rank 3 at -46 - 194 = -240.
		cardPool.trnf.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3( 422, -46 + (-97 * (rankingInfo.Ranking - 1)), 0 );
		cardPool.trnf.gameObject.SetActive(true);
		
		// Dims the card again when the selected entry scrolls back into the window after its card
		// was freed.
		if( m_nSelectedRankingIndex == rankingInfo.Ranking - 1 )
		{
			_oldSelectCard = cardPool;
			cardPool.dim.SetActive( true );
			
		}
	}
	
	/// <summary>
	/// Moves the dim overlay to the given card, asks the host for that hero's cheer count and
	/// replaces the 3D model. The call does nothing on an empty board or when that entry is already
	/// selected.
	/// </summary>
	private void SelectRankingCard( int nSelectIndex, CardPool card )
	{
		if( m_rankingInfoList.Count <= 0 )
			return;
			
		if( m_nSelectedRankingIndex == nSelectIndex )
			return;

		card.dim.SetActive( true );

		if( _oldSelectCard != null )
		{
			_oldSelectCard.dim.SetActive( false );
		}
		_oldSelectCard = card;
		
		// The cheer-count request is raised before m_nSelectedRankingIndex is updated.
		// UpdateAccountHeroCheerCount writes into whatever entry is selected when its reply
		// arrives.
		SendAccountHeroCheerCount( m_rankingInfoList[ nSelectIndex ].AccountHeroId );
		m_nSelectedRankingIndex = nSelectIndex;
		DisplayModel( m_rankingInfoList[ nSelectIndex ] );
	}
	
	/// <summary>
	/// Opens details for the selected ranker. Choosing the player's own hero shows a toast instead.
	/// The model camera is turned off before the event is raised; RevivalRankingCamera turns it
	/// back on.
	/// </summary>
	private void InquiryRanker()
	{
		if( m_nSelectedRankingIndex < 0 )
			return;
		
		if(m_rankingInfoList[ m_nSelectedRankingIndex ].AccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId)
		{
			ToastingEvent( Config.instance.Dic[ "A22_TXT_038" ], 1, ToastPosition.Center );
			return;
		}
		
		SleepRankingCamera();
		InquiryRankerEvent( m_rankingInfoList[ m_nSelectedRankingIndex ].AccountHeroId );
	}

	/// <summary>
	/// Turning Toggle3 on runs the normal toggle handler, which switches to board 3 and sends its
	/// request.
	/// </summary>
	public void DirectGoFieldOfHonorRanking()
	{
		m_trnfBg.Find( "Toggles/Toggle3" ).GetComponent<Toggle>().isOn = true;
	}
	
	private void SleepRankingCamera()
	{
		m_trnfCharacterBox.Find( "Camera" ).gameObject.SetActive( false );
	}
	
	public void RevivalRankingCamera()
	{
		m_trnfCharacterBox.Find( "Camera" ).gameObject.SetActive( true );
	}
	
	/// <summary>
	/// Builds the selected hero's model under the character box. The prefab path uses a two-digit
	/// character id: id 3 loads "Characters/Player03". The new model is set up first and the
	/// previous one destroyed afterwards, so only the latest selection stays in the scene.
	/// </summary>
	private void DisplayModel(RankingInfo rankingInfo )
	{
		m_trnfCharacterBox.gameObject.SetActive( true );
		
		Camera cCharacterCamera = m_trnfCharacterBox.Find( "Camera" ).GetComponent<Camera>();
		Transform Character = Resources.Load<GameObject>("Characters/Player" + rankingInfo.CharacterId.ToString("D2")).transform;
		Transform InstModel = Instantiate(Character, Vector3.zero, Quaternion.identity) as Transform;
		
		cCharacterCamera.transform.localPosition = new Vector3( 0f, 0f, 0f );
		cCharacterCamera.transform.localEulerAngles = new Vector3( 0f, 0f, 0f );
		cCharacterCamera.rect = new Rect( 0.1f, 0.10f, 1.45f, 1f );
		cCharacterCamera.orthographicSize = 2;

		InstModel.SetParent( m_trnfCharacterBox );
		InstModel.localEulerAngles = new Vector3( 0, 180, 0 );
		InstModel.localPosition = new Vector3( 2.05f, -1.15f, 10f );
		InstModel.localScale = new Vector3( 1f, 1f, 1f );

		var switchEquip = InstModel.GetComponent<SwitchEquipment>();
		// The mount is set up with the entry's MountTier in every case, whether or not a costume
		// is shown.
		switchEquip.SetBroom( false, rankingInfo.MountTier );
		

		// With a visible costume, only the gear applied by ChangeWeapon is shown under the
		// costume. Otherwise the model is reset, its costume removed, and every gear entry applied
		// with its slot, gear id and enchant level.
		if( rankingInfo.CostumeId > 0 && rankingInfo.CostumeVisible )
		{
			switchEquip.SetCharacterIdx( rankingInfo.CharacterId );
			ChangeWeapon( switchEquip, rankingInfo.EquippedGear );
			switchEquip.SetCostume( rankingInfo.CostumeId, null );
		}
		else
		{
			switchEquip.Init( rankingInfo.CharacterId );
			switchEquip.RemoveCostume();
			for( int i = 0 ; i < rankingInfo.EquippedGear.Count ; ++i )
			{
				InstModel.GetComponent<SwitchEquipment>().ChangeEquipment( rankingInfo.EquippedGear[ i ].slotId, rankingInfo.EquippedGear[ i ].gearId, rankingInfo.EquippedGear[ i ].enchantLevel );
			}
		}
		
		if( m_trnfLastSelectedModel != null )
			DestroyImmediate( m_trnfLastSelectedModel.gameObject );

		m_trnfLastSelectedModel = InstModel;
	}
	
	/// <summary>
	/// Replaces all EventTrigger entries on the target with one click entry: type 1 plays "BTN" and
	/// type 2 plays "CHK". Any other type adds an entry with no listener. The target must already
	/// carry an EventTrigger component.
	/// </summary>
	private void InsertSoundEvent( Transform trnf, int nType )
	{
		var entryPointerUp = new EventTrigger.Entry();
		entryPointerUp.callback.RemoveAllListeners();
		entryPointerUp.eventID = EventTriggerType.PointerClick;
		switch( nType )
		{
		case 1:
			entryPointerUp.callback.AddListener( (data) => { PlayButtonSound( data ); } );
			break;
		case 2:
			entryPointerUp.callback.AddListener( (data) => { PlayToggleSound( data ); } );
			break;
		}
		trnf.GetComponent<EventTrigger>().triggers.Clear();		
		trnf.GetComponent<EventTrigger>().triggers.Add (entryPointerUp);
	}
	
	private void PlayButtonSound(BaseEventData data)
	{
		PlaySound( "BTN" );
	}
	
	private void PlayToggleSound(BaseEventData data)
	{
		PlaySound( "CHK" );
	}
	
	#region SERVER COMMUNICATE
	
	private void SendBattlePowerRanking()
	{
		SendBattlePowerRankingEvent();
	}
	
	/// <summary>
	/// Turns the response into sorted entries, giving each one only the gear rows whose
	/// accountHeroId matches it, then redraws the list and the player's own rank line. The other
	/// four Update methods follow the same steps for their boards.
	/// </summary>
	public void UpdateBattlePowerRanking( BattlePowerRankingsResponseBody responseBody )
	{
		PDBattlePowerRanking[] battlePowerRanking = responseBody.battlePowerRankings;
		List<PDRankingEquippedGear> rankingGearList = new List<PDRankingEquippedGear>();
		// Stays 101 when the player's hero is not among the returned entries, and the check after
		// ChangeDisplay chooses the rank text on that value.
		int nRanking = 101;
		rankingGearList.Clear();
		for(int i = 0; i < responseBody.rankingEquippedGear.Length; ++i)
		{
			rankingGearList.Add( responseBody.rankingEquippedGear[ i ] );
		}
		m_rankingInfoList.Clear();
		for(int i=0;i< battlePowerRanking.Length;++i)
		{
			int accountHeroId = battlePowerRanking[i].accountHeroId;
			RankingInfo rankingInfo = new RankingInfo( battlePowerRanking[ i ], rankingGearList.FindAll(gear => gear.accountHeroId == accountHeroId) );
			
			m_rankingInfoList.Add( rankingInfo );
			
			if(rankingInfo.AccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId)
			{
				nRanking = rankingInfo.Ranking;
			}
		}
		
		// Sorts by ascending Ranking so that list position i-1 holds ranking i, which the card
		// window and the click handlers rely on.
		m_rankingInfoList.Sort( (info1, info2) =>
		{
			if(info1.Ranking < info2.Ranking)
				return -1;
			else if(info1.Ranking == info2.Ranking)
					return 0;
			else
				return 1;
		});
		
		// m_nDisplayIndex, not the response type, picks the banner text, so it must already name
		// this board when the response arrives.
		ChangeDisplay(m_nDisplayIndex);
		
		// The first text is shown when the player is not ranked; otherwise the format string
		// receives the player's ranking.
		if( nRanking == 101 )
			m_trnfSections[ 2 ].Find( "TextRank/TextValue" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_TXT_039" ];
		else
			m_trnfSections[ 2 ].Find( "TextRank/TextValue" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A12_TXT_043" ], nRanking.ToString() );
	}
	
	private void SendLevelRanking()
	{
		SendLevelRankingEvent();
	}
	
	/// <summary>
	/// Same steps as UpdateBattlePowerRanking, with the hero level as each entry's Value.
	/// </summary>
	public void UpdateLevelRanking( LevelRankingsResponseBody responseBody )
	{
		PDLevelRanking[] levelRanking = responseBody.levelRankings;
		List<PDRankingEquippedGear> rankingGearList = new List<PDRankingEquippedGear>();
		int nRanking = 101;
		rankingGearList.Clear();
		
		for(int i = 0; i < responseBody.rankingEquippedGear.Length; ++i)
		{
			rankingGearList.Add( responseBody.rankingEquippedGear[ i ] );
		}
		
		m_rankingInfoList.Clear();
		
		for(int i=0;i< levelRanking.Length;++i)
		{
			int accountHeroId = levelRanking[i].accountHeroId;
			
			RankingInfo rankingInfo = new RankingInfo( levelRanking[ i ], rankingGearList.FindAll(gear => gear.accountHeroId == accountHeroId) );
			
			m_rankingInfoList.Add( rankingInfo );
			
			if(rankingInfo.AccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId)
			{
				nRanking = rankingInfo.Ranking;
			}
		}
		
		m_rankingInfoList.Sort( (info1, info2) =>
		{
			if(info1.Ranking < info2.Ranking)
				return -1;
			else if(info1.Ranking == info2.Ranking)
					return 0;
			else
				return 1;
		});
		
		ChangeDisplay(m_nDisplayIndex);
		
		if( nRanking == 101 )
			m_trnfSections[ 2 ].Find( "TextRank/TextValue" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_TXT_039" ];
		else
			m_trnfSections[ 2 ].Find( "TextRank/TextValue" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A12_TXT_043" ], nRanking.ToString() );
	}
	
	private void SendGoldRanking()
	{
		SendGoldRankingEvent();
	}
	
	/// <summary>
	/// Same steps as UpdateBattlePowerRanking, with gold as each entry's Value.
	/// </summary>
	public void UpdateGoldRanking( GoldRankingsResponseBody responseBody )
	{
		PDGoldRanking[] goldRanking = responseBody.goldRankings;
		List<PDRankingEquippedGear> rankingGearList = new List<PDRankingEquippedGear>();
		int nRanking = 101;
		rankingGearList.Clear();
		
		for(int i = 0; i < responseBody.rankingEquippedGear.Length; ++i)
		{
			rankingGearList.Add( responseBody.rankingEquippedGear[ i ] );
		}
		
		m_rankingInfoList.Clear();
		for(int i=0;i< goldRanking.Length;++i)
		{
			int accountHeroId = goldRanking[i].accountHeroId;
			RankingInfo rankingInfo = new RankingInfo( goldRanking[ i ], rankingGearList.FindAll(gear => gear.accountHeroId == accountHeroId) );
			
			m_rankingInfoList.Add( rankingInfo );
			
			if(rankingInfo.AccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId)
			{
				nRanking = rankingInfo.Ranking;
			}
		}
		
		m_rankingInfoList.Sort( (info1, info2) =>
		{
			if(info1.Ranking < info2.Ranking)
				return -1;
			else if(info1.Ranking == info2.Ranking)
					return 0;
			else
				return 1;
		});
		
		ChangeDisplay(m_nDisplayIndex);
		

		if( nRanking == 101 )
			m_trnfSections[ 2 ].Find( "TextRank/TextValue" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_TXT_039" ];
		else
			m_trnfSections[ 2 ].Find( "TextRank/TextValue" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A12_TXT_043" ], nRanking.ToString() );
	}
	
	private void SendFieldOfHonorRanking()
	{
		SendFieldOfHonorRankingEvent();
	}
	
	/// <summary>
	/// Same steps as UpdateBattlePowerRanking, but reads the gear from rankingEquippedGears and
	/// uses battle power as Value.
	/// </summary>
	public void UpdateFieldOfHonorRankings( FieldOfHonorRankingsResponseBody responseBody )
	{
		PDFieldOfHonorRanking[] fieldOfHonorRanking = responseBody.fieldOfHonorRankings;
		List<PDRankingEquippedGear> rankingGearList = new List<PDRankingEquippedGear>();
		int nRanking = 101;
		rankingGearList.Clear();
		
		for(int i = 0; i < responseBody.rankingEquippedGears.Length; ++i)
		{
			rankingGearList.Add( responseBody.rankingEquippedGears[ i ] );
		}
		
		m_rankingInfoList.Clear();
		for(int i=0;i< fieldOfHonorRanking.Length;++i)
		{
			int accountHeroId = fieldOfHonorRanking[i].accountHeroId;
			
			RankingInfo rankingInfo = new RankingInfo( fieldOfHonorRanking[ i ], rankingGearList.FindAll(gear => gear.accountHeroId == accountHeroId) );
			
			m_rankingInfoList.Add( rankingInfo );
			
			if(rankingInfo.AccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId)
			{
				nRanking = rankingInfo.Ranking;
			}
		}
		
		m_rankingInfoList.Sort( (info1, info2) =>
		{
			if(info1.Ranking < info2.Ranking)
				return -1;
			else if(info1.Ranking == info2.Ranking)
					return 0;
			else
				return 1;
		});
		
		ChangeDisplay(m_nDisplayIndex);
		
		if( nRanking == 101 )
			m_trnfSections[ 2 ].Find( "TextRank/TextValue" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_TXT_039" ];
		else
			m_trnfSections[ 2 ].Find( "TextRank/TextValue" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A12_TXT_043" ], nRanking.ToString() );
	}
	
	private void SendAbyssTowerRanking()
	{
		SendAbyssTowerRankingEvent();
	}
	
	/// <summary>
	/// Same steps as UpdateBattlePowerRanking, with the tower floor as each entry's Value.
	/// </summary>
	public void UpdateAbyssTowerRanking( AbyssTowerRankingsResponseBody responseBody )
	{
		PDAbyssTowerRanking[] abyssTowerRanking = responseBody.abyssTowerRankings;
		List<PDRankingEquippedGear> rankingGearList = new List<PDRankingEquippedGear>();
		int nRanking = 101;
		rankingGearList.Clear();
		
		for(int i = 0; i < responseBody.rankingEquippedGear.Length; ++i)
		{
			rankingGearList.Add( responseBody.rankingEquippedGear[ i ] );
		}
		
		m_rankingInfoList.Clear();
		for(int i=0;i< abyssTowerRanking.Length;++i)
		{
			int accountHeroId = abyssTowerRanking[i].accountHeroId;
			RankingInfo rankingInfo = new RankingInfo( abyssTowerRanking[ i ], rankingGearList.FindAll(gear => gear.accountHeroId == accountHeroId) );
			
			m_rankingInfoList.Add( rankingInfo );
			
			if(rankingInfo.AccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId)
			{
				nRanking = rankingInfo.Ranking;
			}
		}
		
		m_rankingInfoList.Sort( (info1, info2) =>
		{
			if(info1.Ranking < info2.Ranking)
				return -1;
			else if(info1.Ranking == info2.Ranking)
					return 0;
			else
				return 1;
		});
		
		ChangeDisplay(m_nDisplayIndex);
		
		if( nRanking == 101 )
			m_trnfSections[ 2 ].Find( "TextRank/TextValue" ).GetComponent<Text>().text = Config.instance.Dic[ "A12_TXT_039" ];
		else
			m_trnfSections[ 2 ].Find( "TextRank/TextValue" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A12_TXT_043" ], nRanking.ToString() );
	}
	
	/// <summary>
	/// A cheer is sent only when an entry is selected, the player has not cheered that hero yet and
	/// today's count is below 10. Each refusal shows its own toast instead of sending anything.
	/// </summary>
	private void SendCheer()
	{
		if( m_nSelectedRankingIndex < 0 )
			return;
		
		if( Config.instance.SelectedPlayCharacter.CheerAccountHeroList.Contains( m_rankingInfoList[ m_nSelectedRankingIndex ].AccountHeroId ) )
		{
			ToastingEvent( Config.instance.Dic[ "A12_TXT_037" ], 1, ToastPosition.Center );
		}
		else if( Config.instance.SelectedPlayCharacter.GetCheerCount() >= k_MaxCheerCount )
		{
			ToastingEvent( Config.instance.Dic[ "A12_TXT_038" ], 1, ToastPosition.Center );
		}
		else
		{
			// The player's level is recorded just before the request is raised.
			m_nCurrentLevel = Config.instance.SelectedPlayCharacter.Level;
			
			SendCheerEvent( m_rankingInfoList[ m_nSelectedRankingIndex ].AccountHeroId );
		}
	}
	
	/// <summary>
	/// Same checks as SendCheer, but the request carries the entry's Ranking instead of its hero
	/// id. The cheer button uses this path when board 3 is shown.
	/// </summary>
	private void SendFieldOfHonorRankingCheer()
	{
		if( m_nSelectedRankingIndex < 0 )
			return;
		
		if( Config.instance.SelectedPlayCharacter.CheerAccountHeroList.Contains( m_rankingInfoList[ m_nSelectedRankingIndex ].AccountHeroId ) )
		{
			ToastingEvent( Config.instance.Dic[ "A12_TXT_037" ], 1, ToastPosition.Center );
		}
		else if( Config.instance.SelectedPlayCharacter.GetCheerCount() >= k_MaxCheerCount )
		{
			ToastingEvent( Config.instance.Dic[ "A12_TXT_038" ], 1, ToastPosition.Center );
		}
		else
		{
			m_nCurrentLevel = Config.instance.SelectedPlayCharacter.Level;
			
			SendFieldOfHonorCheerEvent( m_rankingInfoList[ m_nSelectedRankingIndex ].Ranking );
		}
	}

	/// <summary>
	/// Handles a successful cheer reply for the selected entry. It records the cheered hero,
	/// refreshes the count text, stores the new cheer count, shows the reward toast and plays the
	/// cheer sound. An entry must still be selected when the reply arrives.
	/// </summary>
	public void UpdateCheer( System.DateTime dateTime, long exp, int cheerCount )
	{
		float fScrollViewPos = m_trnfSections[ 0 ].Find( "ScrollView" ).GetComponent<ScrollRect>().verticalNormalizedPosition;
		// Recording the hero in CheerAccountHeroList makes the next SendCheer for the same hero
		// stop at its already-cheered toast.
		Config.instance.SelectedPlayCharacter.AddCheerHero( dateTime, m_rankingInfoList[ m_nSelectedRankingIndex ].AccountHeroId );
		
		m_trnfBg.Find( "ImageTextBg/TextCount" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A12_TXT_007" ], Config.instance.SelectedPlayCharacter.GetCheerCount(), k_MaxCheerCount );
		
		// RankingInfo is a struct, so the entry is copied out, changed and written back; changing
		// the copy alone would leave the list unchanged.
		RankingInfo rankingInfo = m_rankingInfoList[ m_nSelectedRankingIndex ];
		rankingInfo.CheeredCount = cheerCount;
		m_rankingInfoList[ m_nSelectedRankingIndex ] = rankingInfo;
		
		// The reward shown is TrainingRewardExp from the TraditionList entry whose TraditionId
		// matches the player's tradition.
		int nCheerExp = Config.instance.TraditionList.Find( tradition => tradition.TraditionId == Config.instance.SelectedPlayCharacter.Tradition ).TrainingRewardExp;
		
		// The "#,###,##0" format groups thousands and keeps a single 0 for zero. Example: 12345
		// gives "12,345".
		ToastingEvent( string.Format( Config.instance.Dic[ "A12_TXT_036" ], nCheerExp.ToString("#,###,##0") ), 1, ToastPosition.Center );
		
		SelectRankingCard(m_nSelectedRankingIndex, _oldSelectCard);
		
		PlaySound( "CHEER" );
	}
	
	private void SendAccountHeroCheerCount( int nAccountHeroId )
	{
		SendAccountHeroCheerCountEvent( nAccountHeroId );
	}
	
	/// <summary>
	/// Stores the reply in the selected entry using the same copy-and-write-back step, then shows
	/// the count in section 1. An entry must be selected when the reply arrives.
	/// </summary>
	public void UpdateAccountHeroCheerCount( int cheerCount )
	{
		RankingInfo rankingInfo = m_rankingInfoList[ m_nSelectedRankingIndex ];
		rankingInfo.CheeredCount = cheerCount;
		m_rankingInfoList[ m_nSelectedRankingIndex ] = rankingInfo;
		
		m_trnfSections[ 1 ].Find( "ImageGra/TextCheer" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A12_TXT_005" ], cheerCount );
	}
	
	#endregion
	
	/// <summary>
	/// Applies only slot 6 and slot 7 gear from the list, in list order. Slot 6 is reset with gear
	/// 0 and enchant 0 when no entry for that slot was found.
	/// </summary>
	public void ChangeWeapon( SwitchEquipment switchEquipment, List<PDRankingEquippedGear> heroGear )
	{
		PDRankingEquippedGear gearInfo = null;
		bool isChangeWeapon = false;

		for(int i = 0; i < heroGear.Count; i++)
		{
			gearInfo = heroGear[i];
			
			if (gearInfo.slotId == 6)
			{
				switchEquipment.ChangeEquipment (gearInfo.slotId, gearInfo.gearId, gearInfo.enchantLevel);
				
				isChangeWeapon = true;
			}
			
			if (gearInfo.slotId == 7) 
				switchEquipment.ChangeEquipment (gearInfo.slotId, gearInfo.gearId, gearInfo.enchantLevel);
		}

		// 무기 장착하지 않았으면 무기 없애줌
		if (!isChangeWeapon) 
			switchEquipment.ChangeEquipment (6, 0, 0);
	}
}
