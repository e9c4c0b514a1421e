/*
 * Sends client requests through SendGenericCommand or asynchronous NA commands, and applies their
 * responses to Config.instance before refreshing _view. The sky dungeon calls share
 * m_nSkyDungeonId: each send stores the dungeon id, and the list, enter and create handlers look
 * the dungeon up by it and then reset it to 0, so each response must arrive before another sky
 * dungeon send overwrites it. The create calls store _requiredBattlePower, which
 * ResponseSkyDungeonCreate reuses for the new party entry. Login runs HealthCheckServer (NA check
 * only in mode 100), then AccountHeroInfo, then SendLogin, then ChangeHero; withdrawal runs the
 * check, then UnRegister, then SendUserWithdraw, then clears saved credentials. Purchases use
 * _productID as a busy flag, where -1 means idle.
 */
using System;
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;

public partial class GameUIController
{
	public void ResponseSecretChamberList(SecretChamberListResponseBody body, int returnCode)
	{
		// Any code other than Success returns here, so neither the stored party list nor the view
		// is touched.
		if (returnCode != (int)ClientReturnCode.Success)
			return;
		
		// The list is rebuilt from scratch so it holds only the parties in this response; an empty
		// items array leaves it empty.
		Config.instance.SecretChamber.DungeonPartyList.Clear();
		for (int a = 0; a < body.items.Length; a++)
		{
			Config.instance.SecretChamber.DungeonPartyList.Add(new DungeonParty(
				body.items[a].instanceId,
				body.items[a].masterId, 
				body.items[a].masterName,
				body.items[a].requiredBattlePower,
				body.items[a].memberCount
				));
		}
		// Config is filled before the view is told, so the view can read the new list as well as
		// the raw body.
		_view.UpdateSecretChamberList(body, returnCode);			
	}

	/// <summary>
	/// _requiredBattlePower is shared with the other two create calls, so the most recent create
	/// call decides the value that ResponseSkyDungeonCreate later reads.
	/// </summary>
	public void SendFallenCityCreate(bool autoStart, int requiredBattlePower)
	{
		FallenCityCreateCommandBody xBody = new FallenCityCreateCommandBody();

		_requiredBattlePower = requiredBattlePower;
		xBody.autoStart = autoStart;
		xBody.requiredBattlePower = requiredBattlePower;
		SendGenericCommand(xBody, ClientCommandName.FallenCityCreate, true, false);
	}
	
	/// <summary>
	/// Only the instance id is sent; it normally comes from a party listed by the matching list
	/// response.
	/// </summary>
	public void SendFallenCityEnter(long instanceId)
	{
		FallenCityEnterCommandBody xBody = new FallenCityEnterCommandBody();
		
		xBody.instanceId = instanceId;
		SendGenericCommand(xBody, ClientCommandName.FallenCityEnter, true, false);
	}
	
	public void SendFallenCityExit()
	{
		FallenCityExitCommandBody xBody = new FallenCityExitCommandBody();
		
		SendGenericCommand(xBody, ClientCommandName.FallenCityExit, true, false);
	}
	
	public void SendFallenCityList()
	{
		FallenCityListCommandBody xBody = new FallenCityListCommandBody();
		
		SendGenericCommand(xBody, ClientCommandName.FallenCityList, true, false);
	}
	
	
	public void SendSecretChamberCreate(bool autoStart, int requiredBattlePower)
	{
		SecretChamberCreateCommandBody xBody = new SecretChamberCreateCommandBody();
		
		_requiredBattlePower = requiredBattlePower;
		xBody.autoStart = autoStart;
		xBody.requiredBattlePower = requiredBattlePower;
		SendGenericCommand(xBody, ClientCommandName.SecretChamberCreate, true, false);
	}
	
	public void SendSecretChamberEnter(long instanceId)
	{
		SecretChamberEnterCommandBody xBody = new SecretChamberEnterCommandBody();
		
		xBody.instanceId = instanceId;
		SendGenericCommand(xBody, ClientCommandName.SecretChamberEnter, true, false);
	}
	
	public void SendSecretChamberExit()
	{
		SecretChamberExitCommandBody xBody = new SecretChamberExitCommandBody();
		
		SendGenericCommand(xBody, ClientCommandName.SecretChamberExit, true, false);
	}
	
	public void SendSecretChamberList()
	{
		SecretChamberListCommandBody xBody = new SecretChamberListCommandBody();
		
		SendGenericCommand(xBody, ClientCommandName.SecretChamberList, true, false);
	}
	
