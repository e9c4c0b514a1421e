/*
 * Handles the server responses for three party dungeons (Fallen City, Secret Chamber and the sky
 * dungeon) and declares the enums and delegate types the popup uses. Each dungeon follows the same
 * path. A list response rebuilds the party entries under the shared m_ParentPartyList. A create
 * response records the new party instance on the selected character and then runs the matching
 * enter handler with a null body. An enter handler rewires the close button, switches to the
 * in-party view, and sets IsDungeonParty and _isCreate.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientCommon;


public partial class PopupDungeonControl : MonoBehaviour
{
    public void UpdateFallenCityCreate(CommandBody.FallenCityCreateResponseBody body,
        int returnCode)
    {
        // Create records where the character now is: a fixed dungeon id of 1, the party-dungeon
        // location and the instance id from the response, so body must not be null here.
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.PartyDungeon;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId = body.instanceId;
        // The enter handler never reads its body or return code, so passing null and 0 only reuses
        // its view switch after the party popup closes.
        ClosePartyPopup();
        UpdateFallenCityEnter(null, 0);
    }
	
    public void UpdateFallenCityEnter(CommandBody.FallenCityEnterResponseBody body,
        int returnCode)
    {
        Config.instance.SelectedPlayCharacter.IsDungeonParty = true;
		// Clearing listeners first keeps repeated enters from stacking handlers; afterwards each
		// click opens the exit popup in CLOSE mode and plays the button sound.
		m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(()=>OpenExitPopup(ExitType.CLOSE));
		m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(()=>m_GameUI.PlayButtonSound());
		
        m_trnfPartyDungeon.Find("Party/Text0").gameObject.SetActive (false);
        m_trnfPartyDungeon.Find("Party/Text1").gameObject.SetActive (false);
        UpdatePartyButtonTextAndListener ();
        // This overload takes two flags, unlike the list handler's overload, which is fed counts
        // and the required quest id.
        SetPartyButtonActivation(true, true);
        CreatePartyMemberList();

        _isCreate = true;
    }

    public void UpdateFallenCityList(CommandBody.FallenCityListResponseBody body,
        int returnCode)
    {
        FallenCity dungeon = Config.instance.FallenCity;
        // Button state comes from the FallenCity data held in Config.instance, not from the
        // response body, so it reflects whatever that object holds when the handler runs.
        SetPartyButtonActivation(dungeon.EnterCount, dungeon.DungeonPartyList.Count, dungeon.PlayCount, dungeon.RequiredMainQuestId);
        UpdatePartyButtonTextAndListener();
        // The list view uses Scroll View0 and Scrollbar0 and hides the alternate pair.
        m_trnfPartyDungeon.Find("Party/ImageBg/Scroll View0").gameObject.SetActive(true);
        m_trnfPartyDungeon.Find("Party/ImageBg/Scroll View1").gameObject.SetActive(false);
        m_trnfPartyDungeon.Find("Party/ImageBg/Scrollbar0").gameObject.SetActive(true);
        m_trnfPartyDungeon.Find("Party/ImageBg/Scrollbar1").gameObject.SetActive(false);

        // body is null-checked because only this flag is read from it; when set, a localized toast
        // is shown in the centre.
        if (body != null && body.abnormalPlayRewarded) {
            m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_116"], 0, ToastPosition.Center);
        }

        // Object.Destroy defers removal until the end of the frame, so childCount stays fixed
        // during the loop and indexing by i reaches every old entry.
        for ( int i = 0; i < m_ParentPartyList.childCount; ++i ) {
            Object.Destroy(m_ParentPartyList.GetChild(i).gameObject);
        }

        // With no parties the two placeholder texts are shown instead of entries; otherwise they
        // are hidden and one entry is created per party, in list order.
        if (Config.instance.FallenCity.DungeonPartyList.Count == 0) {
            m_trnfPartyDungeon.Find("Party/Text0").gameObject.SetActive (true);
            m_trnfPartyDungeon.Find("Party/Text1").gameObject.SetActive (true);
        } else {

            m_trnfPartyDungeon.Find("Party/Text0").gameObject.SetActive (false);
            m_trnfPartyDungeon.Find("Party/Text1").gameObject.SetActive (false);

            for ( int i = 0; i < Config.instance.FallenCity.DungeonPartyList.Count; ++i ) {
                CreatePartyList(Config.instance.FallenCity.DungeonPartyList[i]);
            }
        }
    }
	
	/// <summary>
	/// Same flow as the Fallen City create handler, with the Secret Chamber enter handler as the
	/// follow-up.
	/// </summary>
	public void UpdateSecretChamberCreate(CommandBody.SecretChamberCreateResponseBody body,
		int returnCode)
	{
		Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
		Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.PartyDungeon;
		Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId = body.instanceId;
		ClosePartyPopup();
		UpdateSecretChamberEnter(null, 0);
	}
	
	public void UpdateSecretChamberEnter(CommandBody.SecretChamberEnterResponseBody body,
		int returnCode)
	{
		Config.instance.SelectedPlayCharacter.IsDungeonParty = true;
		m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(()=>OpenExitPopup(ExitType.CLOSE));
		m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(()=>m_GameUI.PlayButtonSound());
		
		m_trnfPartyDungeon.Find("Party/Text0").gameObject.SetActive (false);
		m_trnfPartyDungeon.Find("Party/Text1").gameObject.SetActive (false);
		UpdatePartyButtonTextAndListener ();
		SetPartyButtonActivation(true, true);
		CreatePartyMemberList();
		
		_isCreate = true;
	}
	
	public void UpdateSecretChamberList(CommandBody.SecretChamberListResponseBody body,
		int returnCode)
	{
		// Unlike the Fallen City list handler, the response body is never read here, so no toast
		// is shown for this dungeon.
		SecretChamber dungeon = Config.instance.SecretChamber;
		SetPartyButtonActivation(dungeon.EnterCount, dungeon.DungeonPartyList.Count, dungeon.PlayCount, dungeon.RequiredMainQuestId);
		UpdatePartyButtonTextAndListener();
		m_trnfPartyDungeon.Find("Party/ImageBg/Scroll View0").gameObject.SetActive(true);
		m_trnfPartyDungeon.Find("Party/ImageBg/Scroll View1").gameObject.SetActive(false);
		m_trnfPartyDungeon.Find("Party/ImageBg/Scrollbar0").gameObject.SetActive(true);
		m_trnfPartyDungeon.Find("Party/ImageBg/Scrollbar1").gameObject.SetActive(false);
		

		for ( int i = 0; i < m_ParentPartyList.childCount; ++i ) {
			Object.Destroy(m_ParentPartyList.GetChild(i).gameObject);
		}
		
		if (Config.instance.SecretChamber.DungeonPartyList.Count == 0) {
			m_trnfPartyDungeon.Find("Party/Text0").gameObject.SetActive (true);
			m_trnfPartyDungeon.Find("Party/Text1").gameObject.SetActive (true);
		} else {
			
			m_trnfPartyDungeon.Find("Party/Text0").gameObject.SetActive (false);
			m_trnfPartyDungeon.Find("Party/Text1").gameObject.SetActive (false);
			
			for ( int i = 0; i < Config.instance.SecretChamber.DungeonPartyList.Count; ++i ) {
				CreatePartyList(Config.instance.SecretChamber.DungeonPartyList[i]);
			}
		}
	}

    /// <summary>
    /// The argument is kept only on the first call; once m_SkyDungeon is set, later calls refresh
    /// from the cached object and ignore the one passed in.
    /// </summary>
    public void UpdateSkyDungeonList(SkyDungeon dungeon)
    {
		if(m_SkyDungeon == null)
			m_SkyDungeon = dungeon;

		// Here button state depends on the character's Fp against RequiredConsumeFp, plus entry
		// count and quest, instead of enter and play counts.
		SetSkyDungeonPartyButtonActivation(m_SkyDungeon.DungeonPartyList.Count, Config.instance.SelectedPlayCharacter.Fp, m_SkyDungeon.RequiredConsumeFp, m_SkyDungeon.RequiredMainQuestId);
		UpdateSkyDungeonPartyButtonTextAndListener();
		m_trnfSkyDungeon.Find("Party/ImageBg/Scroll View0").gameObject.SetActive(true);
		m_trnfSkyDungeon.Find("Party/ImageBg/Scroll View1").gameObject.SetActive(false);
		m_trnfSkyDungeon.Find("Party/ImageBg/Scrollbar0").gameObject.SetActive(true);
		m_trnfSkyDungeon.Find("Party/ImageBg/Scrollbar1").gameObject.SetActive(false);
		
		
		// Entries go under the same m_ParentPartyList as the other dungeons, while the placeholder
		// texts and scroll views come from m_trnfSkyDungeon.
		for ( int i = 0; i < m_ParentPartyList.childCount; ++i ) {
			Object.Destroy(m_ParentPartyList.GetChild(i).gameObject);
		}
		
		if (m_SkyDungeon.DungeonPartyList.Count == 0) {
			m_trnfSkyDungeon.Find("Party/Text0").gameObject.SetActive (true);
			m_trnfSkyDungeon.Find("Party/Text1").gameObject.SetActive (true);
		} else {
			
			m_trnfSkyDungeon.Find("Party/Text0").gameObject.SetActive (false);
			m_trnfSkyDungeon.Find("Party/Text1").gameObject.SetActive (false);
			
			for ( int i = 0; i < m_SkyDungeon.DungeonPartyList.Count; ++i ) {
				CreatePartyList(m_SkyDungeon.DungeonPartyList[i]);
			}
		}
    }

	public void UpdateSkyDungeonEnter(CommandBody.SkyDungeonEnterResponseBody body)
	{
		Config.instance.SelectedPlayCharacter.IsDungeonParty = true;
		m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(()=>OpenExitPopup(ExitType.CLOSE));
		m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(()=>m_GameUI.PlayButtonSound());
		
		m_trnfSkyDungeon.Find("Party/Text0").gameObject.SetActive (false);
		m_trnfSkyDungeon.Find("Party/Text1").gameObject.SetActive (false);
		UpdateSkyDungeonPartyButtonTextAndListener ();
		SetSkyDungeonPartyButtonActivation(true, true);
		CreateSkyPartyMemberList();
		// Reads m_SkyDungeon, so UpdateSkyDungeonList must have run first; the character's
		// SkyDungeonId comes from the cached dungeon, not from the response.
		Config.instance.SelectedPlayCharacter.SkyDungeonId = m_SkyDungeon.DungeonId;
		_isCreate = true;
	}

	public void UpdateSkyDungeonCreate(CommandBody.SkyDungeonCreateResponseBody body)
	{
		Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
		Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.PartyDungeon;
		Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId = body.instanceId;
		ClosePartyPopup();
		// As with the other create handlers, the body is passed on as null, which the enter
		// handler does not read.
		UpdateSkyDungeonEnter(null);
	}
	#region Parts
	private enum ExitType
	{
		DUNGEON,
		MENU,
		CLOSE,
		SKYDUNGEON,
		SKYMENU,
	}

	#region Popup
	private enum PopupType
	{
		STORY,
		DAILY,
		PARTY,
		EXIT,
		INFO,
		SKY,
		/// <summary>
		/// Single takes its numeric value from ToastType.Normal rather than from its position in
		/// the list.
		/// </summary>
		Single = ToastType.Normal,
	}
	#endregion
	#region Party

	private enum BUTTONTYPE
	{
		INQUIRY,
		BANISH,
		APPOINT_MASTER,
	}

	private enum DungeonType
	{
		FallenCity,
		CursedDock,
		SecretChamber,
	}

	#endregion
	#endregion

	#region delegate

	// Story Dungeon.
	public delegate void StoryDungeonInfoDelegate( int id );

	public delegate void StoryDungeonSweepDelegate( int id, int difficulty );

	// Exp Dungeon.
	public delegate void ExpDungeonInfoDelegate();

	// Gold Dungeon.
	public delegate void GoldDungeonInfoDelegate();


	// Fallen City.
	public delegate void FallenCityListDelegate();

	public delegate void FallenCityCreateDelegate( bool autoStart, int requiredBattlePower );

	/// <summary>
	/// Takes only an instance id; unlike EnterSkyDelegate it carries no dungeon id.
	/// </summary>
	public delegate void EnterDelegate( long instanceId );

	public delegate void FallenCityExitDelegate();

	// Party Dungeon Common.
	public delegate void PartyDungeonMemberChangeReadyDelegate();

	public delegate void PartyDungeonBanishMemberDelegate( int id );

	public delegate void PartyDungeonChangeMasterDelegate( int id );


	// Cursed Dock.
	public delegate void CursedDockListDelegate();
	
	public delegate void CursedDockCreateDelegate( bool autostart, int battlepower );
	
	public delegate void CursedDockExitDelegate();


	//Secret Chamber.
	public delegate void SecretChamberListDelegate();
	
	public delegate void SecretChamberCreateDelegate( bool autoStart, int requiredBattlePower );
	
	public delegate void SecretChamberExitDelegate();


	//Sky Dungeon
	public delegate void SkyDungeonListDelegate(int nDungeonId);
	/// <summary>
	/// Every sky dungeon delegate except exit carries a dungeon id alongside the usual arguments.
	/// </summary>
	public delegate void SkyDungeonCreateDelegate( bool autoStart, int requiredBattlePower, int dungeonId);
	public delegate void EnterSkyDelegate( long instanceId, int nDungeonId );
	public delegate void SkyDungeonExitDelegate();


	#endregion
}
