/*
 * Fills the character popup's mount list, tradition (rank-up) page, stat tabs and 3D character
 * preview from Config.instance.SelectedPlayCharacter, the Config.instance lists and the Dic text
 * table. UI nodes are found by path under m_trnfBg. Mount list items are named
 * "FlightItem:<tier>", so the click handler parses that name and GetFlightItem matches on it.
 * m_mountSelected holds the tier being previewed. The preview root m_trnfMdl keeps a camera at
 * child 0, and the player model becomes child 1 once loaded, so each model routine loads the
 * prefab only while the camera is the sole child.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public partial class PopupCharacterControl : MonoBehaviour {

	// =============================================================================================
	void DisplayMountItemInfo(Transform trnf, MountTier mount)
	{
		// Only the mount matching the character's current MountTier gets the formatted level
		// suffix; every other mount shows its bare name because strLvl is empty.
		string strLvl = (mount == Config.instance.SelectedPlayCharacter.MountTier) ? string.Format (Config.instance.Dic ["A02_TXT_131"], Config.instance.SelectedPlayCharacter.MountLevel) : string.Empty;
		trnf.Find ("Image/Text").GetComponent<Text> ().text = mount.Name + strLvl;
		// Dims only tiers above the owned tier. For example, with MountTierId 3, tiers 4 and up
		// are dimmed and tiers 1 to 3 are not.
		trnf.Find ("ItemBg/ImageDim").gameObject.SetActive (mount.Tier > Config.instance.SelectedPlayCharacter.MountTierId);
		trnf.Find ("ItemBg/ImageItem").GetComponent<Image> ().sprite 
			= Config.instance.LoadBundleAsset<Sprite>( "gui_equipments", "mount_" + mount.Tier.ToString("00") );
		// The check mark appears only on the item whose tier equals the owned MountTierId.
		trnf.Find ("ImageCheck").gameObject.SetActive (Config.instance.SelectedPlayCharacter.MountTierId == mount.Tier);

		// The content marks go under this item's "FlyContents" child and reuse whatever mark
		// objects are already there.
		CreateFlyContentsMark (trnf.Find ("FlyContents"), mount);
	}

	// -------------------------------------------------------------------------------------------------------------
	// 비행탈것에 할당 가능한 컨텐츠 마크 생성
	void CreateFlyContentsMark( Transform trnfParent, MountTier mountTier )
	{
		// 비행탈것별 컨텐츠리스트를 마크처리
		
		Transform trnf = null;

		// 비행탈것별 사용 가능 컨텐츠
		Dictionary<string, bool> dic = new Dictionary<string, bool>();
		// The dictionary returned by GetUsableContents is the one enumerated; its keys become icon
		// names in AssembleContentMark.
		dic = mountTier.GetUsableContents();
		
		// Marks are laid out in the dictionary's enumeration order.
		Dictionary<string, bool>.Enumerator itrDic = dic.GetEnumerator();
		// chiCnt counts the marks placed so far and is also the index of the next child to reuse.
		int chiCnt = 0;
		while ( itrDic.MoveNext() ) 
		{
			// Only contents flagged true get a mark, so false entries leave no gap in the row.
			if( itrDic.Current.Value == true )
			{
				// 1. 아이템 준비
				if( trnfParent.childCount > chiCnt )
				{
					// An existing child at this index is reused instead of creating a new one,
					// which keeps repeated calls from piling up objects.
					trnf =	trnfParent.GetChild( chiCnt );
				}
				else
				{
					// When the existing children run out, a new mark is instantiated from the
					// "FlyContent" bundle prefab.
					trnf = GameObject.Instantiate( Config.instance.LoadBundleAsset<GameObject>( "gui_popupcharacter", "FlyContent" )).transform;
					
					// SetParent keeps the world transform by default, so the anchored position and
					// scale are reset right after it.
					trnf.SetParent( trnfParent);
					trnf.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
					trnf.GetComponent<RectTransform>().localScale = Vector3.one;
					
				}
				
				// 2. 아이템 배치함
				AssembleContentMark( trnf, itrDic.Current.Key );
				
				// 3. 아이콘이 보이게함
				trnf.gameObject.SetActive( true );
					
				// chiCnt advances only when a mark is placed, so it ends equal to the number of
				// true entries.
				chiCnt++;
			}
		}

		// 잔여 혹은 텅빈 아이템은 감춤
		for( int i=chiCnt; i< trnfParent.childCount; i++ )
		{
			// Hides leftovers from earlier calls. For example, with 5 children and 2 usable
			// contents, children 2 to 4 are hidden. An empty dictionary hides every child.
			trnfParent.GetChild(i).gameObject.SetActive( false );
		}
	}
	
	// -------------------------------------------------------------------------------------------------------------
	// 비행탈것에 할당 가능한 컨텐츠 마크 생성
	void AssembleContentMark( Transform trnfMark, string contentName )
	{
		// The sprite is found by the content key, so a key "X" loads "ico_contents_X" from the
		// "gui_popupcharacter" bundle.
		trnfMark.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>( "gui_popupcharacter", "ico_contents_" + contentName );
	}

	/// <summary>
	/// The mount preview camera is expected to be child 0 of m_trnfMnt.
	/// </summary>
	void ActivationMountCamera( bool bActivation )
	{
		Camera cam = m_trnfMnt.GetChild (0).GetComponent<Camera>();
		cam.gameObject.SetActive( bActivation );
	}

	/// <summary>
	/// Activations the flight items list background.
	/// </summary>
	/// <param name="bActivation">If set to <c>true</c> b activation.</param>
	void ActivationFlyContentsListBg( bool bActivation )
	{
		// This path sits under Display5, the page that also holds the flight item list.
		Transform trnf = m_trnfBg.Find("Display5/ImageCenterBackground/FlyContents/ContentListBg");
		trnf.gameObject.SetActive( bActivation );

		// The content list background and the mount camera are shown one at a time: showing the
		// list turns the camera off, and hiding the list turns it back on.
		ActivationMountCamera( !bActivation );
	}

	/// <summary>
	/// Runs for the clicked flight item, which EventSystem reports as the current selected object.
	/// </summary>
	void OnClickMountHandler()
	{
		GameObject go = EventSystem.current.currentSelectedGameObject;
		// Takes the text after the colon as the tier, so "FlightItem:4" gives 4. A name without a
		// colon throws IndexOutOfRangeException, and non-numeric text throws FormatException.
		int tierId = int.Parse(go.name.Split(':')[1] );

		// 기체 선택 변경이 아니라면 처리하지 않음
		if( m_mountSelected == null || m_mountSelected.Tier == tierId )
			return;
		
		// Reached only when some mount is already selected and the clicked tier differs from it.
		OffToggle();

		// 선택 변경으로 간주됨.
		SetUnSelectAll();

		// Highlights the clicked item after SetUnSelectAll has cleared every highlight, so exactly
		// one item stays marked.
		go.transform.Find("ImageSelected").gameObject.SetActive( true );

		// List.Find returns null when no tier matches. After that, later clicks return at the
		// guard above until m_mountSelected is set again elsewhere.
		m_mountSelected = Config.instance.MountTierList.Find( (MountTier match) =>
		    							                match.Tier == tierId
			                                                    );
		// The info panel is redrawn from the newly chosen m_mountSelected.
		DisplayMountInfo();
	}


	void SetUnSelectAll()
	{
		// Every child of the scroll content must have an "ImageSelected" child, or the Find below
		// returns null and the call throws.
		Transform trnfScroll = m_trnfBg.Find("Display5/ImageCondition/Scroll View/Viewport/Content");
		int size = trnfScroll.childCount;
		for( int i=0; i<size; i++ )
		{
			trnfScroll.GetChild( i ).Find( "ImageSelected" ).gameObject.SetActive( false );
		}
	}
	
	
	void DeleteAllFlightItem()
	{
		// Unity's Destroy takes effect at the end of the frame, so childCount and GetChild(i) stay
		// stable while this loop runs. The items still exist until then.
		Transform trnfScroll = m_trnfBg.Find("Display5/ImageCondition/Scroll View/Viewport/Content");
		int count = trnfScroll.childCount;
		for( int i=0; i<count; i++ )
		{
			UnityEngine.Object.Destroy( trnfScroll.GetChild(i).gameObject );
		}
	}
	
	void SetSelectByMountId( int nMountId )
	{
		// select source.
		Transform trnfSource = GetFlightItem( nMountId );
		if( trnfSource != null )
		{
			// The highlight is set only when the item exists; a missing item is skipped silently.
			trnfSource.Find ("ImageSelected").gameObject.SetActive (true);
		}
		
		// OffToggle runs only when the requested id is not the tier the character currently owns.
		if (nMountId != Config.instance.SelectedPlayCharacter.MountTierId)
		{
			OffToggle ();
		}
	}
	
	Transform GetFlightItem( int nMountId )
	{
		Transform trnfScroll = m_trnfBg.Find("Display5/ImageCondition/Scroll View/Viewport/Content");
		// Builds the same "FlightItem:<id>" name that OnClickMountHandler parses, so id 4 finds
		// "FlightItem:4".
		return trnfScroll.Find( "FlightItem:" + nMountId.ToString() );
	}

	// =============================================================================================
	// version 4.0 : Inventory 상태 추적하여 변하는 부분만 업데이트토록 최적화
	public void RefreshInventory( List<int> changedSlotNoList )
	{
		// Updates are skipped entirely while the inventory is closed.
		if( m_bInvenOpened )
		{
			for( int i=0; i<changedSlotNoList.Count; i++ )
			{
				// Each listed slot is refreshed once per occurrence, so a duplicate slot number is
				// refreshed twice.
				UpdateInventorySlot( changedSlotNoList[i] );
			}

			// Resources are refreshed once, after all changed slots.
			UpdateResources();
		}
	}

	// 전통 표시
	void DisplayTradition()
	{
		// Finds the tradition record whose id equals the character's Tradition value. Find returns
		// null when none matches.
		Tradition tradition = Config.instance.TraditionList.Find ((Tradition a) => { return a.TraditionId == Config.instance.SelectedPlayCharacter.Tradition; } );
		
		// ================================================================================

		Transform trnf = m_trnfBg.Find ("Display4/ImageCenterBackground/ImageLevel/ImageLevelLimit/LevelLimit");
		// Ranks are treated as running from 0 to Count-1, so any value below Count-1 is not the
		// final rank.
		if( Config.instance.SelectedPlayCharacter.Tradition < Config.instance.TraditionList.Count - 1 )
		{
			// The level band comes from the tradition id. For example, id 2 gives 300 and 400.
			trnf.GetComponent<Text> ().text = string.Format(Config.instance.Dic["A03_TXT_360"], (tradition.TraditionId + 1) * 100, (tradition.TraditionId + 2) * 100);
		}
		else
		{
			trnf.GetComponent<Text> ().text = Config.instance.Dic["A03_TXT_237"];
			// At the final rank, the label shows a different string at a fixed font size of 30.
			trnf.GetComponent<Text> ().fontSize = 30;
		}
		
		
		trnf = m_trnfBg.Find ("Display4/ImageCenterBackground/ImageCharacterName/Text");
		trnf.GetComponent<Text> ().text = string.Format(Config.instance.Dic["A03_TXT_001"], m_character.TotalLevel, m_character.Name );
		
		trnf = m_trnfBg.Find ("Display4/ImageCenterBackground/ImageBattlePoint/Text");
		trnf.GetComponent<Text> ().text = string.Format(Config.instance.Dic["A03_TXT_002"], m_character.BattlePower );
		
		Transform trnfBuffList = m_trnfBg.Find ("Display4/ImageBuff/BuffList");
		// Gets the current rank's buffs for the selected hero. Row i fills the UI node "TextBuff"
		// + i.
		List<TraditionBuff> cur = tradition.GetTraditionListByHeroId (Config.instance.SelectedPlayCharacter.CharacterId);
		for (int i = 0; i < cur.Count; i++) 
		{
			Transform trnfBuff = trnfBuffList.Find ("TextBuff" + i);
			trnfBuff.GetComponent<Text> ().text = cur [i].Name;
			
			if (tradition.TraditionId < Config.instance.TraditionList.Count - 1) 
			{
				// Finds the next rank's record anew on each pass of the loop.
				Tradition nextTradition = Config.instance.TraditionList.Find ((Tradition a) => { return a.TraditionId == Config.instance.SelectedPlayCharacter.Tradition + 1; });
				// next is indexed with the same i as cur, so both lists must list the same buffs
				// in the same order.
				List<TraditionBuff> next = nextTradition.GetTraditionListByHeroId (Config.instance.SelectedPlayCharacter.CharacterId);
				
				trnfBuff.Find ("Image/TextCur").GetComponent<Text> ().text = Config.instance.FormatAttributeValue(cur [i].AttrId, cur [i].Value);
				// Shows the raw increase to the next rank. For example, current 50 and next 80
				// display "30", which is not passed through FormatAttributeValue.
				trnfBuff.Find ("Image/TextNxt").GetComponent<Text> ().text = (next [i].Value - cur [i].Value).ToString ();
			} 
			else 
			{
				trnfBuff.Find ("Image/TextCur").GetComponent<Text> ().text = Config.instance.FormatAttributeValue(cur [i].AttrId, cur [i].Value);
				// At the final rank, the arrow image and the next-value text are turned off,
				// leaving only the current value.
				trnfBuff.Find ("Image/Image").gameObject.SetActive (false);
				trnfBuff.Find ("Image/TextNxt").gameObject.SetActive (false);
			}
		}
		
		// fantasy point
		Transform trnfFp = trnfBuffList.Find ("TextBuff6");
		trnfFp.GetComponent<Text> ().text = Config.instance.Dic ["A03_TXT_282"];
		// The final rank is judged here by the last list element's TraditionId, not by Count-1 as
		// above.
		if (tradition.TraditionId < Config.instance.TraditionList [Config.instance.TraditionList.Count - 1].TraditionId) 
		{
			
			Tradition nextTradition = Config.instance.TraditionList.Find ((Tradition a) => { return a.TraditionId == Config.instance.SelectedPlayCharacter.Tradition + 1; });
			trnfFp.Find ("Image/TextCur").GetComponent<Text> ().text = tradition.MaxFP.ToString ("#,##0");
			// Shows the FP increase with thousands separators. For example, MaxFP 1,000 now and
			// 1,500 next display "500".
			trnfFp.Find ("Image/TextNxt").GetComponent<Text> ().text = (nextTradition.MaxFP - tradition.MaxFP).ToString ("#,##0");
		} 
		else 
		{
			trnfFp.Find ("Image/TextCur").GetComponent<Text> ().text = tradition.MaxFP.ToString ("#,##0");
			trnfFp.Find ("Image/Image").gameObject.SetActive (false);
			trnfFp.Find ("Image/TextNxt").gameObject.SetActive (false);
		}
		
		// ================================================================================
		
		Transform trnfTgl = m_trnfBg.Find ("Display4/ImageCondition");
		if (Config.instance.SelectedPlayCharacter.Tradition < Config.instance.TraditionList.Count - 1) 
		{
			// The required level is the lower bound of the band shown at the top, (id+1)*100.
			trnfTgl.Find ("TextReqLvl/Text").GetComponent<Text> ().text = string.Format(Config.instance.Dic["A03_TXT_229"], (tradition.TraditionId + 1) * 100);
			
			string format = "<color={0}>{1}</color>";
			// Red rich-text wrapper for costs the character cannot afford.
			string color = "#FF0000";

			// Gold that covers the cost shows as plain text; otherwise the amount is wrapped in
			// the red color tag.
			if (Config.instance.SelectedPlayCharacter.TotalGold >= tradition.RequiredGold) 
			{
				trnfTgl.Find ("TextReqRes/ImageGold/Text").GetComponent<Text> ().text = tradition.RequiredGold.ToString ("#,##0");
			} 
			else 
			{
				trnfTgl.Find ("TextReqRes/ImageGold/Text").GetComponent<Text> ().text = string.Format (format, color, tradition.RequiredGold.ToString ("#,##0"));
			}
			
			// Magic powder follows the same rule as gold.
			if (Config.instance.SelectedPlayCharacter.MagicPowder >= tradition.RequiredMagicPowder) 
			{
				trnfTgl.Find ("TextReqRes/ImageMagic/Text").GetComponent<Text> ().text = tradition.RequiredMagicPowder.ToString ("#,##0");
			} 
			else 
			{
				trnfTgl.Find ("TextReqRes/ImageMagic/Text").GetComponent<Text> ().text = string.Format (format, color, tradition.RequiredMagicPowder.ToString ("#,##0"));
			}
					
			Transform buttonTrnf = m_trnfBg.Find ("Display4/ButtonTradition");
			Button buttonCom = buttonTrnf.GetComponent<Button> ();
			// The rank-up button is clickable whenever a next rank exists. Affordability only
			// changes the text color.
			buttonCom.interactable = true;
		} 
		else 
		{
			// At the final rank, the level shown is the last tradition's id times 100 plus 100.
			// For example, last id 9 gives 1000.
			trnfTgl.Find ("TextReqLvl/Text").GetComponent<Text> ().text = string.Format(Config.instance.Dic["A03_TXT_229"], Config.instance.TraditionList [Config.instance.TraditionList.Count - 1].TraditionId * 100 + 100);
			trnfTgl.Find ("TextReqRes/ImageGold/Text").GetComponent<Text> ().text = "0";
			trnfTgl.Find ("TextReqRes/ImageMagic/Text").GetComponent<Text> ().text = "0";
			
			Transform buttonTrnf = m_trnfBg.Find ("Display4/ButtonTradition");
			Button buttonCom = buttonTrnf.GetComponent<Button> ();
			// At the final rank, the button is disabled and both costs show "0".
			buttonCom.interactable = false;
		}
		// The tradition page starts the model preview with viewport y -0.05 and a field of view of
		// 21.
		StartCoroutine(StartDisplayCharacterModel (-0.05f, 21));
	}
	
	public void OnAcquireTradition()
	{
		AcquireTradition.Invoke();
	}
	
	// 전통을 갱신할 때
	public void UpdateAcquireTradition()
	{
		// Prepares m_popCharcPopupCtrl before it is used below. The page is then redrawn from the
		// updated rank before the result popup opens.
		InstantiatePopCharcPopupCtrl (false);
		DisplayTradition ();
		m_popCharcPopupCtrl.OpenTraditionResult ();
	}

	// =============================================================================================

	/// <summary>
	/// 좌측 메뉴 선택지 강제 지정
	/// </summary>
	/// <param name="nIdx">N index.</param>
	public void SelectLeftMenu( int nIdx )
	{
		// m_nDv is stored before isOn is set, so any handler fired by the toggle change already
		// sees the new index.
		m_nDv = nIdx;
		// Setting isOn on a Unity Toggle fires onValueChanged only when the value actually
		// changes.
		m_trnfBg.Find("Toggles/Toggle" + nIdx).GetComponent<Toggle>().isOn = true;
	}

	// 캐릭터 스텟
	public void DisplayStatCharacter()
	{
		DisplayCharacterModel ();
		
		// Opens the stat page on tab 0. If Toggle0 is already on, no change event fires and the
		// panel is not redrawn.
		SelectStatCharacterToggle (0);
	}
	
	public void SelectStatCharacterToggle(int nIdx)
	{
		m_trnfBg.Find ("Display0/Toggles/Toggle" + nIdx).GetComponent<Toggle> ().isOn = true;
	}
	
	public void OnValueChangedStatToggle(Toggle toggle)
	{
		int idx = 0;
		Text text = toggle.transform.Find ("Label").GetComponent<Text> ();
		if (toggle.isOn) 
		{
			// The tab index is the last character of the toggle's name, so "Toggle2" gives 2. Only
			// single-digit indices work.
			idx = int.Parse (toggle.name.Substring (toggle.name.Length - 1));
			
			text.fontSize = 33;
			text.color = new Color32 (109, 60, 30, 255);
			text.GetComponent<Outline> ().enabled = true;
			
			// Tab 0 shows attributes, tab 1 shows stats, and any other index shows the orb panel.
			// Each branch turns on its own panel and turns the other two off.
			if (idx == 0) 
			{
				m_trnfBg.Find ("Display0/DisplayAttr").gameObject.SetActive (true);
				m_trnfBg.Find ("Display0/DisplayStat").gameObject.SetActive (false);
				m_trnfBg.Find ("Display0/DisplayOrb").gameObject.SetActive (false);
				DisplayStatCharacterAttributes ();
			} 
			else if (idx == 1) 
			{
				
				m_trnfBg.Find ("Display0/DisplayAttr").gameObject.SetActive (false);
				m_trnfBg.Find ("Display0/DisplayStat").gameObject.SetActive (true);
				m_trnfBg.Find ("Display0/DisplayOrb").gameObject.SetActive (false);
				DisplayStatCharacterStats ();
				
			} 
			else 
			{
				m_trnfBg.Find ("Display0/DisplayAttr").gameObject.SetActive (false);
				m_trnfBg.Find ("Display0/DisplayStat").gameObject.SetActive (false);
				m_trnfBg.Find ("Display0/DisplayOrb").gameObject.SetActive (true);
				DisplayStatOrb ();
			}
		} 
		else 
		{
			// A tab being switched off only gets its label restyled; the panels are left as they
			// are.
			text.fontSize = 33;
			text.color = new Color32 (239, 183, 110, 255);
			text.GetComponent<Outline> ().enabled = false;
		}
	}
	

	// =============================================================================================
	// 캐릭터
	// =============================================================================================

	public void DisplayStatOrb()
	{
		Transform trnf = m_trnfBg.Find ("Display0/DisplayOrb/ImageBackground");

		// The current tradition supplies MarbleStatLimit, the cap each stat bar is measured
		// against.
		Tradition tradition = Config.instance.TraditionList.Find ((Tradition a) => { return a.TraditionId == Config.instance.SelectedPlayCharacter.Tradition; });
		
		Transform trnfIcon = trnf.Find ("ImageStrength");
		Slider slider = trnfIcon.Find ("Slider").GetComponent<Slider> ();
		// Multiplying by 1.0f makes the division floating-point. For example, Strength 30 with a
		// limit of 120 gives 0.25. Unity's Slider clamps values to its range.
		slider.value = Config.instance.SelectedPlayCharacter.Strength * 1.0f / tradition.MarbleStatLimit;
		// The label shows the raw pair, such as "30/120".
		slider.transform.Find ("Text").GetComponent<Text> ().text = string.Format("{0}/{1}", Config.instance.SelectedPlayCharacter.Strength, tradition.MarbleStatLimit );
		
		trnfIcon = trnf.Find ("ImageAgility");
		slider = trnfIcon.Find ("Slider").GetComponent<Slider> ();
		slider.value = Config.instance.SelectedPlayCharacter.Agility * 1.0f / tradition.MarbleStatLimit;
		slider.transform.Find ("Text").GetComponent<Text> ().text = string.Format("{0}/{1}", Config.instance.SelectedPlayCharacter.Agility, tradition.MarbleStatLimit );
		
		trnfIcon = trnf.Find ("ImageStemina");
		slider = trnfIcon.Find ("Slider").GetComponent<Slider> ();
		slider.value = Config.instance.SelectedPlayCharacter.Stamina * 1.0f / tradition.MarbleStatLimit;
		slider.transform.Find ("Text").GetComponent<Text> ().text = string.Format("{0}/{1}", Config.instance.SelectedPlayCharacter.Stamina, tradition.MarbleStatLimit );
		
		trnfIcon = trnf.Find ("ImageIntelligence");
		slider = trnfIcon.Find ("Slider").GetComponent<Slider> ();
		slider.value = Config.instance.SelectedPlayCharacter.Intelligence * 1.0f / tradition.MarbleStatLimit;
		slider.transform.Find ("Text").GetComponent<Text> ().text = string.Format("{0}/{1}", Config.instance.SelectedPlayCharacter.Intelligence, tradition.MarbleStatLimit );
	}

	/// <summary>
	/// Synchronous form of the preview setup. Unlike the coroutine, it leaves an already loaded
	/// model untouched.
	/// </summary>
	public void DisplayCharacterModel(float rectY, float fFOV )
	{
		Camera cam = m_trnfMdl.GetChild (0).GetComponent<Camera> ();
		cam.transform.localPosition = new Vector3 (0, 2.9f, -10);
		cam.transform.localEulerAngles = new Vector3 (10, 0, 0);
		// The viewport is shifted left by 0.26 of the screen width; rectY moves it vertically.
		cam.rect = new Rect (-0.26f, rectY, 1, 1);
		cam.fieldOfView = fFOV;



		int nChildCount = m_trnfMdl.childCount;
		// The model is loaded only when the camera is the only child, so repeated calls do not
		// create duplicate models.
		if (nChildCount == 1) 
		{
			Character ch = Config.instance.SelectedPlayCharacter;
			
			// The id is padded to two digits, so id 3 loads "Characters/Player03" and id 12 loads
			// "Characters/Player12".
			Transform trnfPrefb = Resources.Load ("Characters/Player" + ch.CharacterId.ToString ("0#"), typeof(Transform)) as Transform;
			Transform trnf = Instantiate (trnfPrefb, new Vector3 (0, 0, 0), Quaternion.identity) as Transform;
			trnf.name = "Player" + ch.CharacterId.ToString ("0#");
			trnf.SetParent (m_trnfMdl);
			// The model is turned 180 degrees around Y and sits at the root's origin.
			trnf.localEulerAngles = new Vector3 (0, 180, 0);
			trnf.localPosition = new Vector3 (0f, 0, 0);
			trnf.localScale = new Vector3 (1, 1, 1);
			SwitchEquipment comSwitch = trnf.GetComponent<SwitchEquipment> ();
			comSwitch.SetBroom (false, Config.instance.SelectedPlayCharacter.MountTierId );

			// With a visible costume, the costume is applied along with the gear list. Otherwise
			// the model is set up plainly, the costume is removed, and each equipped gear is
			// applied slot by slot.
			if (Config.instance.SelectedPlayCharacter.CostumeId > 0 && Config.instance.SelectedPlayCharacter.CostumeVisible) 
			{
				comSwitch.SetCharacterIdx (ch.CharacterId);
				comSwitch.SetCostume (Config.instance.SelectedPlayCharacter.CostumeId, Config.instance.SelectedPlayCharacter.EquippedHeroGearList);
			} 
			else 
			{
				comSwitch.Init (ch.CharacterId, Config.instance.SelectedPlayCharacter.EquippedHeroGearList);
				comSwitch.RemoveCostume ();
				for (int i=0; i< Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++) 
				{
					EquippedHeroGear item = Config.instance.SelectedPlayCharacter.EquippedHeroGearList [i];
					comSwitch.ChangeEquipment (item.SlotId, item.HeroGear.GearId, item.HeroGear.EnchantLevel);
				}
			}
		}
		// The camera is turned on last, after the model is set up.
		m_trnfMdl.GetChild (0).gameObject.SetActive (true);
	}

	/// <summary>
	/// rectX defaults to the same -0.26 offset the synchronous version hard-codes.
	/// </summary>
	IEnumerator StartDisplayCharacterModel(float rectY, float fFOV, float rectX = -0.26f)
	{
		Debug.Log ("StartDisplayCharacterModel");
		Camera cam = m_trnfMdl.GetChild (0).GetComponent<Camera> ();
		cam.transform.localPosition = new Vector3 (0, 2.9f, -10);
		cam.transform.localEulerAngles = new Vector3 (10, 0, 0);
		cam.rect = new Rect (rectX, rectY, 1, 1);
		cam.fieldOfView = fFOV;
		
		int nChildCount = m_trnfMdl.childCount;
		Character ch = Config.instance.SelectedPlayCharacter;
		Transform trnf = null;
		if (nChildCount == 1) 
		{
			ResourceRequest req = Resources.LoadAsync( "Characters/Player" + ch.CharacterId.ToString ("0#") );
			// The coroutine pauses here until the asynchronous load finishes.
			yield return req;

			// The loaded asset is cast to GameObject, so the prefab at this path must be a
			// GameObject.
			GameObject go = GameObject.Instantiate<GameObject>( req.asset as GameObject );
			trnf = go.transform;
			trnf.name = "Player" + ch.CharacterId.ToString ("0#");
			trnf.SetParent (m_trnfMdl);
			trnf.localEulerAngles = new Vector3 (0, 180, 0);
			trnf.localPosition = new Vector3 (0f, 0, 0);
			trnf.localScale = new Vector3 (1, 1, 1);
		}
		else
		{
			// When the model already exists, it is expected at child 1 and is re-equipped below,
			// so gear and costume changes show on every call.
			trnf = m_trnfMdl.GetChild ( 1 );
		}

		SwitchEquipment comSwitch = trnf.GetComponent<SwitchEquipment> ();
		comSwitch.SetBroom (false, Config.instance.SelectedPlayCharacter.MountTierId );
		
		if (Config.instance.SelectedPlayCharacter.CostumeId > 0 && Config.instance.SelectedPlayCharacter.CostumeVisible) 
		{
			comSwitch.SetCharacterIdx (ch.CharacterId);
			comSwitch.SetCostume (Config.instance.SelectedPlayCharacter.CostumeId, Config.instance.SelectedPlayCharacter.EquippedHeroGearList);
		} 
		else 
		{
			comSwitch.Init (ch.CharacterId, Config.instance.SelectedPlayCharacter.EquippedHeroGearList);
			comSwitch.RemoveCostume ();
			for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++) 
			{
				EquippedHeroGear item = Config.instance.SelectedPlayCharacter.EquippedHeroGearList [i];
				comSwitch.ChangeEquipment (item.SlotId, item.HeroGear.GearId, item.HeroGear.EnchantLevel);
			}
		}
		
		// Waits one frame before turning the camera on.
		yield return null;
		m_trnfMdl.GetChild (0).gameObject.SetActive (true);
	}

	IEnumerator StartLoadPlayer()
	{
		Character ch = Config.instance.SelectedPlayCharacter;
		
		// Loads and parents the model synchronously, then waits a frame before applying equipment.
		Transform trnfPrefb = Resources.Load ("Characters/Player" + ch.CharacterId.ToString ("0#"), typeof(Transform)) as Transform;
		Transform trnf = Instantiate (trnfPrefb, new Vector3 (0, 0, 0), Quaternion.identity) as Transform;
		trnf.name = "Player" + ch.CharacterId.ToString ("0#");
		trnf.SetParent (m_trnfMdl);
		trnf.localEulerAngles = new Vector3 (0, 180, 0);
		trnf.localPosition = new Vector3 (0f, 0, 0);
		trnf.localScale = new Vector3 (1, 1, 1);
		yield return null;

		SwitchEquipment comSwitch = trnf.GetComponent<SwitchEquipment> ();
		comSwitch.SetBroom (false, Config.instance.SelectedPlayCharacter.MountTierId );
		
		if (Config.instance.SelectedPlayCharacter.CostumeId > 0 && Config.instance.SelectedPlayCharacter.CostumeVisible) 
		{
			comSwitch.SetCharacterIdx (ch.CharacterId);
			comSwitch.SetCostume (Config.instance.SelectedPlayCharacter.CostumeId, Config.instance.SelectedPlayCharacter.EquippedHeroGearList);
		} 
		else 
		{
			comSwitch.Init (ch.CharacterId, Config.instance.SelectedPlayCharacter.EquippedHeroGearList);
			comSwitch.RemoveCostume ();
			for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++) 
			{
				EquippedHeroGear item = Config.instance.SelectedPlayCharacter.EquippedHeroGearList [i];
				comSwitch.ChangeEquipment (item.SlotId, item.HeroGear.GearId, item.HeroGear.EnchantLevel);
			}
		}
	}

	public void DisplayCharacterModel()
	{
		// The coroutine only runs up to its first yield here. The text updates below happen right
		// away, before the model finishes loading.
		StartCoroutine (StartDisplayCharacterModel (0, 23));
		m_trnfBg.Find ("Display0/ImageCenterBackground/ImageCharacterName/Text").GetComponent<Text> ().text = m_character.Name;
		m_trnfBg.Find ("Display0/ImageCenterBackground/ImageBattlePoint/Text").GetComponent<Text> ().text = string.Format(Config.instance.Dic["A03_TXT_002"], m_character.BattlePower );
		m_trnfBg.Find ("Display0/ImageCenterBackground/ImageLvl/Image/TextVal").GetComponent<Text> ().text = m_character.TotalLevel.ToString();
		m_trnfBg.Find ("Display0/ImageCenterBackground/ImagePK/Image/TextVal").GetComponent<Text> ().text = m_character.PkPoint.ToString();
		// DefaultCharacterList is indexed by CharacterId-1, so character ids start at 1: id 1
		// reads element 0.
		m_trnfBg.Find ("Display0/ImageCenterBackground/ImageJob/Image/TextVal").GetComponent<Text> ().text = Config.instance.DefaultCharacterList[m_character.CharacterId-1].Name;
		
		// A character without a guild gets an empty guild label.
		if (m_character.Guild == null) 
		{
			m_trnfBg.Find ("Display0/ImageCenterBackground/ImageGuild/Image/TextVal").GetComponent<Text> ().text = string.Empty;
		} else {
			m_trnfBg.Find ("Display0/ImageCenterBackground/ImageGuild/Image/TextVal").GetComponent<Text> ().text = m_character.Guild.Name;
		}
	}

	public void DisplayStatCharacterAttributes()
	{
		// Each value passes through FormatAttributeValue with its attribute id, except MaxFp,
		// which is formatted directly with thousands separators.
		Transform trnf = m_trnfBg.Find ("Display0/DisplayAttr/ImageBackground");
		// 캐릭터의 능력치
		trnf.Find ("TextMaxHP/Image/Text").GetComponent<Text> ().text = Config.instance.FormatAttributeValue(5, m_character.TotalMaxHp);
		trnf.Find ("TextMaxFP/Image/Text").GetComponent<Text> ().text = m_character.MaxFp.ToString("#,##0");
		trnf.Find ("TextPhyAtk/Image/Text").GetComponent<Text> ().text = Config.instance.FormatAttributeValue(7, m_character.TotalPhysicalOffense);
		trnf.Find ("TextMgcAtk/Image/Text").GetComponent<Text> ().text = Config.instance.FormatAttributeValue(8, m_character.TotalMagicalOffense);
		trnf.Find ("TextPhyDef/Image/Text").GetComponent<Text> ().text = Config.instance.FormatAttributeValue(9, m_character.TotalPhysicalDefense);
		trnf.Find ("TextMgcDef/Image/Text").GetComponent<Text> ().text = Config.instance.FormatAttributeValue(10, m_character.TotalMagicalDefense);
		trnf.Find ("TextHit/Image/Text").GetComponent<Text> ().text = Config.instance.FormatAttributeValue(11, m_character.TotalAccuracy);
		trnf.Find ("TextEvasion/Image/Text").GetComponent<Text> ().text = Config.instance.FormatAttributeValue(12, m_character.TotalDodge);
		trnf.Find ("TextCritical/Image/Text").GetComponent<Text> ().text = Config.instance.FormatAttributeValue(13, m_character.TotalCritical);
		trnf.Find ("TextBlock/Image/Text").GetComponent<Text> ().text = Config.instance.FormatAttributeValue(14, m_character.TotalBlock);
		trnf.Find ("TextAtkSpd/Image/Text").GetComponent<Text> ().text = Config.instance.FormatAttributeValue(15, m_character.TotalAttackSpeed);
	}
}