	/// <summary>
	/// The dungeon id is kept in m_nSkyDungeonId because ResponseSkyDungeonList looks up the target
	/// SkyDungeon by this stored id rather than by anything in the response.
	/// </summary>
	public void SendSkyDungeonList(int nDungeonId)
	{
		m_nSkyDungeonId = nDungeonId;
		SkyDungeonListCommandBody xBody = new SkyDungeonListCommandBody();
		xBody.dungeonId = nDungeonId;
		SendGenericCommand(xBody, ClientCommandName.SkyDungeonList, true, false);
	}
	
	/// <summary>
	/// nDungeonId is only stored locally for ResponseSkyDungeonEnter; the request itself carries
	/// just the instance id.
	/// </summary>
	public void SendSkyDungeonEnter(long instanceId, int nDungeonId)
	{
		m_nSkyDungeonId = nDungeonId;
		SkyDungeonEnterCommandBody xBody = new SkyDungeonEnterCommandBody();
		
		xBody.instanceId = instanceId;
		SendGenericCommand(xBody, ClientCommandName.SkyDungeonEnter, true, false);
	}
	
	/// <summary>
	/// This stores both the dungeon id and the battle power before sending, because
	/// ResponseSkyDungeonCreate needs both to build the new party entry.
	/// </summary>
	public void SendSkyDungeonCreate(bool autoStart, int requiredBattlePower, int nDungeonId)
	{
		m_nSkyDungeonId = nDungeonId;
		SkyDungeonCreateCommandBody xBody = new SkyDungeonCreateCommandBody();
		
		_requiredBattlePower = requiredBattlePower;
		xBody.autoStart = autoStart;
		xBody.requiredBattlePower = requiredBattlePower;
		xBody.dungeonId = nDungeonId;
		SendGenericCommand(xBody, ClientCommandName.SkyDungeonCreate, true, false);
	}
	
	/// <summary>
	/// Exit leaves m_nSkyDungeonId unchanged; ResponseSkyDungeonExit does not need it.
	/// </summary>
	public void SendSkyDungeonExit()
	{
		SkyDungeonExitCommandBody xBody = new SkyDungeonExitCommandBody();
		
		SendGenericCommand(xBody, ClientCommandName.SkyDungeonExit, true, false);
	}
	
	public void ResponseSkyDungeonList(SkyDungeonListResponseBody body)
	{
		// If no SkyDungeon matches the stored id, the method returns before the reset below, so
		// m_nSkyDungeonId keeps its value.
		SkyDungeon skyDungeon = Config.instance.SkyDungeonList.Find(id => id.DungeonId == m_nSkyDungeonId);

		if (skyDungeon == null)
			return;
		
		// Clearing first keeps the party list equal to this response; without it, repeated list
		// requests would add duplicate parties.
		skyDungeon.DungeonPartyList.Clear();
		for (int a = 0; a < body.items.Length; a++)
		{
			skyDungeon.DungeonPartyList.Add(new DungeonParty(
					body.items[a].instanceId,
					body.items[a].masterId, 
					body.items[a].masterName,
					body.items[a].requiredBattlePower,
					body.items[a].memberCount
					));
		}
		
		_view.UpdateSkyDungeonList(skyDungeon);
		// The id is reset only after the view update, so the next sky dungeon send must set it
		// again.
		m_nSkyDungeonId = 0;
	}
	
