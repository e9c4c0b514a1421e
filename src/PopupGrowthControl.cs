/*
 * Runs a two-tab growth popup for the selected character. Tab 0 shows battle power against a
 * level-based recommendation, plus a checklist that rates the character against growth targets and
 * links each row to another menu. Tab 1 previews preset gear sets by tier in twelve slots, dresses
 * a 3D model with them, and opens a detailed info popup for a slot. Awake caches references,
 * writes the labels and switches tab 0 on. The tab toggle handler builds each tab from
 * "gui_growth" bundle prefabs on first use and afterwards only shows or hides it. Sound cues leave
 * the class through the PlaySound event.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Placed on the popup root. Every path passed to transform.Find, directly or through the cached
/// transforms, is relative to that root, so renaming a child in the prefabs breaks the lookups that
/// use it.
/// </summary>
public class PopupGrowthControl : MonoBehaviour
{
	/// <summary>
	/// Found by the scene object name "GameUI" in Awake. All shortcuts and the final
	/// CloseGrowthPopup calls go through it, so that object must exist before this popup wakes.
	/// </summary>
	private GameUI _gameUI;

	/// <summary>
	/// Snapshot of Config.instance.SelectedPlayCharacter taken in Awake. The gear preview and the
	/// info popup read the character id, level and equipped gear from it, while the checklist and
	/// the stat requirement checks read Config.instance.SelectedPlayCharacter again each time.
	/// </summary>
	private Character m_character;
	/// <summary>
	/// Root of the visible layout: the title, the left tab toggles and the Displays container are
	/// all looked up under it.
	/// </summary>
	private Transform m_trnfBg;

	/// <summary>
	/// Parent of the 3D preview. It holds the "Main Camera", which is on only while tab 1 is active
	/// and the info popup is closed, and it receives the instantiated character model.
	/// </summary>
	private Transform m_trnfMdl;
	/// <summary>
	/// Equipment info popup, instantiated by OnDisplayEquipmentPopup on the first slot click and
	/// reused after that. It stays null until then, so InitGearString needs that creation to have
	/// happened.
	/// </summary>
	private Transform m_trnfEqmtInfo;

	/// <summary>
	/// Model spawned by DisplayCharacterModel. DisplayEquipmentImage calls its SwitchEquipment
	/// component, so the model has to exist before any tier is shown.
	/// </summary>
	private Transform m_characterMdl;

	/// <summary>
	/// Transform of the "TextOpt" bundle asset, used only as a template. MakeTextOptRare clones it
	/// for each attribute row and never changes the template itself.
	/// </summary>
	private Transform m_trnfOptPref;

	/// <summary>
	/// One entry per slot button Eqmt01 to Eqmt12, with the index equal to the button number minus
	/// one. DisplayEquipmentImage fills it for the current tier and ClickEqmtSlot reads it.
	/// Necklace and bracelet each occupy two indices holding the same HeroGear instance, and null
	/// means the slot has nothing to show.
	/// </summary>
	private HeroGear[] m_arrHeroGear;

	/// <summary>
	/// Sum of BattlePoint over the non-null m_arrHeroGear entries. It is recomputed at the end of
	/// every DisplayEquipmentImage call and written to the tab-1 battle point label.
	/// </summary>
	private int m_nTotalBattlePoint;
	private int m_nEquippedGearEnchantLevelAverage;
	private int m_nEquippedGearElementalLevel;
	/// <summary>
	/// Integer average of the character's skill levels, written only by SetHeroSkillLevelAverage.
	/// </summary>
	private int m_nHeroSkillLevelAverage;

	/// <summary>
	/// Sound hook raised with the cue names "BTN" and "CHK"; the popup plays nothing itself.
	/// Several handlers invoke it directly, so a subscriber must be attached before the user can
	/// interact.
	/// </summary>
	public event PlaySoundDelegate PlaySound;

	public delegate void PlaySoundDelegate(string sSnd);




	/// UnityFunction_s
	private void Awake()
	{
		// Scene and config references are cached before anything else, because InitString and the
		// tab handler triggered below look up children under m_trnfBg and use Config.instance.
		_gameUI = GameObject.Find( "GameUI" ).GetComponent<GameUI>();

		m_character = Config.instance.SelectedPlayCharacter;
		m_trnfBg = transform.Find( "PopupBackground" );

		// The model container sits inside the background, so hiding or moving PopupBackground also
		// affects the preview.
		m_trnfMdl = transform.Find( "PopupBackground/CharacterModel" );

		m_trnfOptPref = Config.instance.LoadBundleAsset<GameObject>( "gui_equipments", "TextOpt" ).transform;

		InitString();
		// Switching tab 0 on fires OnValueChangedLeftMenu while still in Awake, so Display0, its
		// recommendation bar and the full growth checklist are built before the first frame.
		InitDisplay0();

		// Created only after the first tab is built. This works because the array is read and
		// written only by Display1 code, and Display1 is not built until tab 1 is chosen.
		m_arrHeroGear = new HeroGear[ 12 ];
		m_nTotalBattlePoint = 0;
	}

	/// <summary>
	/// Sets the popup title and the captions of the two left tabs, Toggle0 and Toggle1, from
	/// Config.instance.Dic. The tab contents get their own texts when they are built.
	/// </summary>
	private void InitString()
	{
		m_trnfBg.Find( "ImageTitle/Text" ).GetComponent<Text>().text = Config.instance.Dic[ "A25_NAME_001" ];
		m_trnfBg.Find( "Toggles/Toggle0/Label" ).GetComponent<Text>().text = Config.instance.Dic[ "A25_BTN_001" ];
		m_trnfBg.Find( "Toggles/Toggle1/Label" ).GetComponent<Text>().text = Config.instance.Dic[ "A25_BTN_002" ];
	}

	/// <summary>
	/// Writes the fixed captions of the equipment info popup: the battle power, requirement and
	/// option headers, the "no option" texts for random options and attribute enchant, the
	/// undefined-item panel, and the disassemble and sell labels. It reads m_trnfEqmtInfo, so it
	/// only works after OnDisplayEquipmentPopup has instantiated the popup. It is called from there
	/// once, right after creation, so the texts are not rewritten on later openings.
	/// </summary>
	public void InitGearString()
	{
		Transform trnfTextOption = m_trnfEqmtInfo.Find( "EquipmentInfo/ImageEquipmentOptions" );
		Transform trnfEquipmentInfo = m_trnfEqmtInfo.Find( "EquipmentInfo/ImageEquipmentInfo" );
		Transform trnfItemInfo = m_trnfEqmtInfo.Find( "EquipmentInfo/ImageItemInfo" );
		Transform trnfQuestItemInfo = m_trnfEqmtInfo.Find( "EquipmentInfo/ImageQuestItemInfo" );

		trnfEquipmentInfo.Find( "Item/TextBattlePower" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_181" ];
		trnfEquipmentInfo.Find( "TextOptionCnd" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_279" ];
		trnfEquipmentInfo.Find( "TextOption" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_056" ];

		trnfTextOption.Find( "Scroll View/Viewport/Content/TextOptionRare/TextNo" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_178" ];
		trnfTextOption.Find( "Scroll View/Viewport/Content/TextOptionAttr/TextNo" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_179" ];

		Transform trnfUndefinedItemInfo = m_trnfEqmtInfo.Find( "EquipmentInfo/ImageUndefinedItem" );

		trnfUndefinedItemInfo.Find( "TextDescription" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_184" ];
		trnfUndefinedItemInfo.Find( "Item/TextBattlePower" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_181" ];
		trnfUndefinedItemInfo.Find( "Item/TextBattlePower/Text" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_182" ];

		m_trnfEqmtInfo.Find( "EquipmentInfo/ImageEquipmentInfo/TextDisassemble" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_053" ];

		m_trnfEqmtInfo.Find( "EquipmentInfo/ImageItemInfo/SellDiv/TextSellPrice" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_188" ];
		m_trnfEqmtInfo.Find( "EquipmentInfo/ImageItemInfo/SellDiv/TextCount" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_193" ];
	}

	/// <summary>
	/// Shows the equipment info popup and creates it on first use. The first call instantiates the
	/// bundle prefab under this popup, stretches it to fill the parent by zeroing both offsets,
	/// wires the close button and writes the static captions. Later calls only reactivate the
	/// popup. In both cases the preview camera is switched off while the popup is open, and
	/// CloseEquipmentPopup switches it back on.
	/// </summary>
	private void OnDisplayEquipmentPopup()
	{
		if( m_trnfEqmtInfo == null )
		{
			// Parented to this popup's transform, not to m_trnfBg, so it draws as a sibling of the
			// background and is not hidden with it.
			m_trnfEqmtInfo = UnityEngine.Object.Instantiate( Config.instance.LoadBundleAsset<GameObject>( "gui_growth", "PopupEquipmentInfo" ).transform );
			m_trnfEqmtInfo.SetParent( transform );
			m_trnfEqmtInfo.name = "PopupEquipmentInfo";
			RectTransform trnfRt = m_trnfEqmtInfo.GetComponent<RectTransform>();
			trnfRt.anchoredPosition3D = Vector3.zero;
			trnfRt.localScale = Vector3.one;
			trnfRt.offsetMax = Vector3.zero;
			trnfRt.offsetMin = Vector3.zero;

			m_trnfEqmtInfo.gameObject.SetActive( true );

			// Clearing first leaves exactly two runtime listeners on the close button: one closes
			// the popup and the other raises the "BTN" sound.
			m_trnfEqmtInfo.Find( "EquipmentInfo/ImageEquipmentInfo/ButtonClose" ).GetComponent<Button>().onClick.RemoveAllListeners();
			m_trnfEqmtInfo.Find( "EquipmentInfo/ImageEquipmentInfo/ButtonClose" ).GetComponent<Button>().onClick.AddListener(() =>
				{
					CloseEquipmentPopup();
				});
			m_trnfEqmtInfo.Find( "EquipmentInfo/ImageEquipmentInfo/ButtonClose" ).GetComponent<Button>().onClick.AddListener(() =>
				{
					OnPlaySound("BTN");
				});

			InitGearString ();
		}
		else
		{
			// Reopening keeps whatever the previous gear wrote; DisplayHeroGearInfo overwrites or
			// hides every section afterwards.
			m_trnfEqmtInfo.gameObject.SetActive( true );
		}

		// The preview camera is turned off so the 3D model does not render while the popup is
		// open.
		m_trnfMdl.Find( "Main Camera" ).gameObject.SetActive( false );
	}

	/// <summary>
	/// Hides the info popup and turns the preview camera back on. It is called only from the
	/// popup's close button listener.
	/// </summary>
	private void CloseEquipmentPopup()
	{
		m_trnfEqmtInfo.gameObject.SetActive( false );
		m_trnfMdl.Find( "Main Camera" ).gameObject.SetActive( true );
	}

	/// <summary>
	/// Wires every left tab toggle to OnValueChangedLeftMenu and to a click sound, then optionally
	/// switches one on. Children of "Toggles" must be named Toggle0 to ToggleN-1, because they are
	/// fetched by names built from the index. Listeners are added before isOn is set, so turning a
	/// toggle on here runs the handler and builds that tab. Unity's Toggle only notifies listeners
	/// when the value actually changes, so a toggle that is already on gets no callback. The
	/// default -1 switches nothing on.
	/// </summary>
	private void InitToggles( int enabledToggle = -1 )
	{
		for( int a = 0; a < m_trnfBg.Find( "Toggles" ).childCount; a++ )
		{
			Toggle toggle = m_trnfBg.Find( "Toggles/Toggle" + a ).GetComponent<Toggle>();
			toggle.onValueChanged.RemoveAllListeners();
			// Replaces the toggle's EventTrigger entries with a single PointerClick entry that
			// raises "BTN", so each toggle needs an EventTrigger component.
			InsertSoundEvent (toggle.transform, 1);
			// The toggle is declared inside the loop, so each closure keeps its own toggle. The
			// handler receives the toggle rather than the bool because it reads both isOn and the
			// toggle's name.
			toggle.onValueChanged.AddListener(( bool value ) =>
				{
					OnValueChangedLeftMenu( toggle );
				});

			if( enabledToggle != -1 && a == enabledToggle )
			{
				toggle.isOn = true;
			}
		}
	}


	
	/// <summary>
	/// Starting state: switches the first left tab on, which builds Display0.
	/// </summary>
	private void InitDisplay0()
	{
		InitToggles( 0 );
	}

	/// <summary>
	/// Builds the tab-1 content in a required order: the character model first, then the tier
	/// toggles. OnCreateDisplay1Items switches Toggle0 on, which runs OnValueChangedTierMenu and
	/// then DisplayEquipmentImage, and that calls the model's SwitchEquipment. With the two steps
	/// swapped, m_characterMdl would still be null at that point.
	/// </summary>
	private void InitDisplay1()
	{
		DisplayCharacterModel( m_character.CharacterId );

		OnCreateDisplay1Items(8);

		// The acquisition hint is formatted with a continent name taken from a fixed key, so it
		// does not change with the selected tier.
		m_trnfBg.Find( "Displays/Display1/ImageCenterBackground/Inventory/TextGetPath" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A25_TXT_009" ], Config.instance.Dic[ "CONTINENT_NAME_0001" ] );
	}

	/// <summary>
	/// Instantiates the "Display" + n prefab from the "gui_growth" bundle under Displays and names
	/// it exactly "Display" + n. OnValueChangedLeftMenu and all later path lookups find it by that
	/// name; with any other name, every tab switch would build another copy. It then fills the tab:
	/// the battle power summary and growth checklist for 0, the gear preview for 1. Any other
	/// number gets an empty instance.
	/// </summary>
	private void OnCreateDisplay( int nDisplayNum )
	{
		Transform trnfParent = m_trnfBg.Find( "Displays" );
		Transform trnfItem = UnityEngine.Object.Instantiate( Config.instance.LoadBundleAsset<GameObject>( "gui_growth", "Display" + nDisplayNum ).transform );
		trnfItem.SetParent( trnfParent );
		trnfItem.name = "Display" + nDisplayNum;
		RectTransform trnfRt = trnfItem.GetComponent<RectTransform>();
		trnfRt.anchoredPosition3D = Vector3.zero;
		trnfRt.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		Debug.Log( "OnCreateDisplayOnCreateDisplayOnCreateDisplay : " + nDisplayNum );
		switch( nDisplayNum )
		{
			case 0:
				{
					// Recommended battle power for the character's current Level and Tradition.
					// The result of Find is read without a null check, so the level table must
					// hold a row for every Level and Tradition pair a character can reach.
					float fRecommand = Config.instance.CharacterLevelList.Find( ( CharacterLevel _charLevel ) =>
						{
							return _charLevel.Level == Config.instance.SelectedPlayCharacter.Level && _charLevel.Trandition == Config.instance.SelectedPlayCharacter.Tradition;
						}).RecommendBattlePower;

					Text TextScore = trnfParent.Find( "Display0/ImageBackground/ImageFrameName/Text" ).GetComponent<Text>();
					TextScore.text = string.Format( Config.instance.Dic[ "A25_TXT_044" ]);

					Text TextBattle = trnfParent.Find( "Display0/TextNowBattle" ).GetComponent<Text>();
					TextBattle.text = string.Format( Config.instance.Dic[ "A25_TXT_045" ], Config.instance.SelectedPlayCharacter.BattlePower);

					Text TextNextBattle = trnfParent.Find( "Display0/TextNextBattle" ).GetComponent<Text>();
					TextNextBattle.text = string.Format( Config.instance.Dic[ "A25_TXT_047" ], Config.instance.SelectedPlayCharacter.TotalLevel, fRecommand);

					Slider slider = trnfParent.Find( "Display0/Slider" ).GetComponent<Slider>();
					// The bar only displays progress and cannot be dragged.
					slider.interactable = false;

					// Progress towards the recommendation as a ratio: BattlePower 1500 against
					// fRecommand 2000 puts the bar at 0.75. Slider clamps its value to
					// minValue..maxValue, so a character above the recommendation shows a full
					// bar.
					slider.value = Config.instance.SelectedPlayCharacter.BattlePower / fRecommand;

					Text TextSlider = trnfParent.Find( "Display0/Slider/Text" ).GetComponent<Text>();
					// The percentage uses the custom format "##.#": 1234 of 2000 gives 61.7, and
					// 1500 of 2000 gives 75 with no decimal part.
					TextSlider.text = string.Format( Config.instance.Dic[ "A25_TXT_046" ], (Config.instance.SelectedPlayCharacter.BattlePower * 100.0f / fRecommand).ToString("##.#") );

					// The checklist is built as part of creating Display0. It is filled once per
					// popup instance and not refreshed when the tab is reopened.
					OnCreateDisplayBottom();

				}
				break;
			case 1:
				{
					// InitDisplay1 runs before the labels and buttons below are set; it already
					// switches the first tier on and fills the slots.
					InitDisplay1();
					m_trnfBg.Find( "Displays/Display1/ImageRightBackground/ImageTitle/Text" ).GetComponent<Text>().text = Config.instance.Dic[ "A25_TXT_001" ];
					m_trnfBg.Find( "Displays/Display1/ImageCenterBackground/Inventory/ButtonGetPath/Text" ).GetComponent<Text>().text = Config.instance.Dic[ "A25_BTN_014" ];

					// Wires the twelve slot buttons Eqmt01 to Eqmt12; ToString("00") pads 1 to
					// "01". The loop index is copied into num because all closures share a C#
					// for-loop variable. Capturing i directly would make every button call
					// ClickEqmtSlot(12), which is past the end of the array.
					for (int i = 0; i < 12; i++)
					{
						// Each button ends up with two runtime listeners, added in this order: the
						// "BTN" sound and then the slot handler.
						trnfItem.Find( "ImageCenterBackground/Inventory/Equipments/Eqmt" + (i + 1).ToString("00") ).GetComponent<Button>().onClick.RemoveAllListeners();
						int num = i;
						trnfItem.Find( "ImageCenterBackground/Inventory/Equipments/Eqmt" + (i + 1).ToString("00") ).GetComponent<Button>().onClick.AddListener(() =>
					    	{
								OnPlaySound("BTN");
					    	});
						trnfItem.Find( "ImageCenterBackground/Inventory/Equipments/Eqmt" + (i + 1).ToString("00") ).GetComponent<Button>().onClick.AddListener(() =>
							{
								ClickEqmtSlot(num);
							});
					}
				}
				break;
		}
	}

	private void OnCreateDisplayCurrentItems( int itemCount, int nBottomNum)
	{
	}

	/// <summary>
	/// Creates itemCount tier toggles in the scroll content, named Toggle0 and up.
	/// OnValueChangedTierMenu reads the tier from the last character of the name, so this only
	/// works while itemCount stays at 10 or below: "Toggle10" would parse as 0. All toggles share
	/// the content's ToggleGroup, so at most one tier is on. The first toggle is switched on at the
	/// end, which loads tier 1 at once.
	/// </summary>
	private void OnCreateDisplay1Items(int itemCount)
	{
		Transform trnfParent = m_trnfBg.Find( "Displays/Display1/ImageRightBackground/TierToggles/Viewport/Content" );
		for( int i = 0; i < itemCount; i++ )
		{
			Transform trnfNewItem = UnityEngine.Object.Instantiate( Config.instance.LoadBundleAsset<GameObject>( "gui_growth", "Display1TierToggle" ).transform );
			trnfNewItem.SetParent( trnfParent );

			trnfNewItem.name = "Toggle" + i;

			// Label keys for indices 6 to 9 are "A25_TXT_0" + (i + 34), so index 6 reads
			// A25_TXT_040 and index 7 reads A25_TXT_041. All other indices use "A25_TXT_00" + (i +
			// 2), so index 0 reads A25_TXT_002 and index 5 reads A25_TXT_007.
			// OnValueChangedTierMenu repeats this mapping for the centre title, so the two must
			// change together.
			if (i >= 6 && i <= 9) {
				trnfNewItem.transform.Find( "Label" ).GetComponent<Text>().text = Config.instance.Dic["A25_TXT_0" + (int)(i + 34)];
			} else {
				trnfNewItem.transform.Find( "Label" ).GetComponent<Text>().text = Config.instance.Dic["A25_TXT_00" + (int)(i + 2)];
			}

			// Sharing the content's ToggleGroup is what switches the previous tier off when
			// another is chosen, and that off change is ignored by the tier handler.
			trnfNewItem.GetComponent<Toggle>().group = trnfParent.GetComponent<ToggleGroup>();

			trnfNewItem.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
			Toggle currToggle = trnfNewItem.GetComponent<Toggle>();
			trnfNewItem.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
			// Every change, on or off, runs the tier handler and raises "CHK". The handler does
			// nothing for the off change, so picking a new tier loads gear only once.
			trnfNewItem.GetComponent<Toggle>().onValueChanged.AddListener(( bool value ) =>
				{
					OnValueChangedTierMenu( currToggle );
					PlaySound.Invoke("CHK");
				});

			RectTransform trnfRt = trnfNewItem.GetComponent<RectTransform>();
			trnfRt.anchoredPosition3D = Vector3.zero;
			trnfRt.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		}

		// Switching Toggle0 on fires its listener, which shows tier 1 and needs m_characterMdl to
		// be set already.
		trnfParent.Find( "Toggle0" ).GetComponent<Toggle>().isOn = true;
	}

	/// <summary>
	/// Sets up the preview camera and spawns the player model under m_trnfMdl. The camera is placed
	/// 2.9 units up and 10 back, pitched 10 degrees down, with a 23-degree field of view and a
	/// viewport rect starting at x -0.26 and y 0.2. The model prefab is loaded from Resources at
	/// "Characters/Player" plus the id padded to two digits, so id 3 loads Characters/Player03, and
	/// the instance gets that same name.
	/// </summary>
	private void DisplayCharacterModel( int characterId )
	{
		Camera cameraMdl = m_trnfMdl.Find( "Main Camera" ).GetComponent<Camera>();
		cameraMdl.transform.localPosition = new Vector3( 0.0f, 2.9f, -10.0f );
		cameraMdl.transform.localEulerAngles = new Vector3( 10.0f, 0.0f, 0.0f );
		cameraMdl.rect = new Rect( -0.26f, 0.2f, 1.0f, 1.0f );
		cameraMdl.fieldOfView = 23.0f;

		Transform modelTransform = Resources.Load( "Characters/Player" + characterId.ToString( "00" ), typeof( Transform ) ) as Transform;
		Transform instantiateTransform = Instantiate( modelTransform, new Vector3( 0, 0, 0 ), Quaternion.identity ) as Transform;
		instantiateTransform.name = "Player" + characterId.ToString( "00" );
		instantiateTransform.SetParent( m_trnfMdl );
		// After parenting, the model is turned 180 degrees around Y and reset to the parent's
		// origin at unit scale, so its placement does not depend on where Instantiate put it.
		instantiateTransform.localEulerAngles = new Vector3( 0.0f, 180.0f, 0.0f );
		instantiateTransform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
		instantiateTransform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		m_characterMdl = instantiateTransform;

		// SwitchEquipment is initialised here, before DisplayEquipmentImage calls ChangeEquipment
		// on it, so the model prefab must carry that component.
		m_characterMdl.GetComponent<SwitchEquipment>().Init( m_character.CharacterId );
	}

	/// <summary>
	/// Adds the scrollable checklist panel under Display0's background and names it
	/// "Display0Bottom". OnCreateDisplayItem's lookup path and the Display0 tab handler both depend
	/// on that name. The panel sits 235 units below its anchor, and its viewport is moved 15 down
	/// and sized 1528 by 650. The rows are created immediately afterwards.
	/// </summary>
	private void OnCreateDisplayBottom()
	{
		Transform trnfParent = m_trnfBg.Find( "Displays/Display0/ImageBackground" );
		Transform trnfBottomDisplay = UnityEngine.Object.Instantiate( Config.instance.LoadBundleAsset<GameObject>( "gui_growth", "Display0TabDisplay" ).transform );
		trnfBottomDisplay.SetParent( trnfParent );

		trnfBottomDisplay.name = "Display0Bottom";
		RectTransform trnfRt = trnfBottomDisplay.GetComponent<RectTransform>();
		trnfRt.anchoredPosition3D = new Vector3( 0.0f, -235.0f, 0.0f );
		trnfRt.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		RectTransform trnfViewRt = trnfBottomDisplay.Find( "Viewport" ).GetComponent<RectTransform>();
		trnfViewRt.anchoredPosition3D = new Vector3( 0, -15, 0 );
		trnfViewRt.sizeDelta = new Vector2( 1528, 650 );

		OnCreateDisplayItem();
	}

	/// <summary>
	/// Builds one checklist row per growth entry. Entry ids must run from 1 to Count with no gaps,
	/// because i serves both as the id looked up and as the row-name suffix. For each row the
	/// method reads the description key, takes the target for the character's TotalLevel, writes
	/// the goal, rates the character with EvaluateEntry and wires the shortcut button.
	/// </summary>
	private void OnCreateDisplayItem()
	{
		for (int i = 1; i <= Config.instance.GrowthEntryList.Count; i++ )
		{
			// Copy of i for the button closure. The other lambdas in the loop run inside Find
			// right away and can use i, but a click runs later, after i has moved past the last
			// row.
			int Index = i;
			// Looked up by full path on every iteration; this relies on OnCreateDisplayBottom
			// having named the panel Display0Bottom and on each new row being named before its
			// children are looked up.
			Transform trnfParent = m_trnfBg.Find( "Displays/Display0/ImageBackground/Display0Bottom/Viewport/Content" );
			Transform trnfNewItem = UnityEngine.Object.Instantiate( Config.instance.LoadBundleAsset<GameObject>( "gui_growth", "Display0Item" ).transform );
			trnfNewItem.SetParent( trnfParent );

			trnfNewItem.name = "Display0Item" + i;

			// Description key from the GrowthEntry with this id, used as the format for the goal
			// text.
			string descriptionKey = Config.instance.GrowthEntryList.Find ( (GrowthEntry growthentry) => 
				{
					return growthentry.EntryId == i;
				}
				).DescriptionKey;

			// Target for this entry at the character's TotalLevel. Value is read straight from the
			// Find result, so the table needs a row for every entry at every level.
			int targetValue = Config.instance.HeroLevelGrowthEntryList.Find ( 
				(HeroLevelGrowthEntry growthentry) =>
				{
					return (growthentry.EntryId == i
						&& growthentry.Level == Config.instance.SelectedPlayCharacter.TotalLevel);
				}
			).Value;
		
			//Set Image
			trnfParent.Find( "Display0Item" + i + "/ImageItem" ).GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>( "gui_growth", "img_growth_" + i.ToString("00") );
			//Set Goal
			trnfParent.Find( "Display0Item" + i + "/TextGoal" ).GetComponent<Text>().text = string.Format(Config.instance.Dic[descriptionKey], targetValue);

			// Entries 9, 10 and 11 treat the target value as an id. It is looked up in FameList,
			// AchieveList or ContinentList, and the matching title or name replaces the numeric
			// goal text written just above.
			switch (i) 
			{
				case 9:
					trnfParent.Find( "Display0Item" + i + "/TextGoal" ).GetComponent<Text>().text = string.Format(Config.instance.Dic[descriptionKey], 
						( Config.instance.Dic[Config.instance.FameList.Find( (Fame fame) => { return fame.FameId == targetValue; } ).TitleKey]));
					break;
				case 10:
					trnfParent.Find( "Display0Item" + i + "/TextGoal" ).GetComponent<Text>().text = string.Format(Config.instance.Dic[descriptionKey], 
						(Config.instance.Dic[Config.instance.AchieveList.Find( ( Achieve achieve ) => { return achieve.AchieveId == targetValue; } ).TitleKey]));
					break;
				case 11:
					trnfParent.Find( "Display0Item" + i + "/TextGoal" ).GetComponent<Text>().text = string.Format(Config.instance.Dic[descriptionKey], 
						(Config.instance.Dic[Config.instance.ContinentList.Find( (Continent continent) => { return continent.ContinentId == targetValue; } ).NameKey]));
					break;
			}
				
			// EvaluateEntry rates the character against the same HeroLevelGrowthEntry row found
			// above. Below the target (-1) shows A25_TXT_050 in red, exactly at it (0) shows
			// A25_TXT_049, and above it (1) shows A25_TXT_048, each in its own colour.
			switch( EvaluateEntry( Config.instance.HeroLevelGrowthEntryList.Find ( 
				(HeroLevelGrowthEntry heroLevelGrowthEntry) =>
					{
						return (heroLevelGrowthEntry.EntryId == i
							&& heroLevelGrowthEntry.Level == Config.instance.SelectedPlayCharacter.TotalLevel);
					}) ) )
			{
				//Set State
				case -1:
					trnfParent.Find( "Display0Item" + i + "/TextState" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A25_TXT_050" ] );
					trnfParent.Find( "Display0Item" + i + "/TextState" ).GetComponent<Text>().color = new Color32( 255, 0, 0, 255 );
					break;
				case 0:
					trnfParent.Find( "Display0Item" + i + "/TextState" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A25_TXT_049" ] );
					trnfParent.Find( "Display0Item" + i + "/TextState" ).GetComponent<Text>().color = new Color32( 106, 213, 255, 255 );
					break;
				case 1:
					trnfParent.Find( "Display0Item" + i + "/TextState" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A25_TXT_048" ] );
					trnfParent.Find( "Display0Item" + i + "/TextState" ).GetComponent<Text>().color = new Color32( 116, 229, 33, 255 );
					break;
			}

			//Set Buttons
			trnfParent.Find( "Display0Item" + i + "/ButtonImmediatelyMove/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A25_BTN_038" ] );
			Button buttonMove = trnfParent.Find( "Display0Item" + i + "/ButtonImmediatelyMove" ).GetComponent<Button>();

			buttonMove.onClick.RemoveAllListeners();
			// A click jumps to the menu for entry Index through MoveImmediately, which also closes
			// this popup.
			buttonMove.onClick.AddListener(() =>
				{
					MoveImmediately(Index);
				});
		}
	}

	/// <summary>
	/// Maps a checklist entry id to a shortcut on GameUI. Entries 1 and 10 open their popup without
	/// a check. The others first call IsMenuActivated with a menu activation number; while that
	/// menu is locked, they show a centred toast built from A25_TXT_051 and the RequiredMainQuestId
	/// of the MenuActivation row with that number. Entries 2, 3 and 4 share one refinery shortcut.
	/// </summary>
	private void MoveImmediately(int entryNum)
	{
		switch (entryNum) {
			case 1:
				_gameUI.OpenGachaMarketPopup();
				break;
			case 2: case 3: case 4:
				// The number passed to IsMenuActivated must equal the ActivationNo in the Find
				// below, otherwise the toast would name the quest for a different menu. Each case
				// repeats its own pair: 6, 30, 32, 35, 34, 8 and 36.
				if (_gameUI.IsMenuActivated (6))
					_gameUI.ShortCutRefinery (11);
				else
					_gameUI.DisplayToastMessage (string.Format (Config.instance.Dic ["A25_TXT_051"], Config.instance.MenuActivationList.Find (
						(MenuActivation activationNo) => {
							return activationNo.ActivationNo == 6;
						}
						).RequiredMainQuestId), 0, ToastPosition.Center);
				break;
			case 5:
				if (_gameUI.IsMenuActivated (30))
					_gameUI.ShortCutRefinery (12);
				else
					_gameUI.DisplayToastMessage(string.Format (Config.instance.Dic["A25_TXT_051"], Config.instance.MenuActivationList.Find (
						(MenuActivation activationNo) => {
							return activationNo.ActivationNo == 30;
						}
						).RequiredMainQuestId), 0, ToastPosition.Center);
				break;
			case 6:
				if (_gameUI.IsMenuActivated (32))
					_gameUI.OpenCharacterPopup (5);
				else
					_gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A25_TXT_051"], Config.instance.MenuActivationList.Find (
						(MenuActivation activationNo) => {
							return activationNo.ActivationNo == 32;
						}
						).RequiredMainQuestId), 0, ToastPosition.Center);
				break;
			case 7:
				if (_gameUI.IsMenuActivated (35))
					_gameUI.OpenPetPopup ();
				else
					_gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A25_TXT_051"], Config.instance.MenuActivationList.Find (
						(MenuActivation activationNo) => {
							return activationNo.ActivationNo == 35;
						}
						).RequiredMainQuestId), 0, ToastPosition.Center);
				break;
			case 8:
				if (_gameUI.IsMenuActivated (34))
					_gameUI.OpenCharacterPopup (6);
				else
					_gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A25_TXT_051"], Config.instance.MenuActivationList.Find (
						(MenuActivation activationNo) => {
							return activationNo.ActivationNo == 34;
						}
						).RequiredMainQuestId), 0, ToastPosition.Center);
				break;
			case 9:
				if (_gameUI.IsMenuActivated (8))
					_gameUI.OpenHonorPopup ();
				else
					_gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A25_TXT_051"], Config.instance.MenuActivationList.Find (
						(MenuActivation activationNo) => {
							return activationNo.ActivationNo == 8;
						}
						).RequiredMainQuestId), 0, ToastPosition.Center);
				break;
			case 10:
				_gameUI.OpenAchievePopup (0);
				break;
			case 11:
				if (_gameUI.IsMenuActivated(36))
					_gameUI.OpenIllustedPopup ();
				else
					_gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A25_TXT_051"], Config.instance.MenuActivationList.Find (
						(MenuActivation activationNo) => {
							return activationNo.ActivationNo == 36;
						}
						).RequiredMainQuestId), 0, ToastPosition.Center);
				break;
		}

		// Runs on every path, including after a locked-menu toast and for ids outside 1 to 11, so
		// pressing any shortcut closes the growth popup.
		_gameUI.CloseGrowthPopup (false);
	}

	/// Event Function
	private void OnValueChangedLeftMenu( Toggle toggle )
	{
		// Runs for both the toggle turned on and the one turned off. The display number is the
		// last character of the toggle name, so "Toggle1" gives 1 and tab toggles must stay at
		// single digits. The active tab gets a 32-point label in a darker colour and its display
		// is shown, built on first use. The inactive tab goes back to 30 points and its display is
		// hidden.
		int nDisplayNum = 0;
		Text textTabName = toggle.transform.Find( "Label" ).GetComponent<Text>();
		nDisplayNum = int.Parse( toggle.name.Substring( toggle.name.Length - 1 ) );

		if( toggle.isOn )
		{
			textTabName.fontSize = 32;
			textTabName.resizeTextMaxSize = 32;
			textTabName.color = new Color32( 109, 60, 30, 255 );
			if( m_trnfBg.Find( "Displays/Display" + nDisplayNum ) != null )
			{
				m_trnfBg.Find( "Displays/Display" + nDisplayNum ).gameObject.SetActive( true );
			}
			else
			{
				OnCreateDisplay( nDisplayNum );
			}

			// The preview camera follows the tab: off for the checklist and on for the gear
			// preview, which is the only tab showing the model. Other numbers leave it as it was.
			switch( nDisplayNum )
			{
				case 0:
					m_trnfMdl.Find( "Main Camera" ).gameObject.SetActive( false );
					break;
				case 1:
					m_trnfMdl.Find( "Main Camera" ).gameObject.SetActive( true );
					break;
			}
		}
		else
		{
			textTabName.fontSize = 30;
			textTabName.resizeTextMaxSize = 30;

			textTabName.color = new Color32(219, 167, 113, 255);
			if( m_trnfBg.Find( "Displays/Display" + nDisplayNum ) != null )
			{
				m_trnfBg.Find( "Displays/Display" + nDisplayNum ).gameObject.SetActive( false );
			}
		}
	}

	/// <summary>
	/// Handles toggles under Display0's own "Toggles" group in the same way. It shows or hides the
	/// "Display" + n + "Bottom" panel, builds a panel through OnCreateDisplayBottom when the lookup
	/// finds none, and mirrors isOn onto the checkmark image of the matching toggle. The number
	/// again comes from the last character of the toggle name.
	/// </summary>
	private void OnValueChangedDisplay0Menu( Toggle toggle )
	{
		int nDisplayNum = 0;
		Text textTabName = toggle.transform.Find( "Label" ).GetComponent<Text>();
		nDisplayNum = int.Parse( toggle.name.Substring( toggle.name.Length - 1 ) );

		if( toggle.isOn )
		{
			if( m_trnfBg.Find( "Displays/Display0/ImageBackground/Display" + nDisplayNum + "Bottom" ) != null )
			{
				m_trnfBg.Find( "Displays/Display0/ImageBackground/Display" + nDisplayNum + "Bottom" ).gameObject.SetActive( true );
			}
			else
			{
				OnCreateDisplayBottom();
			}

			m_trnfBg.Find( "Displays/Display0/ImageBackground/Toggles/Toggle" + nDisplayNum ).GetComponent<Transform>().Find( "Background/Checkmark/Image" ).gameObject.SetActive ( toggle.isOn );
		}
		else
		{
			if( m_trnfBg.Find( "Displays/Display0/ImageBackground/Display" + nDisplayNum + "Bottom" ) != null )
			{
				m_trnfBg.Find( "Displays/Display0/ImageBackground/Display" + nDisplayNum + "Bottom" ).gameObject.SetActive( false );
			}

			m_trnfBg.Find( "Displays/Display0/ImageBackground/Toggles/Toggle" + nDisplayNum ).GetComponent<Transform>().Find( "Background/Checkmark/Image" ).gameObject.SetActive ( toggle.isOn );
		}
	}

	/// <summary>
	/// Acts only on the toggle being switched on. The toggle index comes from the last character of
	/// its name and the tier is that index plus one, so Toggle0 shows tier 1 and Toggle7 shows tier
	/// 8. The centre title uses the same key mapping as the toggle labels in OnCreateDisplay1Items.
	/// </summary>
	private void OnValueChangedTierMenu( Toggle toggle )
	{
		int nTierNum = 0;

		nTierNum = int.Parse( toggle.name.Substring( toggle.name.Length - 1 ) );

		if( toggle.isOn )
		{
			if (nTierNum >= 6 && nTierNum <= 9)
			{
				m_trnfBg.Find( "Displays/Display1/ImageCenterBackground/ImageTitle/Text" ).GetComponent<Text>().text = Config.instance.Dic[ "A25_TXT_0" + (int)(nTierNum + 34) ];
			}
			else
			{
				m_trnfBg.Find( "Displays/Display1/ImageCenterBackground/ImageTitle/Text" ).GetComponent<Text>().text = Config.instance.Dic[ "A25_TXT_00" + (int)(nTierNum + 2) ];
			}
			DisplayEquipmentImage( nTierNum + 1 );
		}
	}

	/// <summary>
	/// Shows the preset gear set for one tier of the current character in the twelve slots, dresses
	/// the preview model and totals the battle points. It collects the HeroSetGear rows for this
	/// tier and character, resolves each to its Gear and clears m_arrHeroGear. Then, for each gear
	/// type in turn, a gear of that type in the set is turned into display data by SetHeroGear,
	/// drawn in its slot and stored in the array; otherwise the slot shows its placeholder. Only
	/// the first gear of each type is used, because List.Find returns the first match.
	/// </summary>
	private void DisplayEquipmentImage( int nTier )
	{
		Transform trnfParent = m_trnfBg.Find( "Displays/Display1/ImageCenterBackground/Inventory/Equipments" );

		List<Gear> listGear = new List<Gear>();
		// Rows are filtered on both Tier and HeroId, so each character sees only its own set.
		List<HeroSetGear> listSetGears = Config.instance.HeroSetGearList.FindAll( ( HeroSetGear a ) => { return a.Tier == nTier && a.HeroId == m_character.CharacterId; } );
		for( int i = 0; i < listSetGears.Count; i++ )
		{
			// Gear definitions are matched by GearId, so listGear keeps the same order as
			// listSetGears.
			listGear.Add ( Config.instance.GearList.Find ( (Gear a) => { return a.GearId == listSetGears[i].GearId; } ) );
		}

		//reset Array
		for( int i = 0; i < m_arrHeroGear.Length; i++ )
		{
			// Clearing first keeps a slot that has no gear in this tier from still opening the
			// previous tier's item.
			m_arrHeroGear [i] = null;
		}

		// Slot objects in button order; each slot's number minus one is the m_arrHeroGear index
		// used below.
		Transform trnfNewItem1 = trnfParent.Find( "Eqmt01" );
		Transform trnfNewItem2 = trnfParent.Find( "Eqmt02" );
		Transform trnfNewItem3 = trnfParent.Find( "Eqmt03" );
		Transform trnfNewItem4 = trnfParent.Find( "Eqmt04" );
		Transform trnfNewItem5 = trnfParent.Find( "Eqmt05" );
		Transform trnfNewItem6 = trnfParent.Find( "Eqmt06" );
		Transform trnfNewItem7 = trnfParent.Find( "Eqmt07" );
		Transform trnfNewItem8 = trnfParent.Find( "Eqmt08" );
		Transform trnfNewItem9 = trnfParent.Find( "Eqmt09" );
		Transform trnfNewItem10 = trnfParent.Find( "Eqmt10" );
		Transform trnfNewItem11 = trnfParent.Find( "Eqmt11" );
		Transform trnfNewItem12 = trnfParent.Find( "Eqmt12" );

		//ring
		if( listGear.Find( ( Gear a ) =>
			{
				return a.GearType == 401;
			}) != null && listSetGears.Find( ( HeroSetGear s ) =>
				{
					return s.GearId == listGear.Find( ( Gear a ) =>
						{
							return a.GearType == 401;
						} ).GearId;
				} ) != null )
		{
			// Gear type 401 fills Eqmt01 and index 0, with placeholder 7, which loads
			// img_noeqm_07, when it is missing. The set row is found again through the gear's id
			// so that its Grade, Tier and EnchantLevel reach SetHeroGear. SetHeroGear is called
			// separately for the slot image and for the array, so the two receive equal but
			// distinct objects.
			HeroSetGear setGear = listSetGears.Find( ( HeroSetGear s ) =>
				{
					return s.GearId == listGear.Find( ( Gear a ) =>
						{
							return a.GearType == 401;
						} ).GearId;
				} );
			DisplayHeroGearImage( trnfNewItem1, SetHeroGear( setGear ) );
			m_arrHeroGear [0] = SetHeroGear( setGear );
		}
		else
		{
			DisplayHeroGearSlotReset( trnfNewItem1, 7 );
		}
		//NECKLACE
		if( listGear.Find( ( Gear a ) =>
			{
				return a.GearType == 402;
			}) != null && listSetGears.Find( ( HeroSetGear s ) =>
				{
					return s.GearId == listGear.Find( ( Gear a ) =>
						{
							return a.GearType == 402;
						} ).GearId;
				} ) != null )
		{
			HeroSetGear setGear = listSetGears.Find( ( HeroSetGear s ) =>
				{
					return s.GearId == listGear.Find( ( Gear a ) =>
						{
							return a.GearType == 402;
						} ).GearId;
				} );
			DisplayHeroGearImage( trnfNewItem2, SetHeroGear( setGear ) );
			DisplayHeroGearImage( trnfNewItem3, SetHeroGear( setGear ) );
			// Gear type 402 is drawn into two slots, Eqmt02 and Eqmt03, and indices 1 and 2 hold
			// one shared HeroGear. Placeholder 8 is used when it is missing.
			m_arrHeroGear [1] = m_arrHeroGear [2] = SetHeroGear( setGear );
		}
		else
		{
			DisplayHeroGearSlotReset( trnfNewItem2, 8 );
			DisplayHeroGearSlotReset( trnfNewItem3, 8 );
		}
		//BRACELET
		if( listGear.Find( ( Gear a ) =>
			{
				return a.GearType == 403;
			}) != null && listSetGears.Find( ( HeroSetGear s ) =>
				{
					return s.GearId == listGear.Find( ( Gear a ) =>
						{
							return a.GearType == 403;
						} ).GearId;
				} ) != null )
		{
			HeroSetGear setGear = listSetGears.Find( ( HeroSetGear s ) =>
				{
					return s.GearId == listGear.Find( ( Gear a ) =>
						{
							return a.GearType == 403;
						} ).GearId;
				} );
			DisplayHeroGearImage( trnfNewItem4, SetHeroGear( setGear ) );
			DisplayHeroGearImage( trnfNewItem5, SetHeroGear( setGear ) );
			// Gear type 403 likewise fills Eqmt04 and Eqmt05 and indices 3 and 4, with placeholder
			// 9.
			m_arrHeroGear [3] = m_arrHeroGear [4] = SetHeroGear( setGear );
		}
		else
		{
			DisplayHeroGearSlotReset( trnfNewItem4, 9 );
			DisplayHeroGearSlotReset( trnfNewItem5, 9 );
		}
		// Slots Eqmt06 and Eqmt07 depend on the character. The first takes gear type 101 for
		// character 1, 103 for character 2 and 105 for character 3; the second takes 201 for all
		// three. For any other character id neither slot is touched, so both keep what an earlier
		// tier put there and indices 5 and 6 stay null.
		if( m_character.CharacterId == 1 )
		{
			//HEAD
			if( listGear.Find( ( Gear a ) =>
				{
					return a.GearType == 101;
				}) != null && listSetGears.Find( ( HeroSetGear s ) =>
					{
						return s.GearId == listGear.Find( ( Gear a ) =>
							{
								return a.GearType == 101;
							} ).GearId;
					} ) != null )
			{
				HeroSetGear setGear = listSetGears.Find( ( HeroSetGear s ) =>
					{
						return s.GearId == listGear.Find( ( Gear a ) =>
							{
								return a.GearType == 101;
							} ).GearId;
					} );
				DisplayHeroGearImage( trnfNewItem6, SetHeroGear( setGear ) );
				// Unlike the ring, necklace and bracelet, these gears are also put on the model.
				// ChangeEquipment receives the model slot number (6 here, 7 for body), the gear id
				// and its enchant level.
				m_characterMdl.GetComponent<SwitchEquipment>().ChangeEquipment( 6, setGear.GearId, setGear.EnchantLevel );
				m_arrHeroGear [5] = SetHeroGear( setGear );
			}
			else
			{
				DisplayHeroGearSlotReset( trnfNewItem6, 5 );
			}
			//BODY
			if( listGear.Find( ( Gear a ) =>
				{
					return a.GearType == 201;
				}) != null && listSetGears.Find( ( HeroSetGear s ) =>
					{
						return s.GearId == listGear.Find( ( Gear a ) =>
							{
								return a.GearType == 201;
							} ).GearId;
					} ) != null )
			{
				HeroSetGear setGear = listSetGears.Find( ( HeroSetGear s ) =>
					{
						return s.GearId == listGear.Find( ( Gear a ) =>
							{
								return a.GearType == 201;
							} ).GearId;
					} );
				DisplayHeroGearImage( trnfNewItem7, SetHeroGear( setGear ) );
				m_characterMdl.GetComponent<SwitchEquipment>().ChangeEquipment( 7, setGear.GearId, setGear.EnchantLevel );
				m_arrHeroGear [6] = SetHeroGear( setGear );
			}
			else
			{
				DisplayHeroGearSlotReset( trnfNewItem7, 6 );
			}
		}
		else if( m_character.CharacterId == 2 )
		{
			//EYES
			if( listGear.Find( ( Gear a ) =>
				{
					return a.GearType == 103;
				}) != null && listSetGears.Find( ( HeroSetGear s ) =>
					{
						return s.GearId == listGear.Find( ( Gear a ) =>
							{
								return a.GearType == 103;
							} ).GearId;
					} ) != null )
			{
				HeroSetGear setGear = listSetGears.Find( ( HeroSetGear s ) =>
					{
						return s.GearId == listGear.Find( ( Gear a ) =>
							{
								return a.GearType == 103;
							} ).GearId;
					} );
				DisplayHeroGearImage( trnfNewItem6, SetHeroGear( setGear ) );
				m_characterMdl.GetComponent<SwitchEquipment>().ChangeEquipment( 6, setGear.GearId, setGear.EnchantLevel );
				m_arrHeroGear [5] = SetHeroGear( setGear );
			}
			else
			{
				DisplayHeroGearSlotReset( trnfNewItem6, 5 );
			}
			//BODY
			if( listGear.Find( ( Gear a ) =>
				{
					return a.GearType == 201;
				}) != null
			    && listSetGears.Find( ( HeroSetGear s ) =>
					{
						return s.GearId == listGear.Find( ( Gear a ) =>
							{
								return a.GearType == 201;
							} ).GearId;
					} ) != null )
			{
				HeroSetGear setGear = listSetGears.Find( ( HeroSetGear s ) =>
					{
						return s.GearId == listGear.Find( ( Gear a ) =>
							{
								return a.GearType == 201;
							} ).GearId;
					} );
				DisplayHeroGearImage( trnfNewItem7, SetHeroGear( setGear ) );
				m_characterMdl.GetComponent<SwitchEquipment>().ChangeEquipment( 7, setGear.GearId, setGear.EnchantLevel );
				m_arrHeroGear [6] = SetHeroGear( setGear );
			}
			else
			{
				DisplayHeroGearSlotReset( trnfNewItem7, 6 );
			}
		}
		else if( m_character.CharacterId == 3 )
		{
			//HELM
			if( listGear.Find( ( Gear a ) =>
				{
					return a.GearType == 105;
				}) != null && listSetGears.Find( ( HeroSetGear s ) =>
					{
						return s.GearId == listGear.Find( ( Gear a ) =>
							{
								return a.GearType == 105;
							} ).GearId;
					} ) != null )
			{
				HeroSetGear setGear = listSetGears.Find( ( HeroSetGear s ) =>
					{
						return s.GearId == listGear.Find( ( Gear a ) =>
							{
								return a.GearType == 105;
							} ).GearId;
					} );
				DisplayHeroGearImage( trnfNewItem6, SetHeroGear( setGear ) );
				m_characterMdl.GetComponent<SwitchEquipment>().ChangeEquipment( 6, setGear.GearId, setGear.EnchantLevel );
				m_arrHeroGear [5] = SetHeroGear( setGear );
			}
			else
			{
				DisplayHeroGearSlotReset( trnfNewItem6, 5 );
			}
			//BODY
			if( listGear.Find( ( Gear a ) =>
				{
					return a.GearType == 201;
				}) != null && listSetGears.Find( ( HeroSetGear s ) =>
					{
						return s.GearId == listGear.Find( ( Gear a ) =>
							{
								return a.GearType == 201;
							} ).GearId;
					} ) != null )
			{
				HeroSetGear setGear = listSetGears.Find( ( HeroSetGear s ) =>
					{
						return s.GearId == listGear.Find( ( Gear a ) =>
							{
								return a.GearType == 201;
							} ).GearId;
					} );
				DisplayHeroGearImage( trnfNewItem7, SetHeroGear( setGear ) );
				m_characterMdl.GetComponent<SwitchEquipment>().ChangeEquipment( 7, setGear.GearId, setGear.EnchantLevel );
				m_arrHeroGear [6] = SetHeroGear( setGear );
			}
			else
			{
				DisplayHeroGearSlotReset( trnfNewItem7, 6 );
			}
		}

		//weapon
		if( listGear.Find( ( Gear a ) =>
			{
				return a.GearType == 301;
			}) != null && listSetGears.Find( ( HeroSetGear s ) =>
				{
					return s.GearId == listGear.Find( ( Gear a ) =>
						{
							return a.GearType == 301;
						} ).GearId;
				} ) != null )
		{
			// Type 301 fills Eqmt08, index 7 and model slot 8, with placeholder 1. The next blocks
			// follow the same pattern: 302 to Eqmt09, index 8, model slot 9, placeholder 2; 303 to
			// Eqmt10, index 9, slot 10, placeholder 3; 304 to Eqmt11, index 10, slot 11,
			// placeholder 4.
			HeroSetGear setGear = listSetGears.Find( ( HeroSetGear s ) =>
				{
					return s.GearId == listGear.Find( ( Gear a ) =>
						{
							return a.GearType == 301;
						} ).GearId;
				} );
			DisplayHeroGearImage( trnfNewItem8, SetHeroGear( setGear ) );
			m_characterMdl.GetComponent<SwitchEquipment>().ChangeEquipment( 8, setGear.GearId, setGear.EnchantLevel );
			m_arrHeroGear [7] = SetHeroGear( setGear );
		}
		else
		{
			DisplayHeroGearSlotReset( trnfNewItem8, 1 );
		}
		//shield
		if( listGear.Find( ( Gear a ) =>
			{
				return a.GearType == 302;
			}) != null && listSetGears.Find( ( HeroSetGear s ) =>
				{
					return s.GearId == listGear.Find( ( Gear a ) =>
						{
							return a.GearType == 302;
						} ).GearId;
				} ) != null )
		{
			HeroSetGear setGear = listSetGears.Find( ( HeroSetGear s ) =>
				{
					return s.GearId == listGear.Find( ( Gear a ) =>
						{
							return a.GearType == 302;
						} ).GearId;
				} );
			DisplayHeroGearImage( trnfNewItem9, SetHeroGear( setGear ) );
			m_characterMdl.GetComponent<SwitchEquipment>().ChangeEquipment( 9, setGear.GearId, setGear.EnchantLevel );
			m_arrHeroGear [8] = SetHeroGear( setGear );
		}
		else
		{
			DisplayHeroGearSlotReset( trnfNewItem9, 2 );
		}
		//gauntlet
		if( listGear.Find( ( Gear a ) =>
			{
				return a.GearType == 303;
			}) != null && listSetGears.Find( ( HeroSetGear s ) =>
				{
					return s.GearId == listGear.Find( ( Gear a ) =>
						{
							return a.GearType == 303;
						} ).GearId;
				} ) != null )
		{
			HeroSetGear setGear = listSetGears.Find( ( HeroSetGear s ) =>
				{
					return s.GearId == listGear.Find( ( Gear a ) =>
						{
							return a.GearType == 303;
						} ).GearId;
				} );
			DisplayHeroGearImage( trnfNewItem10, SetHeroGear( setGear ) );
			m_characterMdl.GetComponent<SwitchEquipment>().ChangeEquipment( 10, setGear.GearId, setGear.EnchantLevel );
			m_arrHeroGear [9] = SetHeroGear( setGear );
		}
		else
		{
			DisplayHeroGearSlotReset( trnfNewItem10, 3 );
		}
		//boots
		if( listGear.Find( ( Gear a ) =>
			{
				return a.GearType == 304;
			}) != null && listSetGears.Find( ( HeroSetGear s ) =>
				{
					return s.GearId == listGear.Find( ( Gear a ) =>
						{
							return a.GearType == 304;
						} ).GearId;
				} ) != null )
		{
			HeroSetGear setGear = listSetGears.Find( ( HeroSetGear s ) =>
				{
					return s.GearId == listGear.Find( ( Gear a ) =>
						{
							return a.GearType == 304;
						} ).GearId;
				} );
			DisplayHeroGearImage( trnfNewItem11, SetHeroGear( setGear ) );
			m_characterMdl.GetComponent<SwitchEquipment>().ChangeEquipment( 11, setGear.GearId, setGear.EnchantLevel );
			m_arrHeroGear [10] = SetHeroGear( setGear );
		}
		else
		{
			DisplayHeroGearSlotReset( trnfNewItem11, 4 );
		}
		//pet
		if( listGear.Find( ( Gear a ) =>
			{
				return a.GearType == 501;
			}) != null && listSetGears.Find( ( HeroSetGear s ) =>
				{
					return s.GearId == listGear.Find( ( Gear a ) =>
						{
							return a.GearType == 501;
						} ).GearId;
				} ) != null )
		{
			// Type 501 fills Eqmt12 and index 11, with placeholder 10. Like the ring, necklace and
			// bracelet, it is not put on the model.
			HeroSetGear setGear = listSetGears.Find( ( HeroSetGear s ) =>
				{
					return s.GearId == listGear.Find( ( Gear a ) =>
						{
							return a.GearType == 501;
						} ).GearId;
				} );
			DisplayHeroGearImage( trnfNewItem12, SetHeroGear( setGear ) );
			m_arrHeroGear [11] = SetHeroGear( setGear );
		}
		else
		{
			DisplayHeroGearSlotReset( trnfNewItem12, 10 );
		}

		// Necklace and bracelet entries are counted once per index they occupy, so a necklace with
		// BattlePoint 120 adds 240 to the total. Empty indices add nothing.
		m_nTotalBattlePoint = 0;
		for( int i = 0; i < m_arrHeroGear.Length; i++ )
		{
			if( m_arrHeroGear [i] != null )
			{
				m_nTotalBattlePoint += m_arrHeroGear [i].BattlePoint;
			}
		}
		// Written through A25_TXT_008 with the integer total as its only argument.
		m_trnfBg.Find( "Displays/Display1/ImageCenterBackground/Inventory/ImageBattlePoint/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A25_TXT_008" ], m_nTotalBattlePoint );
	}

	/// <summary>
	/// Fills the info popup for one gear, section by section: header, usage requirements, up to
	/// three base attributes, comparison with the character's equipped gear, random options,
	/// attribute enchant, rune sockets and bless. Each section first hides, clears or overwrites
	/// what the previous gear left, so one popup instance serves every slot. The red highlights in
	/// requirements and comparisons come from the character's current level, stats and equipped
	/// gear.
	/// </summary>
	private void DisplayHeroGearInfo( HeroGear heroGear )
	{

		// Must come first: the first call creates m_trnfEqmtInfo, and every lookup below goes
		// through it.
		OnDisplayEquipmentPopup();

		Transform trnfEquipmentInfo = m_trnfEqmtInfo.Find( "EquipmentInfo/ImageEquipmentInfo" );

		trnfEquipmentInfo.Find( "ItemName" ).GetComponent<Text>().text = heroGear.ItemName;
		// The custom format "#,##0" groups thousands with the current culture's separator, so
		// 12345 shows as 12,345 in an English culture and 0 shows as 0.
		trnfEquipmentInfo.Find( "Item/TextBattlePower/Text" ).GetComponent<Text>().text = heroGear.BattlePoint.ToString( "#,##0" );
		// The tier line passes the gear's colour, tier and grade name, in that order, as the three
		// arguments of A03_TXT_051.
		trnfEquipmentInfo.Find( "Item/TextTier2" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_051" ], heroGear.ItemColor, heroGear.Tier, heroGear.GradeName );
		// Gear types below 200 show the hand and type rows, with A03_TXT_206 when TwoHand is set
		// and A03_TXT_205 otherwise. Types of 200 and above hide those rows.
		if( heroGear.GearType < 200 )
		{
			trnfEquipmentInfo.Find( "Item/TextHand" ).gameObject.SetActive( true );
			trnfEquipmentInfo.Find( "Item/Image" ).gameObject.SetActive( true );
			trnfEquipmentInfo.Find( "Item/TextWeapon" ).gameObject.SetActive( true );
			if( heroGear.TwoHand )
			{
				trnfEquipmentInfo.Find( "Item/TextHand" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_206" ];
			}
			else
			{
				trnfEquipmentInfo.Find( "Item/TextHand" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_205" ];
			}
		}
		else
		{
			trnfEquipmentInfo.Find( "Item/TextHand" ).gameObject.SetActive( false );
			trnfEquipmentInfo.Find( "Item/Image" ).gameObject.SetActive( false );
			trnfEquipmentInfo.Find( "Item/TextWeapon" ).gameObject.SetActive( false );
		}

		DisplayHeroGearImage( trnfEquipmentInfo.Find( "Item" ), heroGear );

		string redHexColor = "FF0000";
		Transform trnfTextOptionCnd = trnfEquipmentInfo.Find ( "TextOptionCnd" );

		// CharacterId 0 is accepted like a match with the current character. On a mismatch, both
		// the caption and the name are wrapped in A03_TXT_211 with the red hex colour.
		if( heroGear.CharacterId == 0 
			||  heroGear.CharacterId == m_character.CharacterId )
		{
			trnfTextOptionCnd.Find ( "TextJob" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_057" ];
			trnfTextOptionCnd.Find ( "TextJob/Text" ).GetComponent<Text>().text = heroGear.CharacterName;
		}
		else
		{
			trnfTextOptionCnd.Find ( "TextJob" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_211" ], redHexColor, Config.instance.Dic[ "A03_TXT_057" ] );
			trnfTextOptionCnd.Find ( "TextJob/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_211" ], redHexColor, heroGear.CharacterName );
		}

		//	Level
		if( heroGear.RequiredHeroLevel <= m_character.Level )
		{
			// The level row turns red only when RequiredHeroLevel is above the character's Level;
			// an equal level counts as met.
			trnfTextOptionCnd.Find ( "TextLvl" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_058" ];
			trnfTextOptionCnd.Find ( "TextLvl/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_059" ], heroGear.RequiredHeroLevel );
		}
		else
		{
			trnfTextOptionCnd.Find ( "TextLvl" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_211" ], redHexColor, Config.instance.Dic[ "A03_TXT_058" ] );
			trnfTextOptionCnd.Find ( "TextLvl/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_211" ], redHexColor, string.Format( Config.instance.Dic[ "A03_TXT_059" ], heroGear.RequiredHeroLevel ));
		}

		//	Stat
		Transform trnfTextStat1 = trnfTextOptionCnd.Find( "TextStat1" );
		Transform trnfTextStat2 = trnfTextOptionCnd.Find( "TextStat2" );

		// Only two requirement rows exist, and both are hidden first so a gear without
		// requirements shows none. Positive requirements are placed in the order strength,
		// agility, intelligence, stamina, and count chooses row 1 or row 2. For example, strength
		// 10 and intelligence 20 put strength in TextStat1 and intelligence in TextStat2. A third
		// positive requirement would overwrite row 2.
		trnfTextStat1.gameObject.SetActive( false );
		trnfTextStat2.gameObject.SetActive( false );

		int count = 0;

		if (heroGear.RequiredStrength > 0)
		{
			// White by default and red when the character's stat is below the requirement; exactly
			// meeting it stays white.
			string hexColor = "FFFFFF";
			//	If PlayerCondition isn't satisfied
			if (heroGear.RequiredStrength > Config.instance.SelectedPlayCharacter.CharacterStrength)
			{
				hexColor = redHexColor;
			}
			if (count == 0)
			{
				trnfTextStat1.GetComponent<Text>().text = string.Format (Config.instance.Dic[ "A03_TXT_278" ], hexColor, Config.instance.GetAttrName(1));
				trnfTextStat1.Find ( "Text" ).GetComponent<Text>().text = string.Format ( Config.instance.Dic[ "A03_TXT_211" ], hexColor, heroGear.RequiredStrength );
				trnfTextStat1.gameObject.SetActive( true );
			}
			else
			{
				trnfTextStat2.GetComponent<Text>().text = string.Format (Config.instance.Dic[ "A03_TXT_278" ], hexColor, Config.instance.GetAttrName(1));
				trnfTextStat2.Find ( "Text" ).GetComponent<Text>().text = string.Format ( Config.instance.Dic[ "A03_TXT_211" ], hexColor, heroGear.RequiredStrength );
				trnfTextStat2.gameObject.SetActive( true );
			}
			count++;
		}
	
		if( heroGear.RequiredAgility > 0 )
		{
			string hexColor = "FFFFFF";
			//	If PlayerCondition isn't satisfied
			if( heroGear.RequiredAgility > Config.instance.SelectedPlayCharacter.CharacterAgility )
			{
				hexColor = redHexColor;
			}
			if( count == 0 )
			{
				trnfTextStat1.GetComponent<Text>().text = string.Format (Config.instance.Dic[ "A03_TXT_278" ], hexColor, Config.instance.GetAttrName(2));
				trnfTextStat1.Find ( "Text" ).GetComponent<Text>().text = string.Format ( Config.instance.Dic[ "A03_TXT_211" ], hexColor, heroGear.RequiredAgility );
				trnfTextStat1.gameObject.SetActive( true );
			}
			else
			{
				trnfTextStat2.GetComponent<Text>().text = string.Format (Config.instance.Dic[ "A03_TXT_278" ], hexColor, Config.instance.GetAttrName(2));
				trnfTextStat2.Find ( "Text" ).GetComponent<Text>().text = string.Format ( Config.instance.Dic[ "A03_TXT_211" ], hexColor, heroGear.RequiredAgility );
				trnfTextStat2.gameObject.SetActive( true );
			}
			count++;
		}
	
		if( heroGear.RequiredIntelligence > 0 )
		{
			string hexColor = "FFFFFF";
			//	If PlayerCondition isn't satisfied
			if( heroGear.RequiredIntelligence > Config.instance.SelectedPlayCharacter.CharacterIntelligence )
			{
				hexColor = redHexColor;
			}
			if( count == 0 )
			{
				trnfTextStat1.GetComponent<Text>().text = string.Format (Config.instance.Dic[ "A03_TXT_278" ], hexColor, Config.instance.GetAttrName(3));
				trnfTextStat1.Find ( "Text" ).GetComponent<Text>().text = string.Format ( Config.instance.Dic[ "A03_TXT_211" ], hexColor, heroGear.RequiredIntelligence );
				trnfTextStat1.gameObject.SetActive( true );
			}
			else
			{
				trnfTextStat2.GetComponent<Text>().text = string.Format (Config.instance.Dic[ "A03_TXT_278" ], hexColor, Config.instance.GetAttrName(3));
				trnfTextStat2.Find ( "Text" ).GetComponent<Text>().text = string.Format ( Config.instance.Dic[ "A03_TXT_211" ], hexColor, heroGear.RequiredIntelligence );
				trnfTextStat2.gameObject.SetActive( true );
			}
			count++;
		}
	
		if( heroGear.RequiredStamina > 0 )
		{
			string hexColor = "FFFFFF";
			//	If PlayerCondition isn't satisfied
			if( heroGear.RequiredStamina > Config.instance.SelectedPlayCharacter.CharacterStamina )
			{
				hexColor = redHexColor;
			}
			if( count == 0 )
			{
				trnfTextStat1.GetComponent<Text>().text = string.Format (Config.instance.Dic[ "A03_TXT_278" ], hexColor, Config.instance.GetAttrName(4));
				trnfTextStat1.Find ( "Text" ).GetComponent<Text>().text = string.Format ( Config.instance.Dic[ "A03_TXT_211" ], hexColor, heroGear.RequiredStamina );
				trnfTextStat1.gameObject.SetActive( true );
			}
			else
			{
				trnfTextStat2.GetComponent<Text>().text = string.Format (Config.instance.Dic[ "A03_TXT_278" ], hexColor, Config.instance.GetAttrName(4));
				trnfTextStat2.Find ( "Text" ).GetComponent<Text>().text = string.Format ( Config.instance.Dic[ "A03_TXT_211" ], hexColor, heroGear.RequiredStamina );
				trnfTextStat2.gameObject.SetActive( true );
			}
		}

		//	Base Gear Attribute
		Transform trnfTextOption = trnfEquipmentInfo.Find( "TextOption" );
		// Base attributes use the three rows TextOpt1 to TextOpt3, which are hidden first. nOption
		// is the next free row, and positive attributes take rows in the fixed order below. Once
		// three rows are used (nOption = 4), later attributes are skipped. The first three checks
		// need no guard because they can reach at most row 3.
		for( int i = 0; i < 3; i++ )
		{
			trnfTextOption.Find( "TextOpt" + (i + 1) ).gameObject.SetActive( false );
		}
		Text text;

		int nOption = 1;

		if( heroGear.Strength > 0 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			// GetAttrName and FormatAttributeValue receive the same attribute id; across this
			// class stamina uses 4 and intelligence 3, which is why intelligence is checked after
			// stamina but still passes 3.
			text.text = Config.instance.GetAttrName(1);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(1, heroGear.Strength));
			nOption++;
		}
		if( heroGear.Agility > 0 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(2);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(2, heroGear.Agility));
			nOption++;
		}
		if( heroGear.Stamina > 0 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(4);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(4, heroGear.Stamina));
			nOption++;
		}
		if( heroGear.Intelligence > 0 && nOption < 4 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(3);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(3, heroGear.Intelligence));
			nOption++;
		}
		if( heroGear.MaxHp > 0 && nOption < 4 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(5);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(5, heroGear.MaxHp));
			nOption++;
		}
		if( heroGear.MaxMp > 0 && nOption < 4 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(6);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(6, heroGear.MaxMp));
			nOption++;
		}
		if( heroGear.PhysicalOffense > 0 && nOption < 4 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(7);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(7, heroGear.PhysicalOffense));
			nOption++;
		}
		if( heroGear.MagicalOffense > 0 && nOption < 4 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(8);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(8, heroGear.MagicalOffense));
			nOption++;
		}
		if( heroGear.PhysicalDefense > 0 && nOption < 4 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(9);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(9, heroGear.PhysicalDefense));
			nOption++;
		}
		if( heroGear.MagicalDefense > 0 && nOption < 4 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(10);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(10, heroGear.MagicalDefense));
			nOption++;
		}
		if( heroGear.Accuracy > 0 && nOption < 4 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(11);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(11, heroGear.Accuracy));
			nOption++;
		}
		if( heroGear.Dodge > 0 && nOption < 4 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(12);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(12, heroGear.Dodge));
			nOption++;
		}
		if( heroGear.Critical > 0 && nOption < 4 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(13);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(13, heroGear.Critical));
			nOption++;
		}
		if( heroGear.Block > 0 && nOption < 4 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(14);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(14, heroGear.Block));
			nOption++;
		}
		if( heroGear.AttackSpeed > 0.0f && nOption < 4 )
		{
			Debug.Log( heroGear.AttackSpeed );
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(15);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(15, heroGear.AttackSpeed));
			nOption++;
		}
		if( heroGear.MoveSpeed > 0.0f && nOption < 4 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(16);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(16, heroGear.MoveSpeed));
			nOption++;
		}
		if( heroGear.PhysicalOffenseAmp > 0 && nOption < 4 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(17);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(17, heroGear.PhysicalOffenseAmp));
			nOption++;
		}
		if( heroGear.MagicalOffenseAmp > 0 && nOption < 4 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(18);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(18, heroGear.MagicalOffenseAmp));
			nOption++;
		}
		if( heroGear.PhysicalDefenseAmp > 0 && nOption < 4 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(29);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(29, heroGear.PhysicalDefenseAmp));
			nOption++;
		}
		if( heroGear.MagicalDefenseAmp > 0 && nOption < 4 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(30);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(30, heroGear.MagicalDefenseAmp));
			nOption++;
		}
		if( heroGear.HpAmp > 0 && nOption < 4 )
		{
			trnfTextOption.Find ( "TextOpt" + nOption ).gameObject.SetActive( true );
			text = trnfTextOption.Find ( "TextOpt" + nOption ).GetComponent<Text>();
			text.text = Config.instance.GetAttrName(19);
			trnfTextOption.Find ( "TextOpt" + nOption + "/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(19, heroGear.HpAmp));
			nOption++;
		}

		// Disassembly yield, MagicPowderCount, grouped with "#,##0".
		trnfEquipmentInfo.Find( "TextDisassemble/Text" ).GetComponent<Text>().text = heroGear.MagicPowderCount.ToString( "#,##0" );

		//ENCHANT
		Transform trnfItemInfo = m_trnfEqmtInfo.Find( "EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionChange" );
		trnfItemInfo.GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_076" ];
		int nItemInfoChildCount = trnfItemInfo.childCount;
		// Clears the comparison rows left by the previous gear. DestroyImmediate removes the child
		// at once, so GetChild(0) moves on to the next one; the deferred Object.Destroy would
		// return the same child on every pass.
		for( int i = 0; i < nItemInfoChildCount; i++ )
		{
			GameObject.DestroyImmediate( trnfItemInfo.GetChild( 0 ).gameObject );
		}
		trnfItemInfo.gameObject.SetActive( true );

		int currSlot = heroGear.EquippedSlotId;
		// Compares against what the character wears in this gear's EquippedSlotId. For slot 2 the
		// code also checks slot 3, and for slot 4 it checks slot 5; that second slot is used only
		// when the first is empty.
		HeroGear heroGearEquipped = m_character.GetEquippedHeroGear( currSlot );

		//	For 2-sided Slot
		HeroGear heroGearEquipped2 = null;
		if( currSlot == 2 || currSlot == 4 )
		{
			heroGearEquipped2 = m_character.GetEquippedHeroGear( currSlot + 1);
			if( heroGearEquipped == null
				&& heroGearEquipped2 != null )
			{
				heroGearEquipped = heroGearEquipped2;
			}
		}
			
		// With nothing equipped there is nothing to compare, so the section and its ImageSplit1
		// divider are hidden.
		if( heroGearEquipped == null )
		{
			trnfItemInfo.gameObject.SetActive( false );
			m_trnfEqmtInfo.Find( "EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit1" ).gameObject.SetActive( false );
		}
		else
		{
			trnfItemInfo.gameObject.SetActive( true );
			m_trnfEqmtInfo.Find( "EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit1" ).gameObject.SetActive( true );

			// sColor1 is applied to gains and sColor2 to losses by MakeTextOptRare.
			string sColor1 = "74E521";
			string sColor2 = "FF0000";
			float value;
			//	Strength
			value = (heroGear.TotalStrength - heroGearEquipped.TotalStrength);
			// For each stat, the difference is this gear's total minus the equipped gear's total,
			// and only non-zero differences get a row. For example, 150 against 120 gives 30 in
			// sColor1, and 100 against 120 gives -20, shown as 20 in sColor2.
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 1, value, sColor1, sColor2 );
			}

			//	Agility
			value = (heroGear.TotalAgility - heroGearEquipped.TotalAgility);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 2, value, sColor1, sColor2 );
			}

			//	Intelligence
			value = (heroGear.TotalIntelligence - heroGearEquipped.TotalIntelligence);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 3, value, sColor1, sColor2 );
			}

			//	Stamina
			value = (heroGear.TotalStamina - heroGearEquipped.TotalStamina);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 4, value, sColor1, sColor2 );
			}

			//	MaxHp
			value = (heroGear.TotalMaxHp - heroGearEquipped.TotalMaxHp);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 5, value, sColor1, sColor2 );
			}

			//	MaxMp
			value = (heroGear.TotalMaxMp - heroGearEquipped.TotalMaxMp);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 6, value, sColor1, sColor2 );
			}

			//	PhysicalOffense
			value = (heroGear.TotalPhysicalOffense - heroGearEquipped.TotalPhysicalOffense);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 7, value, sColor1, sColor2 );
			}

			//	MagicalOffense
			value = (heroGear.TotalMagicalOffense - heroGearEquipped.TotalMagicalOffense);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 8, value, sColor1, sColor2 );
			}

			//	PhysicalDefense
			value = (heroGear.TotalPhysicalDefense - heroGearEquipped.TotalPhysicalDefense);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 9, value, sColor1, sColor2 );
			}

			//	MagicalDefense
			value = (heroGear.TotalMagicalDefense - heroGearEquipped.TotalMagicalDefense);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 10, value, sColor1, sColor2 );
			}

			//	Accuracy
			value = (heroGear.TotalAccuracy - heroGearEquipped.TotalAccuracy);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 11, value, sColor1, sColor2 );
			}

			//	Dodge
			value = (heroGear.TotalDodge - heroGearEquipped.TotalDodge);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 12, value, sColor1, sColor2 );
			}

			//	Critical
			value = (heroGear.TotalCritical - heroGearEquipped.TotalCritical);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 13, value, sColor1, sColor2 );
			}

			//	Block
			value = (heroGear.TotalBlock - heroGearEquipped.TotalBlock);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 14, value, sColor1, sColor2 );
			}

			//	AttackSpeed
			value = (heroGear.TotalAttackSpeed - heroGearEquipped.TotalAttackSpeed);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 15, value, sColor1, sColor2 );
			}

			//	MoveSpeed
			value = (heroGear.TotalMoveSpeed - heroGearEquipped.TotalMoveSpeed);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 16, value, sColor1, sColor2 );
			}

			//	PhysicalOffenseAmp
			value = (heroGear.TotalPhysicalOffenseAmp - heroGearEquipped.TotalPhysicalOffenseAmp) * 10000;
			// Amp differences are multiplied by 10000 before formatting, so totals that differ by
			// 0.0125 reach FormatAttributeValue as 125. The defence amps below use attribute ids
			// 29 and 30.
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 17, value, sColor1, sColor2 );
			}

			//	MagicalOffenseAmp
			value = (heroGear.TotalMagicalOffenseAmp - heroGearEquipped.TotalMagicalOffenseAmp) * 10000;
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 18, value, sColor1, sColor2 );
			}

			//	HpAmp
			value = (heroGear.TotalHpAmp - heroGearEquipped.TotalHpAmp) * 10000;
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 19, value, sColor1, sColor2 );
			}

			//	MaxMpAmp
			value = (heroGear.TotalMpAmp - heroGearEquipped.TotalMpAmp) * 10000;
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 20, value, sColor1, sColor2 );
			}

			//	HpPerSecond
			value = (heroGear.TotalHpPerSecond - heroGearEquipped.TotalHpPerSecond);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 21, value, sColor1, sColor2 );
			}

			//	MpPerSecond
			value = (heroGear.TotalMpPerSecond - heroGearEquipped.TotalMpPerSecond);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 22, value, sColor1, sColor2 );
			}

			//	HpPerHit
			value = (heroGear.TotalHpPerHit - heroGearEquipped.TotalHpPerHit);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 23, value, sColor1, sColor2 );
			}

			//	MpPerHit
			value = (heroGear.TotalMpPerHit - heroGearEquipped.TotalMpPerHit);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 24, value, sColor1, sColor2 );
			}

			//	AddDamage
			value = (heroGear.TotalAddDamage - heroGearEquipped.TotalAddDamage);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 25, value, sColor1, sColor2 );
			}

			//	DamageReduction
			value = (heroGear.TotalDamageReduction - heroGearEquipped.TotalDamageReduction);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 26, value, sColor1, sColor2 );
			}

			//	OptDamageReflex
			value = (heroGear.TotalOptDamageReflex - heroGearEquipped.TotalOptDamageReflex);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 27, value, sColor1, sColor2 );
			}

			//	AllStat
			value = (heroGear.TotalAllStat - heroGearEquipped.TotalAllStat);
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 28, value, sColor1, sColor2 );
			}
			//	PhysicalDefenseAmp
			value = (heroGear.TotalPhysicalDefenseAmp - heroGearEquipped.TotalPhysicalDefenseAmp) * 10000;
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 29, value, sColor1, sColor2 );
			}
			//	MagicalDefenseAmp
			value = (heroGear.TotalMagicalDefenseAmp - heroGearEquipped.TotalMagicalDefenseAmp) * 10000;
			if ( value != 0 )
			{
				MakeTextOptRare( trnfItemInfo, 30, value, sColor1, sColor2 );
			}
		}

		//CHANGE OPTION
		Transform trnfItemInfo2 = m_trnfEqmtInfo.Find( "EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionRare" );
		Transform trnfItemInfo2Parent = m_trnfEqmtInfo.Find( "EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content" );
		trnfItemInfo2.GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_109" ];
		int nItemInfo2ChildCount = trnfItemInfo2.childCount;
		// Destroys children from the last down to index 1, keeping child 0. Going from the end
		// keeps each index pointing at a child that still exists after the previous
		// DestroyImmediate.
		for( int i = nItemInfo2ChildCount - 1; i > 0; i-- )
		{
			Transform child = trnfItemInfo2.GetChild( i );
			GameObject.DestroyImmediate( child.gameObject );
		}
		trnfItemInfo2.Find( "TextNo" ).gameObject.SetActive( false );

		//	Strength
		if( heroGear.OptStrength > 0 )
		{
			// Option rows are created without colours, so MakeTextOptRare uses its white defaults.
			// Only values above zero are listed, in attribute-id order from 1 to 30.
			MakeTextOptRare( trnfItemInfo2, 1, heroGear.OptStrength );
		}

		//	Agility
		if( heroGear.OptAgility > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 2, heroGear.OptAgility );
		}

		//	Intelligence
		if( heroGear.OptIntelligence > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 3, heroGear.OptIntelligence );
		}

		//	Stamina
		if( heroGear.OptStamina > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 4, heroGear.OptStamina );
		}

		//	MaxHp
		if( heroGear.OptMaxHp > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 5, heroGear.OptMaxHp );
		}

		//	MaxMp
		if( heroGear.OptMaxMp > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 6, heroGear.OptMaxMp );
		}

		//	PhysicalOffense
		if( heroGear.OptPhysicalOffense > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 7, heroGear.OptPhysicalOffense );
		}

		//	MagicalOffense
		if( heroGear.OptMagicalOffense > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 8, heroGear.OptMagicalOffense );
		}

		//	PhysicalDefense
		if( heroGear.OptPhysicalDefense > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 9, heroGear.OptPhysicalDefense );
		}

		//	MagicalDefense
		if( heroGear.OptMagicalDefense > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 10, heroGear.OptMagicalDefense );
		}

		//	Accuracy
		if( heroGear.OptAccuracy > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 11, heroGear.OptAccuracy );
		}

		//	Dodge
		if( heroGear.OptDodge > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 12, heroGear.OptDodge );
		}

		//	Critical
		if( heroGear.OptCritical > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 13, heroGear.OptCritical );
		}

		//	Block
		if( heroGear.OptBlock > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 14, heroGear.OptBlock );
		}

		//	AttackSpeed
		if( heroGear.OptAttackSpeed > 0.0f )
		{
			MakeTextOptRare( trnfItemInfo2, 15, heroGear.OptAttackSpeed );
		}

		//	MoveSpeed
		if( heroGear.OptMoveSpeed > 0.0f )
		{
			MakeTextOptRare( trnfItemInfo2, 16, heroGear.OptMoveSpeed );
		}

		//	PhysicalOffenseAmp
		if( heroGear.OptPhysicalOffenseAmp > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 17, heroGear.OptPhysicalOffenseAmp );
		}

		//	MagicalOffenseAmp
		if( heroGear.OptMagicalOffenseAmp > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 18, heroGear.OptMagicalOffenseAmp );
		}

		//	HpAmp
		if( heroGear.OptHpAmp > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 19, heroGear.OptHpAmp );
		}

		//	MpAmp
		if( heroGear.OptMpAmp > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 20, heroGear.OptMpAmp );
		}

		//	HpPerSecond
		if( heroGear.OptHpPerSecond > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 21, heroGear.OptHpPerSecond );
		}

		//	MpPerSecond
		if( heroGear.OptMpPerSecond > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 22, heroGear.OptMpPerSecond );
		}

		//	HpPerHit
		if( heroGear.OptHpPerHit > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 23, heroGear.OptHpPerHit );
		}

		//	MpPerHit
		if( heroGear.OptMpPerHit > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 24, heroGear.OptMpPerHit );
		}

		//	AddDamage
		if( heroGear.OptAddDamage > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 25, heroGear.OptAddDamage );
		}

		//	DamageReduction
		if( heroGear.OptDamageReduction > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 26, heroGear.OptDamageReduction );
		}

		//	OptDamageReflex
		if( heroGear.OptDamageReflex > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 27, heroGear.OptDamageReflex );
		}

		//	AllStat
		if( heroGear.OptAllStat > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 28, heroGear.OptAllStat );
		}

		//	PhysicalDefenseAmp
		if( heroGear.OptPhysicalDefenseAmp > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 29, heroGear.OptPhysicalDefenseAmp );
		}

		//	MagicalDefenseAmp
		if( heroGear.OptMagicalDefenseAmp > 0 )
		{
			MakeTextOptRare( trnfItemInfo2, 30, heroGear.OptMagicalDefenseAmp );
		}

		// After the clear, one child is left. A count below 2 therefore means no option row was
		// added here, and in that case the TextNo label is shown again.
		if( trnfItemInfo2.childCount < 2 )
		{
			trnfItemInfo2.Find( "TextNo" ).gameObject.SetActive( true );
		}

		//	ATTRIBUTE ENCHANT
		Transform parent = m_trnfEqmtInfo.Find( "EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content" );
		Transform trnfTextOptionGem = parent.Find( "TextOptionAttr" );
		// The header shows the current and the maximum attribute enchant level, with the maximum
		// taken from the gear's Grade row. Level 0 shows TextNo and hides both TextAttr rows.
		// Otherwise up to two attributes from GetGearAttrEnchantLevelAttrList fill TextAttr0 and
		// TextAttr1, and any row without an attribute is hidden. Gear built by SetHeroGear has
		// AttrEnchantLevel 0, so it takes the TextNo branch.
		if( heroGear.attrEnchantEnabled )
		{
			Grade grade = Config.instance.GradeList.Find( ( Grade g ) =>
				{
					return g.GradeId == heroGear.Grade;
				});

			int maxLevel = grade.MaxGearAttrEnchantLevel;
			trnfTextOptionGem.GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_138" ], heroGear.AttrEnchantLevel, maxLevel);
			trnfTextOptionGem.gameObject.SetActive( true );
			parent.Find( "ImageSplit2" ).gameObject.SetActive( true );

			if( heroGear.AttrEnchantLevel == 0 )
			{
				trnfTextOptionGem.Find( "TextNo" ).gameObject.SetActive( true );

				for( int i = 0; i < 2; i++ )
				{
					trnfTextOptionGem.Find( "TextAttr" + i ).gameObject.SetActive( false );
				}
			}
			else
			{
				trnfTextOptionGem.Find( "TextNo" ).gameObject.SetActive( false );

				List<GearAttrEnchantLevelAttr> listAttr = heroGear.GetGearAttrEnchantLevelAttrList();
				Transform trnfTextAttr;

				int nTextAttrCount = 2;
				for( int i = 0; i < nTextAttrCount; i++ )
				{
					if( i < listAttr.Count )
					{
						trnfTextAttr = trnfTextOptionGem.Find( "TextAttr" + i );
						trnfTextAttr.gameObject.SetActive( true );
						trnfTextAttr.GetComponent<Text>().text = Config.instance.GetAttrName( listAttr[i].AttrId );
						// The icon name uses the last two decimal digits of the gear type's
						// AttrEnchantMaterialItemId: an id of 40312 would load elem_12.
						trnfTextAttr.Find ( "Image" ).GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>( "gui_equipments", "elem_" + Config.instance.GearTypeList.Find( (GearType a) => { return a.GearTypeId == heroGear.GearType; } ).AttrEnchantMaterialItemId % 100 );
						trnfTextAttr.Find ( "Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue( listAttr[i].AttrId, listAttr[i].Value ));
					}
					else
					{
						trnfTextOptionGem.Find( "TextAttr" + i ).gameObject.SetActive( false );
					}
				}
			}

		}
		else
		{
			trnfTextOptionGem.gameObject.SetActive( false );
			parent.Find( "ImageSplit2" ).gameObject.SetActive( false );
		}

		//GEM SOCKET
		Transform trnfTextOptionPiercing = parent.Find( "TextOptionPiercing" );
		Grade gradeEnchant = Config.instance.GradeList.Find( ( Grade g ) =>
			{
				return g.GradeId == heroGear.Grade;
			});

		// Rune sockets appear only when both the gear and its grade allow rune enchanting;
		// otherwise the section and ImageSplit3 are hidden. The gear type's rune list decides how
		// many rows appear, filled as TextP0, TextP1 and so on in list order, so the prefab needs
		// at least that many TextP children.
		if( heroGear.RuneEnchantEnabled && gradeEnchant.RuneEnchantEnabled)
		{
			trnfTextOptionPiercing.gameObject.SetActive( true );
			parent.Find( "ImageSplit3" ).gameObject.SetActive( true );
			trnfTextOptionPiercing.GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_401" ];
			List<GearTypeRune> listRune = Config.instance.GearTypeRuneList.FindAll( ( GearTypeRune a ) => { return a.GearType == heroGear.GearType; } );
			parent.Find( "ImageSplit3" ).gameObject.SetActive( true );
			trnfTextOptionPiercing.gameObject.SetActive( true );
			// Rows shown for an earlier gear with more runes are hidden first.
			for( int i = 0; i < trnfTextOptionPiercing.childCount; i++ )
			{
				if( trnfTextOptionPiercing.GetChild( i ).name.StartsWith( "TextP" ) )
				{
					trnfTextOptionPiercing.GetChild( i ).gameObject.SetActive( false );
				}
			}
			for( int i = 0; i < listRune.Count; i++ )
			{
				Transform trnfTextPiercing = trnfTextOptionPiercing.Find( "TextP" + i );
				trnfTextPiercing.gameObject.SetActive( true );
				HeroGearRune hgr = heroGear.HeroGearRuneList.Find( ( HeroGearRune a ) => { return a.RuneId == listRune[i].RuneId; } );
				// A rune the gear holds shows its own attribute, icon and current value. A rune
				// the gear lacks shows the rune's default attribute with value 0. Both show the
				// configured maximum for this gear, grade and rune through A03_TXT_398, or
				// A05_TXT_236 when there is no setting or its MaxValue is 0 or below.
				if( hgr != null )
				{
					trnfTextPiercing.GetComponent<Text>().text = Config.instance.GetAttrName( hgr.AttrId );
					GearRune geR = Config.instance.GearRuneList.Find( ( GearRune a ) => { return a.RuneId == hgr.RuneId; } );
					// The socket icon name uses the last two digits of the rune's material item
					// id, as the element icon does above.
					trnfTextPiercing.Find ( "Image" ).GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>( "gui_equipments", "socket_" + geR.MaterialItemId % 100 );
					trnfTextPiercing.Find ( "Text" ).GetComponent<Text>().text = Config.instance.FormatAttributeValue( hgr.AttrId, hgr.Value );
					GearRuneEnchantSetting gres = Config.instance.GearRuneEnchantSettingList.Find( ( GearRuneEnchantSetting a ) => { return a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == hgr.RuneId; } );
					if( gres != null )
					{
						trnfTextPiercing.Find ( "TextMax" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_398" ], Config.instance.FormatAttributeValue( hgr.AttrId, gres.MaxValue ));
						if( gres.MaxValue <= 0 )
						{
							trnfTextPiercing.Find ( "TextMax" ).GetComponent<Text>().text = Config.instance.Dic[ "A05_TXT_236" ];
						}
					}
					else
					{
						trnfTextPiercing.Find ( "TextMax" ).GetComponent<Text>().text = Config.instance.Dic[ "A05_TXT_236" ];
					}
				}
				else
				{
					GearRune geR = Config.instance.GearRuneList.Find( ( GearRune a ) => { return a.RuneId == listRune[i].RuneId; } );
					trnfTextPiercing.GetComponent<Text>().text = Config.instance.GetAttrName( geR.AttrId );
					trnfTextPiercing.Find ( "Image" ).GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>( "gui_equipments", "socket_" + geR.MaterialItemId % 100 );
					trnfTextPiercing.Find ( "Text" ).GetComponent<Text>().text = "0";
					GearRuneEnchantSetting gres = Config.instance.GearRuneEnchantSettingList.Find( ( GearRuneEnchantSetting a ) => { return a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == listRune[i].RuneId; } );
					if( gres != null )
					{
						trnfTextPiercing.Find ( "TextMax" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_398" ], Config.instance.FormatAttributeValue( geR.AttrId, gres.MaxValue ));
						if( gres.MaxValue <= 0 )
						{
							trnfTextPiercing.Find ( "TextMax" ).GetComponent<Text>().text = Config.instance.Dic[ "A05_TXT_236" ];
						}
					}
					else
					{
						trnfTextPiercing.Find ( "TextMax" ).GetComponent<Text>().text = Config.instance.Dic[ "A05_TXT_236" ];
					}
				}
			}
		}
		else
		{
			trnfTextOptionPiercing.gameObject.SetActive( false );
			parent.Find( "ImageSplit3" ).gameObject.SetActive( false );
		}

		//BLESS
		Transform trnfTextOptionBless = m_trnfEqmtInfo.Find( "EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionBless" );
		trnfTextOptionBless.GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_173" ];
		// Hidden together with ImageSplit4 when the five bless values add up to 0. Otherwise a
		// single row exists, so it shows only the first positive value in the order strength,
		// agility, stamina, intelligence, critical, with critical named through attribute id 13.
		if( heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength
			+ heroGear.BlessCritical == 0 )
		{
			trnfTextOptionBless.gameObject.SetActive( false );
			m_trnfEqmtInfo.Find( "EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit4" ).gameObject.SetActive( false );
		}
		else
		{
			trnfTextOptionBless.gameObject.SetActive( true );
			m_trnfEqmtInfo.Find( "EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit4" ).gameObject.SetActive( true );
			if( heroGear.BlessStrength > 0 )
			{
				trnfTextOptionBless.Find ( "TextBless" ).GetComponent<Text>().text = Config.instance.GetAttrName(1);
				trnfTextOptionBless.Find ( "TextBless/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(1, heroGear.BlessStrength) );
			}
			else if( heroGear.BlessAgility > 0 )
			{
				trnfTextOptionBless.Find ( "TextBless" ).GetComponent<Text>().text = Config.instance.GetAttrName(2);
				trnfTextOptionBless.Find ( "TextBless/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(2, heroGear.BlessAgility) );
			}
			else if( heroGear.BlessStamina > 0 )
			{
				trnfTextOptionBless.Find ( "TextBless" ).GetComponent<Text>().text = Config.instance.GetAttrName(4);
				trnfTextOptionBless.Find ( "TextBless/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(4, heroGear.BlessStamina) );
			}
			else if( heroGear.BlessIntelligence > 0 )
			{
				trnfTextOptionBless.Find ( "TextBless" ).GetComponent<Text>().text = Config.instance.GetAttrName(3);
				trnfTextOptionBless.Find ( "TextBless/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(3, heroGear.BlessIntelligence) );
			}
			else if( heroGear.BlessCritical > 0 )
			{
				trnfTextOptionBless.Find ( "TextBless" ).GetComponent<Text>().text = Config.instance.GetAttrName(13);
				trnfTextOptionBless.Find ( "TextBless/Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_207" ], Config.instance.FormatAttributeValue(13, heroGear.BlessCritical) );
			}
		}

		//	Weapon
		trnfEquipmentInfo.Find( "Item/TextWeapon" ).GetComponent<Text>().text = heroGear.GearTypeName;
	}

	/// Util
	private void DisplayHeroGearImage( Transform trnfSlot, HeroGear heroGear )
	{
		// Draws one gear into a slot layout with ImageEquipment, TextTier, ImageOption and
		// ImageFrame children; it is used for the twelve tab slots and for the popup's Item block.
		// Sprite names come from the gear: eqmt_ plus GearId, and grd_ plus the grade padded to
		// two digits, so grade 4 loads grd_04. The opt_ badge appears only when the gear has a
		// bless value.
		trnfSlot.Find ( "ImageEquipment" ).gameObject.SetActive( true );
		trnfSlot.Find ( "ImageEquipment" ).GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>( "gui_equipments", "eqmt_" + heroGear.GearId );
		SetTierTextColor( trnfSlot.Find( "TextTier" ), heroGear.Tier );
		if( heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength + heroGear.BlessCritical > 0 )
		{
			trnfSlot.Find ( "ImageOption" ).gameObject.SetActive( true );
			trnfSlot.Find ( "ImageOption" ).GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>( "gui_equipments", "opt_" + heroGear.Grade.ToString( "00" ) );
		}
		else
		{
			trnfSlot.Find ( "ImageOption" ).gameObject.SetActive( false );
		}
		trnfSlot.Find ( "ImageFrame" ).GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>( "gui_equipments", "grd_" + heroGear.Grade.ToString( "00" ) );
		// ImageItemDis is optional. When the layout has it, it is hidden and its caption is
		// refreshed.
		if( trnfSlot.Find( "ImageItemDis" ) != null )
		{
			trnfSlot.Find( "ImageItemDis" ).gameObject.SetActive( false );
			trnfSlot.Find( "ImageItemDis/Text" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_TXT_039" ];//ItemDiscription
		}
	}

	/// <summary>
	/// Turns a slot back into an empty placeholder: no option badge, the grd_01 frame, and the
	/// gui_growth sprite img_noeqm_ plus the number padded to two digits, so 7 gives img_noeqm_07.
	/// The number selects the placeholder picture chosen by DisplayEquipmentImage and is not the
	/// array index.
	/// </summary>
	private void DisplayHeroGearSlotReset( Transform trnfSlot, int nSlotNo )
	{
		trnfSlot.Find ( "ImageOption" ).gameObject.SetActive( false );
		trnfSlot.Find ( "ImageFrame" ).GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>( "gui_equipments", "grd_01" );
		trnfSlot.Find ( "ImageEquipment" ).GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>( "gui_growth", "img_noeqm_" + nSlotNo.ToString( "00" ) );
	}

	/// <summary>
	/// Presses on empty slots do nothing; otherwise the info popup opens for the HeroGear built for
	/// the current tier. nSlotNo is the zero-based array index captured when the buttons were
	/// wired.
	/// </summary>
	private void ClickEqmtSlot( int nSlotNo )
	{
		if( m_arrHeroGear[nSlotNo] != null )
		{
			DisplayHeroGearInfo( m_arrHeroGear[nSlotNo] );
		}
	}

	/// <summary>
	/// Shortcut dispatcher keyed 0 to 8. It switches the main camera on through GameUI, runs the
	/// shortcut and then closes the growth popup; it checks no menu activation.
	/// </summary>
	private void ClickMoveImmediately( int nNum )
	{
		_gameUI.ToggleMainCamera (true);
		switch( nNum )
		{
			case 0:
				_gameUI.ShortCutRefinery(11);
				break;
			case 1:
				_gameUI.ShortCutRefinery(12);
				break;
			case 2:
				_gameUI.ShortCutRefinery(13);
				break;
			case 3:
				_gameUI.OpenDungeonPopup();
				break;
			case 4:
				_gameUI.OpenVIPPopup();
				break;
			case 5:
				_gameUI.OpenHonorPopup();
				break;
			case 6:
				_gameUI.OpenAchievePopup( 0 );
				break;
			case 7:
				_gameUI.OpenCharacterPopup( 3 );
				break;
			case 8:
				_gameUI.OpenCharacterPopup( 4 );
				break;
		}
		_gameUI.CloseGrowthPopup (false);
	}
		
	/// <summary>
	/// Adds one attribute row under trnfParant by cloning the TextOpt template, then resets
	/// anchoring, offsets, scale and rotation so the row lays out like its siblings. Zero and
	/// positive values use sColor1 and A03_TXT_209. Negative values use sColor2, A03_TXT_210 and
	/// the absolute value, so -20 shows as 20 in the second colour. Both colours default to white,
	/// which the option section relies on.
	/// </summary>
	private void MakeTextOptRare( Transform trnfParant, int attrid, float nValue, string sColor1 = "FFFFFF", string sColor2 = "FFFFFF" )
	{
		Transform trnfTextOpt = Instantiate( m_trnfOptPref, trnfParant.position, Quaternion.identity ) as Transform;
		RectTransform trnfTextrt = trnfTextOpt.GetComponent<RectTransform>();
		trnfTextrt.SetParent( trnfParant );
		trnfTextrt.anchoredPosition3D = new Vector3( 0, 0, 0 );
		trnfTextrt.offsetMax = new Vector2( 0, 1 );
		trnfTextrt.offsetMin = new Vector2( 0, 1 );
		trnfTextrt.localScale = new Vector3( 1, 1, 1 );
		trnfTextrt.localEulerAngles = new Vector3( 0, 0, 0 );

		if( nValue >= 0 )
		{
			trnfTextOpt.GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_211" ], sColor1, Config.instance.GetAttrName( attrid ) );
			trnfTextOpt.Find ( "Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_209" ], sColor1, Config.instance.FormatAttributeValue( attrid, nValue ) );
		}
		else
		{
			trnfTextOpt.GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_211" ], sColor2, Config.instance.GetAttrName( attrid ) );
			trnfTextOpt.Find ( "Text" ).GetComponent<Text>().text = string.Format( Config.instance.Dic[ "A03_TXT_210" ], sColor2, Config.instance.FormatAttributeValue( attrid, Mathf.Abs( nValue ) ) );
		}
	}

	/// <summary>
	/// Hex colour string for tiers 1 to 5; any other tier returns string.Empty.
	/// </summary>
	public string ItemColor( int tier )
	{
		switch( tier )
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
		}

		return string.Empty;
	}

	/// <summary>
	/// Localised grade name for grades 1 to 5, from keys A03_TXT_034 to A03_TXT_038; other grades
	/// return string.Empty.
	/// </summary>
	public string ItemGradeString( int grade )
	{
		switch( grade )
		{
			case 1:
				return Config.instance.Dic[ "A03_TXT_034" ];
			case 2:
				return Config.instance.Dic[ "A03_TXT_035" ];
			case 3:
				return Config.instance.Dic[ "A03_TXT_036" ];
			case 4:
				return Config.instance.Dic[ "A03_TXT_037" ];
			case 5:
				return Config.instance.Dic[ "A03_TXT_038" ];
		}

		return string.Empty;
	}

	/// <summary>
	/// Builds a display-only HeroGear for a preset set row. The gear is not owned, is identified,
	/// has an empty account id, and keeps the row's grade and enchant level. It gets the tier's
	/// maximum elemental level and the gear's maximum socket count, and every attribute takes the
	/// MaxValue of its GearAttr row.
	/// </summary>
	private HeroGear SetHeroGear( HeroSetGear setGear )
	{
		List<GearAttr> listGearAttr = Config.instance.GearAttrList.FindAll( ( GearAttr a ) => { return a.GearId == setGear.GearId; } );
		HeroGear heroGear = new HeroGear
		{
			AccountHeroGearId = string.Empty,
			GearId = setGear.GearId,
			Grade = setGear.Grade,
			Owned = false,
			Identified = true,
			EnchantLevel = setGear.EnchantLevel,
			ElementalId = 0,
			ElementalLevel = Config.instance.GearTierList.Find( ( GearTier a ) => { return a.Tier == setGear.Tier; } ).MaxElementalLevel,
			SocketCount = Config.instance.GearList.Find( ( Gear a ) => { return a.GearId == setGear.GearId; } ).MaxSocketCount
		};

		// Each line checks whether the gear has a row for that attribute in that category; if so,
		// the attribute id is passed on, otherwise 0 is passed as the id. Base values use type 1,
		// options type 2 and bless type 3. The (int) casts truncate, so a MaxValue of 12.7 becomes
		// 12, while attack and move speed keep their fractions.
		heroGear.Strength = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 1 && a.Type == GearAttrType.BASE; } ) != null ? 1 : 0 );
		heroGear.Agility = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 2 && a.Type == GearAttrType.BASE; } ) != null ? 2 : 0 );
		heroGear.Stamina = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 4 && a.Type == GearAttrType.BASE; } ) != null ? 4 : 0 );
		heroGear.Intelligence = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 3 && a.Type == GearAttrType.BASE; } ) != null ? 3 : 0 );
		heroGear.MaxHp = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 5 && a.Type == GearAttrType.BASE; } ) != null ? 5 : 0 );
		heroGear.MaxMp = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 6 && a.Type == GearAttrType.BASE; } ) != null ? 6 : 0 );
		heroGear.PhysicalOffense = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 7 && a.Type == GearAttrType.BASE; } ) != null ? 7 : 0 );
		heroGear.MagicalOffense = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 8 && a.Type == GearAttrType.BASE; } ) != null ? 8 : 0 );
		heroGear.PhysicalDefense = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 9 && a.Type == GearAttrType.BASE; } ) != null ? 9 : 0 );
		heroGear.MagicalDefense = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 10 && a.Type == GearAttrType.BASE; } ) != null ? 10 : 0 );
		heroGear.Accuracy = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 11 && a.Type == GearAttrType.BASE; } ) != null ? 11 : 0 );
		heroGear.Dodge = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 12 && a.Type == GearAttrType.BASE; } ) != null ? 12 : 0 );
		heroGear.Critical = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 13 && a.Type == GearAttrType.BASE; } ) != null ? 13 : 0 );
		heroGear.Block = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 14 && a.Type == GearAttrType.BASE; } ) != null ? 14 : 0 );
		heroGear.AttackSpeed = SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 15 && a.Type == GearAttrType.BASE; } ) != null ? 15 : 0 );
		heroGear.MoveSpeed = SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 16 && a.Type == GearAttrType.BASE; } ) != null ? 16 : 0 );
		heroGear.PhysicalOffenseAmp = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 17 && a.Type == GearAttrType.BASE; } ) != null ? 17 : 0 );
		heroGear.MagicalOffenseAmp = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 18 && a.Type == GearAttrType.BASE; } ) != null ? 18 : 0 );
		heroGear.PhysicalDefenseAmp = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 29 && a.Type == GearAttrType.BASE; } ) != null ? 29 : 0 );
		heroGear.MagicalDefenseAmp = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 30 && a.Type == GearAttrType.BASE; } ) != null ? 30 : 0 );
		heroGear.HpAmp = (int)SetAttrValue( setGear.GearId, 1, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 19 && a.Type == GearAttrType.BASE; } ) != null ? 19 : 0 );

		heroGear.OptStrength = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 1 && a.Type == GearAttrType.OPTION; } ) != null ? 1 : 0 );
		heroGear.OptAgility = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 2 && a.Type == GearAttrType.OPTION; } ) != null ? 2 : 0 );
		heroGear.OptIntelligence = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 3 && a.Type == GearAttrType.OPTION; } ) != null ? 3 : 0 );
		heroGear.OptStamina = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 4 && a.Type == GearAttrType.OPTION; } ) != null ? 4 : 0 );
		heroGear.OptMaxHp = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 5 && a.Type == GearAttrType.OPTION; } ) != null ? 5 : 0 );
		heroGear.OptMaxMp = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 6 && a.Type == GearAttrType.OPTION; } ) != null ? 6 : 0 );
		heroGear.OptPhysicalOffense = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 7 && a.Type == GearAttrType.OPTION; } ) != null ? 7 : 0 );
		heroGear.OptMagicalOffense = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 8 && a.Type == GearAttrType.OPTION; } ) != null ? 8 : 0 );
		heroGear.OptPhysicalDefense = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 9 && a.Type == GearAttrType.OPTION; } ) != null ? 9 : 0 );
		heroGear.OptMagicalDefense = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 10 && a.Type == GearAttrType.OPTION; } ) != null ? 10 : 0 );
		heroGear.OptAccuracy = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 11 && a.Type == GearAttrType.OPTION; } ) != null ? 11 : 0 );
		heroGear.OptDodge = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 12 && a.Type == GearAttrType.OPTION; } ) != null ? 12 : 0 );
		heroGear.OptCritical = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 13 && a.Type == GearAttrType.OPTION; } ) != null ? 13 : 0 );
		heroGear.OptBlock = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 14 && a.Type == GearAttrType.OPTION; } ) != null ? 14 : 0 );
		heroGear.OptAttackSpeed = SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 15 && a.Type == GearAttrType.OPTION; } ) != null ? 15 : 0 );
		heroGear.OptMoveSpeed = SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 16 && a.Type == GearAttrType.OPTION; } ) != null ? 16 : 0 );
		heroGear.OptPhysicalOffenseAmp = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 17 && a.Type == GearAttrType.OPTION; } ) != null ? 17 : 0 );
		heroGear.OptMagicalOffenseAmp = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 18 && a.Type == GearAttrType.OPTION; } ) != null ? 18 : 0 );
		heroGear.OptHpAmp = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 19 && a.Type == GearAttrType.OPTION; } ) != null ? 19 : 0 );
		heroGear.OptMpAmp = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 20 && a.Type == GearAttrType.OPTION; } ) != null ? 20 : 0 );
		heroGear.OptHpPerSecond = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 21 && a.Type == GearAttrType.OPTION; } ) != null ? 21 : 0 );
		heroGear.OptMpPerSecond = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 22 && a.Type == GearAttrType.OPTION; } ) != null ? 22 : 0 );
		heroGear.OptHpPerHit = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 23 && a.Type == GearAttrType.OPTION; } ) != null ? 23 : 0 );
		heroGear.OptMpPerHit = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 24 && a.Type == GearAttrType.OPTION; } ) != null ? 24 : 0 );
		heroGear.OptAddDamage = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 25 && a.Type == GearAttrType.OPTION; } ) != null ? 25 : 0 );
		heroGear.OptDamageReduction = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 26 && a.Type == GearAttrType.OPTION; } ) != null ? 26 : 0 );
		heroGear.OptDamageReflex = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 27 && a.Type == GearAttrType.OPTION; } ) != null ? 27 : 0 );
		heroGear.OptAllStat = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 28 && a.Type == GearAttrType.OPTION; } ) != null ? 28 : 0 );
		heroGear.OptPhysicalDefenseAmp = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 29 && a.Type == GearAttrType.OPTION; } ) != null ? 29 : 0 );
		heroGear.OptMagicalDefenseAmp = (int)SetAttrValue( setGear.GearId, 2, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 30 && a.Type == GearAttrType.OPTION; } ) != null ? 30 : 0 );

		// Bless values are read with type 3; together they decide whether the option badge and the
		// bless section appear.
		heroGear.BlessStrength = (int)SetAttrValue( setGear.GearId, 3, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 1 && a.Type == GearAttrType.BLESS; } ) != null ? 1 : 0 );
		heroGear.BlessAgility = (int)SetAttrValue( setGear.GearId, 3, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 2 && a.Type == GearAttrType.BLESS; } ) != null ? 2 : 0 );
		heroGear.BlessIntelligence = (int)SetAttrValue( setGear.GearId, 3, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 3 && a.Type == GearAttrType.BLESS; } ) != null ? 3 : 0 );
		heroGear.BlessStamina = (int)SetAttrValue( setGear.GearId, 3, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 4 && a.Type == GearAttrType.BLESS; } ) != null ? 4 : 0 );
		heroGear.BlessCritical = (int)SetAttrValue( setGear.GearId, 3, listGearAttr.Find( ( GearAttr a ) => { return a.AttrId == 5 && a.Type == GearAttrType.BLESS; } ) != null ? 5 : 0 );
		// Level 0 sends these gears down the TextNo branch of the attribute enchant section in
		// DisplayHeroGearInfo.
		heroGear.AttrEnchantLevel = 0;

		return heroGear;
	}

	/// <summary>
	/// Returns the MaxValue of the GearAttr row that matches gear, type and attribute id, and 0
	/// when no such row exists. A row whose MaxValue is 0 also yields 0.
	/// </summary>
	private float SetAttrValue( int gearId, int type, int attrId )
	{
		GearAttr gearAttr = Config.instance.GearAttrList.Find( ( GearAttr a ) => { return a.GearId == gearId && a.Type == type && a.AttrId == attrId; } );
		if( gearAttr == null )
		{
			return 0;
		}
		if( gearAttr.MaxValue == 0 )
		{
			return 0;
		}

		return gearAttr.MaxValue;
	}

	/// <summary>
	/// Stores the integer average of the AccountHeroSkillList levels. The division truncates, so
	/// levels 3, 4 and 4 give 11 / 3 = 3. The list must not be empty, because dividing by a zero
	/// count throws DivideByZeroException.
	/// </summary>
	private void SetHeroSkillLevelAverage()
	{
		int nSum = 0;
		for( int i = 0; i < m_character.AccountHeroSkillList.Count; i++ )
		{
			nSum += m_character.AccountHeroSkillList[i].Level;
		}
		m_nHeroSkillLevelAverage = nSum / m_character.AccountHeroSkillList.Count;
	}

	/// <summary>
	/// Raises PlaySound with the given cue name.
	/// </summary>
	private void OnPlaySound( string nDv )
	{
		PlaySound(nDv);
	}

	/// <summary>
	/// Replaces every EventTrigger entry on trnf with one PointerClick entry. Type 1 raises "BTN",
	/// type 2 raises "CHK", and any other type adds an entry with no listener. The object must
	/// carry an EventTrigger component.
	/// </summary>
	private void InsertSoundEvent( Transform trnf , int nType)
	{
		EventTrigger.Entry downEntry = new EventTrigger.Entry();
		downEntry.callback.RemoveAllListeners ();
		downEntry.eventID = EventTriggerType.PointerClick;
		switch( nType )
		{
		case 1:
			downEntry.callback.AddListener ((data) => { PlayButtonSound (data); });
			break;
		case 2:
			downEntry.callback.AddListener ((data) => { PlayToggleSound (data); });
			break;
		}
		trnf.GetComponent<EventTrigger>().triggers.Clear ();
		trnf.GetComponent<EventTrigger>().triggers.Add ( downEntry );
	}

	private void PlayButtonSound( BaseEventData data )
	{
		PlaySound ( "BTN" );
	}
	private void PlayToggleSound( BaseEventData data )
	{
		PlaySound ( "CHK" );
	}

	private void Start()
	{
	}

	/// <summary>
	/// Routes a growth entry to its evaluator by EntryId and returns the verdict: -1 when the
	/// character is below the entry's Value, 0 when equal and 1 when above. Ids outside 1 to 11
	/// return 0.
	/// </summary>
	private int EvaluateEntry( HeroLevelGrowthEntry heroLevelGrowthEntry )
	{
		int result = 0;
		//EntryId
		switch( heroLevelGrowthEntry.EntryId )
		{
			case 1:
				result = EvaluateEquippedTier(heroLevelGrowthEntry.Value);
				break;
			case 2:
				result = EvaluateEquippedWeapon(heroLevelGrowthEntry.Value);
				break;
			case 3:
				result =  EvaluateEquippedDefend(heroLevelGrowthEntry.Value);
				break;
			case 4:
				result = EvaluateEquippedAccessory(heroLevelGrowthEntry.Value);
				break;
			case 5:
				result = EvaluateEquippedAttrEnch(heroLevelGrowthEntry.Value);
				break;
			case 6:
				result = EvaluateEquippedFlight(heroLevelGrowthEntry.Value);
				break;
			case 7:
				result = EvaluateEquippedPet(heroLevelGrowthEntry.Value);
				break;
			case 8:
				result = EvaluateConstellation(heroLevelGrowthEntry.Value);
				break;
			case 9:
				result = EvaluateFame(heroLevelGrowthEntry.Value);
				break;
			case 10:
				result = EvaluateAchievement(heroLevelGrowthEntry.Value);
				break;
			case 11:
				result = EvaluateMonsterIllust(heroLevelGrowthEntry.Value);
				break;
		}

		return result;
	}

	/// <summary>
	/// Highest Tier among the equipped gear. Starting at -1 means a character with nothing equipped
	/// is below any target of 0 or more. For example, tiers 2, 4 and 3 against a target of 4 give
	/// 0.
	/// </summary>
	private int EvaluateEquippedTier(int nVal)
	{
		int max = -1;
		for( int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++ )
		{
			if( Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear.Tier > max )
			{
				max = Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear.Tier;
			}
		}

		if( max < nVal )
		{
			return -1;
		}
		else if( max == nVal )
		{
			return 0;
		}

		return 1;
	}

	/// <summary>
	/// Enchant level of the gear in equipped slot 6. With nothing there the level counts as 0, so a
	/// target of 0 gives 0 and any higher target gives -1.
	/// </summary>
	private int EvaluateEquippedWeapon(int nVal)
	{
		EquippedHeroGear heroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find ( (EquippedHeroGear heroGear2) => { return heroGear2.HeroGear.EquippedSlotId == 6; } );
		int enchantLevel = 0;

		if (heroGear != null)
			enchantLevel = heroGear.HeroGear.EnchantLevel;

		if( enchantLevel < nVal )
		{
			return -1;
		}
		else if( enchantLevel == nVal )
		{
			return 0;
		}

		return 1;
	}

	/// <summary>
	/// Highest enchant level over slots 8 to 11, starting from 0, so missing gear counts as level
	/// 0.
	/// </summary>
	private int EvaluateEquippedDefend(int nVal)
	{
		int[] nArrSlotId = new int[] { 8, 9, 10, 11 };
		int max = 0;
		for( int i = 0; i < nArrSlotId.Length; i++ )
		{
			// The closure reads i, which is safe here because Find runs it before the loop moves
			// on.
			EquippedHeroGear heroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find ( (EquippedHeroGear heroGear2) => { return heroGear2.HeroGear.EquippedSlotId == nArrSlotId[i]; } );
			if( heroGear != null && heroGear.HeroGear.EnchantLevel > max )
			{
				max = heroGear.HeroGear.EnchantLevel;
			}
		}

		if( max < nVal )
		{
			return -1;
		}
		else if( max == nVal )
		{
			return 0;
		}

		return 1;
	}

	/// <summary>
	/// Same rule as the defence check, applied to slots 1 to 5.
	/// </summary>
	private int EvaluateEquippedAccessory(int nVal)
	{
		int[] nArrSlotId = new int[] { 1, 2, 3, 4, 5 };
		int max = 0;
		for( int i = 0; i < nArrSlotId.Length; i++ )
		{
			EquippedHeroGear heroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find ( (EquippedHeroGear heroGear2) => { return heroGear2.HeroGear.EquippedSlotId == nArrSlotId[i]; } );
			if( heroGear != null && heroGear.HeroGear.EnchantLevel > max )
			{
				max = heroGear.HeroGear.EnchantLevel;
			}
		}

		if( max < nVal )
		{
			return -1;
		}
		else if( max == nVal )
		{
			return 0;
		}

		return 1;
	}

	/// <summary>
	/// Highest AttrEnchantLevel across all equipped gear, or 0 when nothing is equipped.
	/// </summary>
	private int EvaluateEquippedAttrEnch(int nVal)
	{
		int max = 0;
		for( int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++ )
		{
			if( Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear.AttrEnchantLevel > max )
			{
				max = Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear.AttrEnchantLevel;
			}
		}

		if( max < nVal )
		{
			return -1;
		}
		else if( max == nVal )
		{
			return 0;
		}

		return 1;
	}

	/// <summary>
	/// Compares the character's MountTierId directly with the target.
	/// </summary>
	private int EvaluateEquippedFlight(int nVal)
	{
		if( Config.instance.SelectedPlayCharacter.MountTierId < nVal )
		{
			return -1;
		}
		else if( Config.instance.SelectedPlayCharacter.MountTierId == nVal )
		{
			return 0;
		}

		return 1;
	}

	/// <summary>
	/// Highest level among equipped pets. With no pet the value stays at -1, so even a target of 0
	/// counts as not reached.
	/// </summary>
	private int EvaluateEquippedPet(int nVal)
	{
		int max = -1;
		for( int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedPetList.Count; i++ )
		{
			if( Config.instance.SelectedPlayCharacter.EquippedPetList[i].HeroPet.Level > max )
			{
				max = Config.instance.SelectedPlayCharacter.EquippedPetList[i].HeroPet.Level;
			}
		}

		if( max < nVal )
		{
			return -1;
		}
		else if( max == nVal )
		{
			return 0;
		}

		return 1;
	}

	/// <summary>
	/// Largest MaxCycle over every step of every constellation in
	/// Config.instance.ConstellationList. It reads the global list and nothing on the character.
	/// </summary>
	private int EvaluateConstellation(int nVal)
	{
		int max = 0;
		for( int i = 0; i < Config.instance.ConstellationList.Count; i++ )
		{
			Constellation constellation = Config.instance.ConstellationList[i];
			for( int j = 0; j < constellation.ConstellationStepList.Count; j++ )
			{
				if( constellation.ConstellationStepList[j].MaxCycle > max )
				{
					max = constellation.ConstellationStepList[j].MaxCycle;
				}
			}
		}

		if( max < nVal )
		{
			return -1;
		}
		else if( max == nVal )
		{
			return 0;
		}

		return 1;
	}

	/// <summary>
	/// Compares FameId numerically with the target id, so any higher id counts as above the target.
	/// </summary>
	private int EvaluateFame(int nVal)
	{
		if( Config.instance.SelectedPlayCharacter.FameId < nVal )
		{
			return -1;
		}
		else if( Config.instance.SelectedPlayCharacter.FameId == nVal )
		{
			return 0;
		}

		return 1;
	}

	/// <summary>
	/// Same numeric comparison, applied to AchieveId.
	/// </summary>
	private int EvaluateAchievement(int nVal)
	{
		if( Config.instance.SelectedPlayCharacter.AchieveId < nVal )
		{
			return -1;
		}
		else if( Config.instance.SelectedPlayCharacter.AchieveId == nVal )
		{
			return 0;
		}

		return 1;
	}

	/// <summary>
	/// Walks ContinentList in list order and sets max to a continent's id whenever one of its
	/// monster books has Count at least EssenceCount. The break stops after the first such book in
	/// a continent. max therefore ends as the id of the last qualifying continent in list order,
	/// not necessarily the largest id: with continents 1, 2 and 3 where only 1 and 2 qualify, max
	/// is 2. It stays 0 when none qualify.
	/// </summary>
	private int EvaluateMonsterIllust(int nVal)
	{
		int max = 0;
		//Continent
		for( int i = 0; i < Config.instance.ContinentList.Count; i++ )
		{
			for( int j = 0; j < Config.instance.ContinentList[i].MonsterBookList.Count; j++ )
			{
				if( Config.instance.ContinentList[i].MonsterBookList[j].Count >= Config.instance.ContinentList[i].MonsterBookList[j].EssenceCount )
				{
					max = Config.instance.ContinentList[i].ContinentId;
					break;
				}
			}
		}

		if( max < nVal )
		{
			return -1;
		}
		else if( max == nVal )
		{
			return 0;
		}

		return 1;
	}

	/// <summary>
	/// Writes the tier through A03_TXT_437 in white and makes the text visible. The text gets a
	/// dark outline offset by (1, -1), with an Outline component added when the text has none. A
	/// null transform is ignored, so slot layouts without a TextTier child are accepted.
	/// </summary>
	private void SetTierTextColor( Transform trText, int nTier )
	{
		if( trText == null )
		{
			return;
		}

		Text text = trText.GetComponent<Text>();
		text.text = string.Format( Config.instance.Dic[ "A03_TXT_437" ], nTier );
		text.color = new Color32( 255, 255, 255, 255 );
		Outline outline =  trText.GetComponent<Outline>();
		if( outline == null )
		{
			outline = trText.gameObject.AddComponent<Outline>();
			outline.effectColor = new Color32( 44, 40, 37, 255 );
			outline.effectDistance = new Vector2( 1, -1 );
				outline.useGraphicAlpha = true;
		}
		outline.effectColor = new Color32( 44, 40, 37, 255 );
		outline.effectDistance = new Vector2( 1, -1 );
		outline.useGraphicAlpha = true;
		trText.gameObject.SetActive( true );
	}
}