	public void ResponseSkyDungeonEnter(SkyDungeonEnterResponseBody body)
	{
		// Both lookups are dereferenced without a check, so the dungeon must exist and
		// PartyInstanceId must already name a party in its list. The party is found by the
		// character's PartyInstanceId, not by the instance id that was sent.
		SkyDungeon skyDungeon = Config.instance.SkyDungeonList.Find(id => id.DungeonId == m_nSkyDungeonId);
		DungeonParty dungeonParty = skyDungeon.DungeonPartyList.Find(match => match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
		Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.PartyDungeon;
		Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
		Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = body.masterId;
		// Entering a party always starts the character as not ready.
		Config.instance.SelectedPlayCharacter.SetPartyDungeonReady(false);
		// The member list is rebuilt with the server's members in order and the player's own hero
		// appended last; two members in the body give three entries, with the own hero at index 2.
		dungeonParty.MemberList.Clear();
		for (int a = 0; a < body.members.Length; a++)
		{
			dungeonParty.MemberList.Add(body.members[a]);
		}
		dungeonParty.MemberList.Add(body.myAccountHero);
		_view.UpdateSkyDungeonEnter(body);
		m_nSkyDungeonId = 0;
	}
	
	/// <summary>
	/// 스카이던전 파티박스 생성 완료 응답 처리
	/// </summary>
	/// <param name="body">Body.</param>
	public void ResponseSkyDungeonCreate(SkyDungeonCreateResponseBody body)
	{
		// The handler requires a sky dungeon for the stored id, since skyDungeon is used without a
		// check.
		SkyDungeon skyDungeon = Config.instance.SkyDungeonList.Find(id => id.DungeonId == m_nSkyDungeonId);
		Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.PartyDungeon;
		Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
		// PartyInstanceId is set to the new party so that later enter and exit handling refers to
		// it.
		Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId = body.instanceId;
		// The new party lists the player's hero as master, uses the battle power saved by
		// SendSkyDungeonCreate and starts with a member count of 1.
		skyDungeon.DungeonPartyList.Add(new DungeonParty(
				body.instanceId,
				body.myAccountHero.accountHeroId, 
				body.myAccountHero.name,
				_requiredBattlePower,
				1
				));
		// Find returns the first party with this instance id, so if an entry with the same id was
		// already listed, the hero is added to that earlier entry.
		skyDungeon.DungeonPartyList.Find(match => match.InstanceId == body.instanceId).MemberList.Add(body.myAccountHero);
		_view.UpdateSkyDungeonCreate(body);
		m_nSkyDungeonId = 0;
	}
	
	public void ResponseSkyDungeonExit(SkyDungeonExitResponseBody body)
	{
		// Exit only clears the party id and the ready flag; Location stays as set on enter or
		// create, and the party stays in any stored list.
		Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId = 0;
		Config.instance.SelectedPlayCharacter.SetPartyDungeonReady(false);
		_view.UpdateSkyDungeonExit(body);
	}
	
	public void UpdateSkyDungeonStart(SEBSkyDungeonStartEventBody body)
	{
		// The event body is not read; the view handles the start by itself.
		_view.UpdateSkyDungeonStart();
	}


	public void SendUserWithdrawalCheck()
	{
		UserWithdrawalCheckCommandBody xBody = new UserWithdrawalCheckCommandBody();
		SendGenericCommand(xBody, ClientCommandName.UserWithdrawalCheck, true, false);
	}

	/// <summary>
	/// Success starts UnRegister, which continues to SendUserWithdraw when its NA command succeeds.
	/// Return code 101 shows a toast with the dictionary text, and any other code is ignored.
	/// </summary>
	public void ResponseUserWithdrawalCheck( int nRet )
	{
		if (nRet == (int)ClientReturnCode.Success)
		{
			UnRegister();
		}
		else if (nRet == 101)
		{
			_view.DisplayToastMessage (Config.instance.Dic ["A18_TXT_055"], 0, ToastPosition.Center);
		}
	}

	public void SendUserWithdraw()
	{
		UserWithdrawCommandBody xBody = new UserWithdrawCommandBody();
		SendGenericCommand(xBody, ClientCommandName.UserWithdraw, true, false);
	}

	public void ResponseUserWithdraw()
	{
		// Both stored credential keys are deleted before returning to login, so the next launch
		// cannot reuse them.
		PlayerPrefs.DeleteKey("UserCredentialId");
		PlayerPrefs.DeleteKey ("UserCredentialSecret");

		_view.GotoLogin();
	}

	public void HealthCheckServer()
	{
		// Only mode 100 runs the NA health check, and it continues in its Finished handler. Every
		// other mode goes straight to AccountHeroInfo, so both paths reach the same step.
		if( Config.instance.CurrentMode == 100 )
		{
			Debug.Log( "HealthCheckServer" );
			HealthCheckServerNACommand command = new HealthCheckServerNACommand();
			command.serverId = Config.instance.SelectedServerId;
			// The handler is attached before Run, so it is in place even if the command finishes
			// during Run.
			command.Finished += new System.EventHandler(OnHealthCheckServerNACommand_Finished);
			command.Run();
		}
		else
		{
			AccountHeroInfo();	
		}
	}

	private void OnHealthCheckServerNACommand_Finished(object sender, System.EventArgs e)
	{
		Debug.Log( "HealthCheckServerNA" );

		HealthCheckServerNACommand command = (HealthCheckServerNACommand)sender;
		// A failed command returns without any navigation, which leaves the flow waiting. Only a
		// completed command whose response reports failure sends the player back to login.
		if(!command.isOK) {	return;	}
		
		HealthCheckServerNAResponse response = (HealthCheckServerNAResponse)command.response;
		if(!response.isOK) {
			// health check result false
			_view.GotoLogin();
			return;
		}

		AccountHeroInfo();
	}

	/// <summary>
	/// The request uses the current access token and the selected character's id, so
	/// SelectedPlayCharacter must be set before this is called.
	/// </summary>
	public void AccountHeroInfo()
	{
		AccountHeroInfoGSCommand command = new AccountHeroInfoGSCommand();
		command.Finished += new System.EventHandler(AccountHeroInfoGSCommand_Finished);
		command.GameAccessToken = Config.instance.AccessToken;
		command.CharacterAccountId = Config.instance.SelectedPlayCharacter.CharacterAccountId;
		command.Run();
	}

	private void AccountHeroInfoGSCommand_Finished(object sender, System.EventArgs e)
	{
		AccountHeroInfoGSCommand command = (AccountHeroInfoGSCommand)sender;
		// A nonzero command result means the request itself failed; it is logged with its trace
		// and the login chain stops here.
		if(command.result != 0)
		{
			Util.LogError(command.Trace());
			return;
		}

		AccountHeroInfoGSResponse response = (AccountHeroInfoGSResponse)command.response;
		
		if(response.result == 0) {
			// The selected character is replaced before SendLogin, so ChangeHero and later
			// requests use the server's copy.
			Config.instance.SelectedPlayCharacter = response.Character;
			SendLogin();
		}
		else if(response.result == 101)
		{
			_view.Alert(Config.instance.Dic["A01_TXT_072"], Config.instance.Dic["A04_BTN_016"], _view.GotoLogin);
		}
		else {
			Debug.Log("AccountHeroInfoGSCommand_Finished : " + response.result + " :: " + response.errorMessage);
			_view.Alert(Config.instance.Dic["A01_TXT_072"], Config.instance.Dic["A04_BTN_016"], _view.GotoLogin);
		}
	}

	public void SendLogin()
	{
		LoginCommandBody xBody = new LoginCommandBody();
		xBody.accessToken = Config.instance.AccessToken;
		SendGenericCommand(xBody, ClientCommandName.Login, true, false);
	}

	public void ResponseLoginUIHandler()
	{
		// ChangeHero targets the character chosen at login, and both timing fields are stamped
		// with the same realtimeSinceStartup value as a baseline.
		ChangeHeroCommandBody cBody = new ChangeHeroCommandBody();
		cBody.targetAccountHeroId = Config.instance.SelectedPlayCharacter.CharacterAccountId;
		Config.instance.SelectedPlayCharacter.RealtimeSinceStartup = Time.realtimeSinceStartup;
		Config.instance.SelectedPlayCharacter.WarehouseRealtimeSinceStartup = Time.realtimeSinceStartup;
		SendGenericCommand(cBody, ClientCommandName.ChangeHero, true, false);
	}

	public void SendMyAccountHeroInfo()
	{
		MyAccountHeroInfoCommandBody xBody = new MyAccountHeroInfoCommandBody();
		xBody.accountHeroId = Config.instance.SelectedPlayCharacter.CharacterAccountId;
		SendGenericCommand( xBody, ClientCommandName.MyAccountHeroInfo, true, false );
	}

	public void PlayerInfo()
	{
		Debug.Log("PlayerInfoSample");
		
		PlayerInfoNACommand command = new PlayerInfoNACommand();
		command.Finished += new System.EventHandler(OnPlayerInfoNACommand_Finished);
		// Every value is sent as a string, and userData is sent empty.
		command.playerId = Config.instance.SelectedPlayCharacter.CharacterAccountId.ToString();
		command.name = Config.instance.SelectedPlayCharacter.Name;
		command.serverId = Config.instance.SelectedServerId.ToString();
		command.level = Config.instance.SelectedPlayCharacter.TotalLevel.ToString();
		command.exp = Config.instance.SelectedPlayCharacter.Experience.ToString();
		command.vip = Config.instance.SelectedPlayCharacter.VIPLevel.ToString();
		command.dia =  Config.instance.SelectedPlayCharacter.Dia.ToString();
		command.userData = string.Empty;
		command.Run();
	}
	
	private void OnPlayerInfoNACommand_Finished(object sender, System.EventArgs e)
	{
		Debug.Log("PlayerInfoNA");
		
		PlayerInfoNACommand command = (PlayerInfoNACommand)sender;
		
		// Both checks only return early, so this handler has no effect beyond its log line whether
		// it succeeds or fails.
		if(!command.isOK) {
			return;
		}
		
		PlayerInfoNAResponse response = (PlayerInfoNAResponse)command.response;
		
		if(!response.isOK) {
			return;
		}
	}

	public void OpenEvent()
	{
		Debug.Log("OpenEventSample");
		
		// The command carries no parameters; the handler below only checks the outcome.
		OpenEventNACommand command = new OpenEventNACommand();
		command.Finished += new System.EventHandler(OnOpenEventNACommand_Finished);
		command.Run();
	}
	
	private void OnOpenEventNACommand_Finished(object sender, System.EventArgs e)
	{
		Debug.Log("OpenEventNA");
		
		OpenEventNACommand command = (OpenEventNACommand)sender;
		
		if(!command.isOK) {
			return;
		}
		
		OpenEventNAResponse response = (OpenEventNAResponse)command.response;
		
		if(!response.isOK) {
			return;
		}
	}
	
	public void OpenHelp()
	{
		Debug.Log("OpenHelpSample");
		
		// The command carries no parameters; the handler below only checks the outcome.
		OpenHelpNACommand command = new OpenHelpNACommand();
		command.Finished += new System.EventHandler(OnOpenHelpNACommand_Finished);
		command.Run();
	}
	
	private void OnOpenHelpNACommand_Finished(object sender, System.EventArgs e)
	{
		Debug.Log("OpenHelpNA");
		
		OpenHelpNACommand command = (OpenHelpNACommand)sender;
		
		if(!command.isOK) {
			return;
		}
		
		OpenHelpNAResponse response = (OpenHelpNAResponse)command.response;
		
		if(!response.isOK) {
			return;
		}
	}
	
	public void ExitPopup()
	{
		Debug.Log("ExitPopupSample");
		
		// Quitting happens in the Finished handler, and only after the command and its response
		// both succeed.
		ExitPopupNACommand command = new ExitPopupNACommand();
		command.Finished += new System.EventHandler(OnExitPopupNACommand_Finished);
		command.Run();
	}
	
	private void OnExitPopupNACommand_Finished(object sender, System.EventArgs e)
	{
		Debug.Log("ExitPopup");
		
		ExitPopupNACommand command = (ExitPopupNACommand)sender;
		
		if(!command.isOK) {
			return;
		}
		
		ExitPopupNAResponse response = (ExitPopupNAResponse)command.response;
		
		if(!response.isOK) {
			return;
		}

		// The logout tracking event is sent before Application.Quit so it is issued while the app
		// is still running; in the Unity editor, Quit does nothing.
		Config.instance.SendTrackEvent ("Logout", null);
		Application.Quit();
	}
	
	public void OpenHomepage()
	{
		Debug.Log("OpenHomepageSample");
		
		// The command carries no parameters; the handler below only checks the outcome.
		OpenHomepageNACommand command = new OpenHomepageNACommand();
		command.Finished += new System.EventHandler(OnOpenHomepageNACommand_Finished);
		command.Run();
	}
	
	private void OnOpenHomepageNACommand_Finished(object sender, System.EventArgs e)
	{
		Debug.Log("OpenHomepageNA");
		
		OpenHomepageNACommand command = (OpenHomepageNACommand)sender;
		
		if(!command.isOK) {
			return;
		}
		
		OpenHomepageNAResponse response = (OpenHomepageNAResponse)command.response;
		
		if(!response.isOK) {
			return;
		}
	}
	
	public void GetPush()
	{
		Debug.Log("GetPush");
		
		// The command carries no parameters; the handler below only checks the outcome.
		GetPushNACommand command = new GetPushNACommand();
		command.Finished += new System.EventHandler(OnGetPushNACommand_Finished);
		command.Run();
	}
	
	private void OnGetPushNACommand_Finished(object sender, System.EventArgs e)
	{
		Debug.Log("GetPushNA");
		
		GetPushNACommand command = (GetPushNACommand)sender;
		
		if(!command.isOK) {
			return;
		}
		
		GetPushNAResponse response = (GetPushNAResponse)command.response;
		
		if(!response.isOK) {
			return;
		}
	}
	
	public void TogglePush()
	{
		Debug.Log("TogglePush");
		
		// The command carries no parameters; the handler below only checks the outcome.
		TogglePushNACommand command = new TogglePushNACommand();
		command.Finished += new System.EventHandler(OnTogglePushNACommand_Finished);
		command.Run();
	}
	
	private void OnTogglePushNACommand_Finished(object sender, System.EventArgs e)
	{
		Debug.Log("TogglePushNA");
		
		TogglePushNACommand command = (TogglePushNACommand)sender;
		
		if(!command.isOK) {
			return;
		}
		
		TogglePushNAResponse response = (TogglePushNAResponse)command.response;
		
		if(!response.isOK) {
			return;
		}
	}
	
	public void Linking()
	{
		Debug.Log("Linking");
		
		LinkingNACommand command = new LinkingNACommand();
		command.Finished += new System.EventHandler(OnLinkingNACommand_Finished);
		command.Run();
	}
	
	private void OnLinkingNACommand_Finished(object sender, System.EventArgs e)
	{
		Debug.Log("LinkingNA");
		
		LinkingNACommand command = (LinkingNACommand)sender;
		
		if(!command.isOK) {
			return;
		}
		
		LinkingNAResponse response = (LinkingNAResponse)command.response;
		
		if(!response.isOK) {
			// Only a failed response with result 101 returns to login; every other failure is
			// ignored.
			if (response.result == 101)
			{
				_view.GotoLogin();
				return;
			}
			return;
		}
	}
	
	public void UnRegister()
	{
		Debug.Log("UnRegister");
		
		UnRegisterNACommand command = new UnRegisterNACommand();
		command.Finished += new System.EventHandler(OnUnRegisterNACommand_Finished);
		command.Run();
	}
	
	private void OnUnRegisterNACommand_Finished(object sender, System.EventArgs e)
	{
		Debug.Log("LinkingNA");
		
		UnRegisterNACommand command = (UnRegisterNACommand)sender;
		
		if(!command.isOK) {
			return;
		}
		
		// Only a fully successful unregister continues to SendUserWithdraw; any failure stops the
		// withdrawal chain with no message.
		UnRegisterNAResponse response = (UnRegisterNAResponse)command.response;
		
		if(!response.isOK) {
			return;
		}

        SendUserWithdraw();
	}
	
	public void Coupon(string sCouponNumber)
	{
		// Mode 100 redeems the coupon through the NA command. Other modes send the same string as
		// couponId in a UseCoupon request to the game server.
		if (Config.instance.CurrentMode == 100)
		{
			CouponNACommand command = new CouponNACommand();
			command.Finished += new System.EventHandler(OnCouponNACommand_Finished);
			command.couponNumber = sCouponNumber;
			command.Run();
		}
		else
		{
			CouponUseCommandBody body = new CouponUseCommandBody();
			body.couponId = sCouponNumber;
			SendGenericCommand(body, ClientCommandName.UseCoupon, true, false);
		}
	}
	
	private void OnCouponNACommand_Finished(object sender, System.EventArgs e)
	{
		Debug.Log("CouponNA");
		
		CouponNACommand command = (CouponNACommand)sender;
		
		if(!command.isOK) {
			return;
		}
		
		CouponNAResponse response = (CouponNAResponse)command.response;
		
		// A failed redemption is not reported to the player here.
		if(!response.isOK) {
			return;
		}
	}
	
	public void AchievementUnlock(string sAchievementId)
	{
		Debug.Log("AchievementUnlock");
		
		AchievementUnlockNACommand command = new AchievementUnlockNACommand();
		command.Finished += new System.EventHandler(OnAchievementUnlockNACommand_Finished);
		command.achievementId = sAchievementId;
		command.Run();
	}
	
	private void OnAchievementUnlockNACommand_Finished(object sender, System.EventArgs e)
	{
		Debug.Log("AchievementUnlockNA");
		
		AchievementUnlockNACommand command = (AchievementUnlockNACommand)sender;
		
		if(!command.isOK) {
			return;
		}
		
		AchievementUnlockNAResponse response = (AchievementUnlockNAResponse)command.response;
		
		if(!response.isOK) {
			return;
		}
	}
	
	#region Contents

	public void SendContinentBossInfo(int continentId)
	{
		ContinentBossInfoCommandBody xBody = new ContinentBossInfoCommandBody();
		
		xBody.continentId = continentId;
		SendGenericCommand(xBody, ClientCommandName.ContinentBossInfo, true, false);
	}
	
	public void ResponseContinentBossInfo(ContinentBossInfoResponseBody body)
	{
		_view.UpdateContinentBossInfo(body);
	}
	
	/// <summary>
	/// This only forwards the spawn state to the view; no stored state changes.
	/// </summary>
	public void ChangeFieldBossStatus(bool isSpawned, int continentId)
	{
		_view.ChangeFieldBossStatus(isSpawned, continentId);
	}

	#region Event

	public void SendLevelUpMasterEventEntryRewardReceive(int entryId)
	{
		LevelUpMasterEventEntryRewardReceiveCommandBody xBody = new LevelUpMasterEventEntryRewardReceiveCommandBody();
		
		xBody.entryId = entryId;
		SendGenericCommand(xBody, ClientCommandName.LevelUpMasterEventEntryRewardReceive, true, false);
	}

	/// <summary>
	/// For this and the next three reward requests, the argument is sent in the ranking field, even
	/// though it is named entryId.
	/// </summary>
	public void SendBossSlayerEventRewardReceive(int entryId)
	{
		BossSlayerEventRewardReceiveCommandBody xBody = new BossSlayerEventRewardReceiveCommandBody();
		
		xBody.ranking = entryId;
		SendGenericCommand(xBody, ClientCommandName.BossSlayerEventRewardReceive, true, false);
	}

	public void SendChargeMasterEventRewardReceive(int entryId)
	{
		ChargeMasterEventRewardReceiveCommandBody xBody = new ChargeMasterEventRewardReceiveCommandBody();
		
		xBody.ranking = entryId;
		SendGenericCommand(xBody, ClientCommandName.ChargeMasterEventRewardReceive, true, false);
	}

	public void SendConsumeMasterEventRewardReceive(int entryId)
	{
		ConsumeMasterEventRewardReceiveCommandBody xBody = new ConsumeMasterEventRewardReceiveCommandBody();
		
		xBody.ranking = entryId;
		SendGenericCommand(xBody, ClientCommandName.ConsumeMasterEventRewardReceive, true, false);
	}

	public void SendSuperCashbackEventRewardReceive(int entryId)
	{
		SuperCashbackEventRewardReceiveCommandBody xBody = new SuperCashbackEventRewardReceiveCommandBody();
		
		xBody.ranking = entryId;
		SendGenericCommand(xBody, ClientCommandName.SuperCashbackEventRewardReceive, true, false);
	}

	public void SendLevelUpMasterEventInfo()
	{
		LevelUpMasterEventInfoCommandBody xBody = new LevelUpMasterEventInfoCommandBody();
		SendGenericCommand(xBody, ClientCommandName.LevelUpMasterEventInfo, true, false);
	}

	public void SendBossSlayerEventInfo()
	{
		BossSlayerEventInfoCommandBody xBody = new BossSlayerEventInfoCommandBody();
		SendGenericCommand(xBody, ClientCommandName.BossSlayerEventInfo, true, false);
	}

	public void SendChargeMasterEventInfo()
	{
		ChargeMasterEventInfoCommandBody xBody = new ChargeMasterEventInfoCommandBody();
		SendGenericCommand(xBody, ClientCommandName.ChargeMasterEventInfo, true, false);
	}

	public void SendConsumeMasterEventInfo()
	{
		ConsumeMasterEventInfoCommandBody xBody = new ConsumeMasterEventInfoCommandBody();
		SendGenericCommand(xBody, ClientCommandName.ConsumeMasterEventInfo, true, false);
	}

	public void SendSuperCashbackEventInfo()
	{
		SuperCashbackEventInfoCommandBody xBody = new SuperCashbackEventInfoCommandBody();
		SendGenericCommand(xBody, ClientCommandName.SuperCashbackEventInfo, true, false);
	}
	
	public void ReceiveLevelUpMasterEventEntryRewardReceive(LevelUpMasterEventEntryRewardReceiveResponseBody body)
	{
		// body already has this type, so the check fails only when body is null; the false branch
		// therefore handles a missing body.
		if (body is LevelUpMasterEventEntryRewardReceiveResponseBody)
		{
			// Inventory is updated before the popup and the view notice, so both see the new
			// slots. The popup opens only when at least one slot changed.
			UpdateInventorySlots(body.changedInventorySlots, null, true);

			if (body.changedInventorySlots.Length > 0)
			{
				_view.OpenMarblePopup();
			}

			_view.ReceiveLevelUpMasterEventEntryRewardReceive(true);
		}
		else
			_view.ReceiveLevelUpMasterEventEntryRewardReceive(false);
	}
	
	public void ReceiveBossSlayerEventRewardReceive(BossSlayerEventRewardReceiveResponseBody body)
	{
		// As above, only a null body reaches the false branch. The inventory is updated before the
		// popup opens.
		if (body is BossSlayerEventRewardReceiveResponseBody)
		{
			UpdateInventorySlots(body.changedInventorySlots, null, true);
			
			if (body.changedInventorySlots.Length > 0)
			{
				_view.OpenMarblePopup();
			}

			_view.ReceiveBossSlayerEventRewardReceive(true);
		}
		else
			_view.ReceiveBossSlayerEventRewardReceive(false);
	}
	
	public void ReceiveChargeMasterEventRewardReceive(ChargeMasterEventRewardReceiveResponseBody body)
	{
		// As above, only a null body reaches the false branch. The inventory is updated before the
		// popup opens.
		if (body is ChargeMasterEventRewardReceiveResponseBody)
		{
			UpdateInventorySlots(body.changedInventorySlots, null, true);
			
			if (body.changedInventorySlots.Length > 0)
			{
				_view.OpenMarblePopup();
			}

			_view.ReceiveChargeMasterEventRewardReceive(true);
		}
		else
			_view.ReceiveChargeMasterEventRewardReceive(false);
	}
	
	public void ReceiveConsumeMasterEventRewardReceive(ConsumeMasterEventRewardReceiveResponseBody body)
	{
		// As above, only a null body reaches the false branch. The inventory is updated before the
		// popup opens.
		if (body is ConsumeMasterEventRewardReceiveResponseBody)
		{
			UpdateInventorySlots(body.changedInventorySlots, null, true);
			
			if (body.changedInventorySlots.Length > 0)
			{
				_view.OpenMarblePopup();
			}

			_view.ReceiveConsumeMasterEventRewardReceive(true);
		}
		else
			_view.ReceiveConsumeMasterEventRewardReceive(false);
	}
	
	public void ReceiveSuperCashbackEventRewardReceive(SuperCashbackEventRewardReceiveResponseBody body)
	{
		if (body is SuperCashbackEventRewardReceiveResponseBody)
		{
			// This reward sets the character's Dia directly from the server value instead of
			// updating inventory slots.
			Config.instance.SelectedPlayCharacter.Dia = body.dia;
			_view.ReceiveSuperCashbackEventRewardReceive(true);
		}
		else
			_view.ReceiveSuperCashbackEventRewardReceive(false);
	}
	
	public void ReceiveLevelUpMasterEventInfo(LevelUpMasterEventInfoResponseBody body)
	{
		// The event info handlers keep no state and pass the body unchanged to the view.
		_view.ReceiveLevelUpMasterEventInfo(body);
	}

	public void ReceiveBossSlayerEventInfo(BossSlayerEventInfoResponseBody body)
	{
		_view.ReceiveBossSlayerEventInfo(body);
	}

	public void ReceiveChargeMasterEventInfo(ChargeMasterEventInfoResponseBody body)
	{
		_view.ReceiveChargeMasterEventInfo(body);
	}

	public void ReceiveConsumeMasterEventInfo(ConsumeMasterEventInfoResponseBody body)
	{
		_view.ReceiveConsumeMasterEventInfo(body);
	}

	public void ReceiveSuperCashbackEventInfo(SuperCashbackEventInfoResponseBody body)
	{
		_view.ReceiveSuperCashbackEventInfo(body);
	}
	
	#endregion Event

	#endregion Contents
	#region Inapp
	
	public void SendPurchaseProductBegin(int productId, int nInAppProductId, int productType = 1)
	{
		// Any _productID other than -1 means a purchase is still in progress, so a second begin
		// request is dropped silently.
		if (_productID != -1) return;
		
		PurchaseProductBeginCommandBody body = new PurchaseProductBeginCommandBody();
		// The chained assignments store the product id and type in both the request and the fields
		// read later by the receive and complete steps. productType defaults to 1.
		_productID = body.productId = productId;
		_produceType = body.productType = productType;
		m_nInAppProductId = nInAppProductId;
		body.storeType = GetStoreType();
		SendGenericCommand(body, ClientCommandName.PurchaseProductBegin, true, false);
	}

	public int GetStoreType()
	{
		return 1;
	}

	/// <summary>
	/// This overload clears the busy flag whatever the code is, and only product type 2 passes the
	/// code on to the view.
	/// </summary>
	public void ReceivePurchaseProductBegin(int nReturnCode)
	{
		_productID = -1;
		
		if(_produceType == 2)
		{
			_view.UpdatePurchaseProductBegin(nReturnCode);
		}
	}
	
	public void ReceivePurchaseProductBegin(PurchaseProductBeginResponseBody body)
	{
		// A null body only clears the busy flag. Otherwise _productID stays set throughout the
		// store purchase, because SendPurchaseProductComplete reads it for type 2.
		if (body == null)
		{
			_productID = -1;
		}
		else
		{
			_view.SetLoading(true, true);
			
			// The store purchase is started with the in-app id saved at begin and the server's
			// logId. The view's coroutine then waits for it using the same logId as a string.
			Config.instance.PurchaseProduct(m_nInAppProductId, body.logId);
			_view.StartCoroutine(WaitPurchaseProduct(body.logId.ToString()));
		}
	}
	
	public void SendPurchaseProductComplete(string logId)
	{
		PurchaseProductCompleteCommandBody body = new PurchaseProductCompleteCommandBody();
		int nBuyCount = 0;

		try
		{
			// If logId is not a valid Guid, the constructor throws; the finally block still sends
			// the request with logId unset, and the exception then propagates.
			body.logId = new System.Guid(logId);
			
			if(_produceType == 1)
			{
				PurchaseProduct purchaseProduct = Config.instance.PurchaseProductList.Find(match => match.InAppProductId == m_nInAppProductId);
				if (purchaseProduct != null)
				{
					// The pre-increment updates the stored BuyCount and returns the new value; a
					// count of 2 becomes 3, and 3 is recorded in m_nBuyCount.
					nBuyCount = ++purchaseProduct.BuyCount;
					m_sPrice = purchaseProduct.PriceString;
					m_nBuyCount = nBuyCount;
				}
			}
			else if(_produceType == 2)
			{
				// For type 2 the view updates the package count and supplies the price. Any other
				// product type records nothing but still sends the completion.
				nBuyCount = _view.UpdatePackageProductBuyCount(_productID);
				m_sPrice = _view.GetPackageProductPrice(_productID);
				m_nBuyCount = nBuyCount;
			}
		}
		finally
		{
			SendGenericCommand(body, ClientCommandName.PurchaseProductComplete, true, false);
		}
	}
	#endregion Inapp
}
