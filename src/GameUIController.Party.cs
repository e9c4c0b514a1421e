/*
 * Builds and sends client commands for item use, mount upgrades, party management and the daily
 * access reward, and applies the matching server replies and pushed events to the selected
 * character's state before refreshing the view. Each Send method fills a command body and hands it
 * to SendGenericCommand. Some Send methods first store values in fields (slot, count, party
 * settings, accepted party id), and the matching Response reads those fields, so a reply always
 * uses whatever the latest send stored. Party replies and events build, edit or discard
 * Config.instance.SelectedPlayCharacter.MyParty, which is null outside a party; most party event
 * handlers dereference it, so they need a party to exist. System messages and party drops are
 * turned into Chat entries and passed to EventChat.
 */
using System;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.Const;
using ClientCommon.ExceptionId;
using ClientCommon.PacketData;
using RappelzServerCommon.Const;
using ClientCommon.ServerEventBody;
using UnityEngine;

public partial class GameUIController
{
	/// <summary>
	/// Slot and count go into m_nSlotNo and m_nCnt, which the bead pocket and atone potion sends
	/// also write. Whichever of the three sends ran last decides the slot the next response passes
	/// to the view.
	/// </summary>
	public void SendUseHighRankFameSeal(int nSlotNo, int nCnt)
	{
		m_nCnt = nCnt;
		m_nSlotNo = nSlotNo;
		UseHighRankFameSealCommandBody useHighRankFameSealCommandBody = new UseHighRankFameSealCommandBody();
		useHighRankFameSealCommandBody.slotNo = nSlotNo;
		useHighRankFameSealCommandBody.count = nCnt;

		SendGenericCommand(useHighRankFameSealCommandBody, ClientCommandName.USE_HIGH_RANK_FAME_SEAL, true, false);
	}

	public void ResponseUseHighRankFameSeal(UseHighRankFameSealResponseBody response)
	{
		// The gain must be read before the stored value is overwritten on the next line. For
		// example, a stored 100 and a reply of 150 give 50 in the toast.
		int nAddPoint = response.famePoint - Config.instance.SelectedPlayCharacter.FamePoint;
		Config.instance.SelectedPlayCharacter.FamePoint = response.famePoint;

		// Inventory is refreshed before the view updates the used slot, so the slot shows the
		// count after use.
		UpdateInventory();
		_view.UpdateUseHighRankFameSeal(m_nSlotNo);
		_view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_072"], nAddPoint), 0, ToastPosition.Center);
        _view.UpdateTrainingNotice();
	}

	/// <summary>
	/// Same pattern as the fame seal send. m_nCnt is read back by ResponseUseBeadPocket as the
	/// number used.
	/// </summary>
	public void SendUseBeadPocket(int nSlotNo, int nCnt)
	{
		m_nCnt = nCnt;
		m_nSlotNo = nSlotNo;
		UseBeadPocketCommandBody useBeadPocketCommandBody = new UseBeadPocketCommandBody();
		useBeadPocketCommandBody.slotNo = nSlotNo;
		useBeadPocketCommandBody.count = nCnt;

		SendGenericCommand(useBeadPocketCommandBody, ClientCommandName.USE_BEAD_POCKET, true, false);
	}

	public void ResponseUseBeadPocket(UseBeadPocketResponseBody response)
	{
		// Computed as a long and taken before the overwrite below. Stored 1000 and reply 1300 give
		// 300.
		long nAddPoint = response.beadPowder - Config.instance.SelectedPlayCharacter.BeadPowder;
		Config.instance.SelectedPlayCharacter.BeadPowder = response.beadPowder;

		UpdateInventory();
		// The count from the last send, the reply's date and the item type go to
		// AddItemTypeUseCount. The int it returns fills the second placeholder of the toast.
		int nTotalHonor = Config.instance.AddItemTypeUseCount(response.date, (int)ItemType.BEAD_POCKET, m_nCnt);
		_view.UpdateUseBeadPocket(m_nSlotNo);
		_view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_124"], nAddPoint, nTotalHonor), 0, ToastPosition.Center);
	}

	/// <summary>
	/// Shares m_nSlotNo and m_nCnt with the other two item use sends. The response reads both.
	/// </summary>
	public void SendUseAtonePotion(int nSlotNo, int nCnt)
	{
		m_nCnt = nCnt;
		m_nSlotNo = nSlotNo;
		UseAtonePotionCommandBody useAtonePotionCommandBody = new UseAtonePotionCommandBody();
		useAtonePotionCommandBody.slotNo = nSlotNo;
		useAtonePotionCommandBody.count = nCnt;

		SendGenericCommand(useAtonePotionCommandBody, ClientCommandName.USE_ATONE_POTION, true, false);
	}

	public void ResponseUseAtonePotion(UseAtonePotionResponseBody response)
	{
		// The difference can be negative when the reply lowers the stored value. Stored 30 and
		// reply 10 give -20 in the toast.
		int nAddPoint = response.pkPoint - Config.instance.SelectedPlayCharacter.PkPoint;
		Config.instance.SelectedPlayCharacter.PkPoint = response.pkPoint;

		UpdateInventory();
		// As with the bead pocket, the last sent count is recorded under the reply's date. The
		// result fills the toast's second argument.
		int nTotalHonor = Config.instance.AddItemTypeUseCount(response.date, (int)ItemType.ATONE_POTION, m_nCnt);
		_view.UpdateUseAtonePotion(m_nSlotNo);
		_view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_125"], nAddPoint, nTotalHonor), 0, ToastPosition.Center);
	}

    /// <summary>
    /// The command body carries no fields. The server decides what is consumed, and the changed
    /// slots come back in the reply.
    /// </summary>
    public void SendEnchantMount()
    {
        EnchantMountCommandBody enchantMountCommandBody = new EnchantMountCommandBody();

        SendGenericCommand(enchantMountCommandBody, ClientCommandName.ENCHANT_MOUNT, true, false);
    }

    /// <summary>
    /// Sends an empty command, like the enchant send. ResponseEvolveMount applies the result.
    /// </summary>
    public void SendEvolveMount()
    {
        EvolveMountCommandBody evolveMountCommandBody = new EvolveMountCommandBody();

        SendGenericCommand(evolveMountCommandBody, ClientCommandName.EVOLVE_MOUNT, true, false);
    }

    /// <summary>
    /// Applies changed inventory slots first. Then it compares the old and new mount level, so the
    /// view learns whether a level-up happened and whether the reply flagged a jackpot.
    /// </summary>
    public void ResponseEnchantMount(EnchantMountResponseBody response)
    {
        UpdateInventorySlots(response.changedInventorySlots, null, true);
        // The comparison has to come before the overwrite on the next line. Otherwise it would
        // always be false.
        bool isLevelChanged = (Config.instance.SelectedPlayCharacter.MountLevel != response.level);
        Config.instance.SelectedPlayCharacter.MountLevel = response.level;
        Config.instance.SelectedPlayCharacter.MountLevelExp = response.levelExp;
        _view.UpdateEnchantMount(isLevelChanged, response.isJackpot);
    }

    /// <summary>
    /// Evolving can change tier, tier exp, level and level exp together, so all four are
    /// overwritten from the reply. Only the tier change is reported to the view.
    /// </summary>
    public void ResponseEvolveMount(EvolveMountResponseBody response)
    {
        UpdateInventorySlots(response.changedInventorySlots, null, true);
        // Tier is compared before it is overwritten. A stored tier of 2 and a reply of 3 give
        // true.
        bool isTierChanged = (Config.instance.SelectedPlayCharacter.MountTierId != response.tier);
        Config.instance.SelectedPlayCharacter.MountTierId = response.tier;
        Config.instance.SelectedPlayCharacter.MountTierExp = response.tierExp;
        Config.instance.SelectedPlayCharacter.MountLevel = response.level;
        Config.instance.SelectedPlayCharacter.MountLevelExp = response.levelExp;
        _view.UpdateEvolveMount(isTierChanged, response.isJackpot);
    }

	/// <summary>
	/// Looks up the message template by id and builds one argument per value. Type 1 values are
	/// used as given, type 2 values are dictionary keys, and other types leave a null entry that
	/// String.Format renders as empty.
	/// </summary>
	public void EventSystemMessage(SEBSystemMessageEventBody eventBody)
	{
		SystemMessage systemMessage = Config.instance.SystemMessageList.Find((SystemMessage a) => a.MessageId == eventBody.systemMessageId);
		// The array is sized to the values list, so placeholder {n} in the template takes value n.
		string[] args = new string[eventBody.systemMessageValues.Length];

		for (int i = 0; i < eventBody.systemMessageValues.Length; i++)
		{
			if (eventBody.systemMessageValues[i].type == 1)
			{
				args[i] = eventBody.systemMessageValues[i].value;
			}
			else if (eventBody.systemMessageValues[i].type == 2)
			{
				args[i] = Config.instance.Dic[eventBody.systemMessageValues[i].value];
			}
		}

		// The string[] is passed straight as the params array. The template's {0}, {1}… map to the
		// args in order.
		string sMessage = String.Format(systemMessage.Description, args);

		Chat chat = new Chat();
		chat.ChatType = 6;
		chat.SenderAccountHeroId = eventBody.accountHeroId;
		chat.Message = sMessage;

		// Attaches the chat item unless it is null or of type 3. In those cases an empty array is
		// set, so ChatItemList is never left null for EventChat.
		if (eventBody.chatItem != null && eventBody.chatItem.type != 3)
		{
			chat.ChatItemList = new PDChatItem[1];
			chat.ChatItemList[0] = eventBody.chatItem;
			// For a blessed item of type 1, the text is rebuilt around the first type 2 value's
			// dictionary text. The first loop match wins.
			if (eventBody.chatItem.type == 1 && eventBody.chatItem.isBlessed)
			{
				string str = string.Empty;
				for (int i = 0; i < eventBody.systemMessageValues.Length; i++)
				{
					if (eventBody.systemMessageValues[i].type == 2)
					{
						str = Config.instance.Dic[eventBody.systemMessageValues[i].value];
						break;
					}
				}

				// Keeps the text up to and including the first "[". Then it adds the A03_TXT_049
				// text and a space, then the rest from where str first occurs. "Got [Sword]" with
				// str "Sword" becomes "Got [" + text + " Sword]". If str is empty, IndexOf returns
				// 0 and the whole message is appended.
				chat.Message = string.Format("{0}{1} {2}", chat.Message.Substring(0, chat.Message.IndexOf("[")+1), Config.instance.Dic["A03_TXT_049"], chat.Message.Substring(chat.Message.IndexOf(str)));
				// The view gets the same rebuilt text as the chat entry.
				sMessage = chat.Message;
			}
		}
		else
		{
			chat.ChatItemList = new PDChatItem[0];
		}

		EventChat(chat);
		_view.EventSystemMessage(sMessage);
	}

	/// <summary>
	/// Overload for a message formed locally. Only one argument is supplied, so only {0} in
	/// sDescription can be filled. The chat entry has no sender id and an empty item list.
	/// </summary>
	public void EventSystemMessage(string sDescription, string sArgs)
	{
		string sMessage = String.Format(sDescription, sArgs);

		Chat chat = new Chat();
		chat.ChatType = 6;
		chat.Message = sMessage;
		chat.ChatItemList = new PDChatItem[0];

		EventChat(chat);
		_view.EventSystemMessage(sMessage);
	}

	/// <summary>
	/// Empty command body. ResponsePartyCreate builds the party from the reply.
	/// </summary>
	public void SendPartyCreate()
	{
		PartyCreateCommandBody partyCreateCommandBody = new PartyCreateCommandBody();

		SendGenericCommand(partyCreateCommandBody, ClientCommandName.PARTY_CREATE, true, false);
	}

	/// <summary>
	/// Builds the new party locally with this character as its only member, taking stats from the
	/// selected character and position from the player's current transform. LeaderId is set from
	/// CharacterAccountId, while the member entry's AccountHeroId comes from MyAccountHero.
	/// </summary>
	public void ResponsePartyCreate(PartyCreateResponseBody partyCreateResponseBody)
	{
		Config.instance.SelectedPlayCharacter.MyParty = new Party(partyCreateResponseBody.instanceId);
		Config.instance.SelectedPlayCharacter.MyParty.AutoAccept = partyCreateResponseBody.autoAccept;
		Config.instance.SelectedPlayCharacter.MyParty.DistributeType = partyCreateResponseBody.distributionType;
		Config.instance.SelectedPlayCharacter.MyParty.LeaderId = Config.instance.SelectedPlayCharacter.CharacterAccountId;
		PartyMember myPartyMember = new PartyMember()
		{
			AccountHeroId = Config.instance.SelectedPlayCharacter.MyAccountHero.AccountHeroId,
			BattlePower = Config.instance.SelectedPlayCharacter.BattlePower,
			CharacterId = Config.instance.SelectedPlayCharacter.CharacterId,
			FaceId = Config.instance.SelectedPlayCharacter.FaceId,
			IsSamePlace = true,
			Level = Config.instance.SelectedPlayCharacter.Level,
			LocationId = Config.instance.SelectedPlayCharacter.LocationId,
			Name = Config.instance.SelectedPlayCharacter.Name,
			position = InGameController.Inst.FindPlayer().transform.position,
			Tradition = Config.instance.SelectedPlayCharacter.Tradition
		};
		Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Add(myPartyMember);
        // PartyLocation records where the party was joined. EventPartyMemberBanished compares it
        // with the current location to choose its toast.
        Config.instance.SelectedPlayCharacter.PartyLocation = InGameController.Inst.Location;

        _view.DisplayToastMessage(Config.instance.Dic["A17_TXT_076"], 0, ToastPosition.Center);
		_view.UpdatePartyCreate();
	}

	public void SendPartyExit()
	{
		PartyExitCommandBody partyExitCommandBody = new PartyExitCommandBody();

		SendGenericCommand(partyExitCommandBody, ClientCommandName.PARTY_EXIT, true, false);
	}

	/// <summary>
	/// MyParty must still be set here. The leader check below reads it before it is cleared.
	/// </summary>
	public void ResponsePartyExit()
	{
		// In party PvP mode, each listed member is marked as an enemy again. Guild members are
		// skipped, and if the guild list is null every member is marked. This reverses the
		// non-enemy marking done when the party was joined.
		if (Config.instance.SelectedPlayCharacter.PvpModeId == (int)PVPMODE.PARTY)
        {
            for (int i = 0; i < Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Count; i++)
            {
                int nAccountId = Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList[i].AccountHeroId;
					if (Config.instance.SelectedPlayCharacter.Guild.GuildMemberList == null || Config.instance.SelectedPlayCharacter.Guild.GuildMemberList.Find((GuildMember a) => a.AccountHeroId == nAccountId) == null)
                {
                    InGameController.Inst.ChangePvpEnemy(nAccountId, true);
                }
            }
        }
		_view.AllRemovePartyMemberOnMap();
		// The leader check decides between the leader and member exit toasts. It must run before
		// MyParty is set to null below.
		if (Config.instance.SelectedPlayCharacter.MyParty.LeaderId == Config.instance.SelectedPlayCharacter.MyAccountHero.AccountHeroId)
		{
			_view.DisplayToastMessage(Config.instance.Dic["A17_TXT_071"], 0, ToastPosition.Center);
		}
		else
		{
			_view.DisplayToastMessage(Config.instance.Dic["A17_TXT_073"], 0, ToastPosition.Center);
		}
		Config.instance.SelectedPlayCharacter.MyParty = null;

		_view.UpdatePartyExit();

        // Reset last, after the view update, so the view still sees the old location during
        // UpdatePartyExit.
        Config.instance.SelectedPlayCharacter.PartyLocation = PlayerLocation.None;
    }
	
	public void SendMyParty()
	{
		PartyMyPartyCommandBody partyMyPartyCommandBody = new PartyMyPartyCommandBody();

		SendGenericCommand(partyMyPartyCommandBody, ClientCommandName.PARTY_MY_PARTY, true, false);
	}

	/// <summary>
	/// Requires an existing MyParty. Settings, leader and members are all replaced from the reply.
	/// </summary>
	public void ResponseMyParty(PartyMyPartyResponseBody myPartyResponseBody)
	{
		Config.instance.SelectedPlayCharacter.MyParty.AutoAccept = myPartyResponseBody.autoAccept;
		Config.instance.SelectedPlayCharacter.MyParty.DistributeType = myPartyResponseBody.distributionType;
		Config.instance.SelectedPlayCharacter.MyParty.LeaderId = myPartyResponseBody.masterId;
		PartyMember[] partyMemberArray = new PartyMember[myPartyResponseBody.members.Length];
		// The list is cleared before refilling, so repeated refreshes don't duplicate members.
		Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Clear();
		for (int i = 0; i < partyMemberArray.Length; i++)
		{
			PartyMember partyMember = new PartyMember(myPartyResponseBody.members[i]);
			partyMemberArray[i] = partyMember;
			Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Add(partyMember);
		}

		_view.UpdateMyParty();
	}

	/// <summary>
	/// The chosen settings are kept in fields because ResponsePartySettingsChange reads them, not
	/// the reply body. If two changes are sent before a reply, the later values are the ones
	/// applied.
	/// </summary>
	public void SendPartySettingsChange(bool bAutoAccept, int nDistributeType)
	{
		PartySettingsChangeCommandBody partySettingsChangeCommandBody = new PartySettingsChangeCommandBody();
		partySettingsChangeCommandBody.autoAccept = bAutoAccept;
		partySettingsChangeCommandBody.distributionType = nDistributeType;
		partyAutoAcceptApply = bAutoAccept;
		partyDistributeType = nDistributeType;
		Debug.Log(bAutoAccept + " :: " + nDistributeType);
		SendGenericCommand(partySettingsChangeCommandBody, ClientCommandName.PARTY_SETTINGS_CHANGE, true, false);
	}

	/// <summary>
	/// Applies the values stored by the last SendPartySettingsChange. The response body's contents
	/// are not used.
	/// </summary>
	public void ResponsePartySettingsChange(PartySettingsChangeResponseBody partySettingsChangeResponseBody)
	{
		Config.instance.SelectedPlayCharacter.MyParty.AutoAccept = partyAutoAcceptApply;
		Config.instance.SelectedPlayCharacter.MyParty.DistributeType = partyDistributeType;
		_view.UpdatePartySettingsChange();
	}

	/// <summary>
	/// Sends the target member id. The member list is changed only by EventPartyMemberExit, not by
	/// the response.
	/// </summary>
	public void SendPartyBanish(int nMemberId)
	{
		PartyBanishCommandBody partyBanishCommandBody = new PartyBanishCommandBody();
		partyBanishCommandBody.targetMemberId = nMemberId;
		SendGenericCommand(partyBanishCommandBody, ClientCommandName.PARTY_BANISH, true, false);
	}

	/// <summary>
	/// Changes no party state itself, only notifies the view.
	/// </summary>
	public void ResponsePartyBanish()
	{
		_view.UpdatePartyBanish();
	}

	/// <summary>
	/// Sends the new leader's member id. LeaderId is updated only in EventPartyMasterChanged.
	/// </summary>
	public void SendPartyChangeMaster(int nMemberId)
	{
		PartyChangeMasterCommandBody partyChangeMasterCommandBody = new PartyChangeMasterCommandBody();
		partyChangeMasterCommandBody.targetMemberId = nMemberId;
		SendGenericCommand(partyChangeMasterCommandBody, ClientCommandName.PARTY_CHANGE_MASTER, true, false);
	}

	/// <summary>
	/// Like the banish response, this only refreshes the view.
	/// </summary>
	public void ResponsePartyChangeMaster()
	{
		_view.UpdatePartyChangeMaster();
	}


	/// <summary>
	/// Applies to the party with this instance id. The reply says whether the request was accepted
	/// at once.
	/// </summary>
	public void SendPartyApply(long lInstanceId)
	{
		PartyApplyCommandBody partyApplyCommandBody = new PartyApplyCommandBody();
		partyApplyCommandBody.instanceId = lInstanceId;
		SendGenericCommand(partyApplyCommandBody, ClientCommandName.PARTY_APPLY, true, false);
	}

	/// <summary>
	/// On acceptance, the party is built from the reply. Members in the same place, except this
	/// character, get map markers, and in party PvP mode every member is marked non-enemy. On
	/// refusal only a toast is shown.
	/// </summary>
	public void ResponsePartyApply(PartyApplyResponseBody partyApplyResponseBody)
	{
		if (partyApplyResponseBody.accepted)
		{
			Config.instance.SelectedPlayCharacter.MyParty = new Party(partyApplyResponseBody.instanceId);
			Config.instance.SelectedPlayCharacter.MyParty.LeaderId = partyApplyResponseBody.masterId;
			Config.instance.SelectedPlayCharacter.MyParty.AutoAccept = partyApplyResponseBody.autoAccept;
			Config.instance.SelectedPlayCharacter.MyParty.DistributeType = partyApplyResponseBody.distributionType;
			for (int i = 0; i < partyApplyResponseBody.members.Length; i++)
			{
				PartyMember partyMember = new PartyMember(partyApplyResponseBody.members[i]);
				Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Add(partyMember);
				// A member is skipped if its AccountHeroId equals the selected character's
				// CharacterAccountId. This keeps the player from getting a marker of their own.
				if (partyMember.IsSamePlace &&
					partyMember.AccountHeroId != Config.instance.SelectedPlayCharacter.CharacterAccountId)
				{
					_view.CreatePartyMemberOnMap(partyMember.AccountHeroId, partyMember.position);
				}
			}

			if (Config.instance.SelectedPlayCharacter.PvpModeId == (int)PVPMODE.PARTY)
            {
                for(int i = 0; i < Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Count; i++)
                {
                    int nAccountId = Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList[i].AccountHeroId;
                    InGameController.Inst.ChangePvpEnemy(nAccountId, false);
                }
            }

			_view.UpdatePartyApply(partyApplyResponseBody.accepted);
			_view.DisplayToastMessage(Config.instance.Dic["A17_TXT_075"], 0, ToastPosition.Center);
			// Recorded for the location check in EventPartyMemberBanished.
			Config.instance.SelectedPlayCharacter.PartyLocation = InGameController.Inst.Location;
		}
		else
		{
			_view.DisplayToastMessage(Config.instance.Dic["A17_TXT_042"], 0, ToastPosition.Center);
		}
	}

	/// <summary>
	/// The application id identifies which pending application to accept.
	/// </summary>
	public void SendPartyAccept(long lAppId)
	{
		PartyAcceptCommandBody partyAcceptCommandBody = new PartyAcceptCommandBody();
		partyAcceptCommandBody.appId = lAppId;
		SendGenericCommand(partyAcceptCommandBody, ClientCommandName.PARTY_ACCEPT, true, false);
	}

	public void ResponsePartyAccept()
	{
		_view.UpdatePartyAccept();
	}

	/// <summary>
	/// Rejects by application id. The reply only refreshes the view.
	/// </summary>
	public void SendPartyReject(long lAppId)
	{
		PartyRejectCommandBody partyRejectCommandBody = new PartyRejectCommandBody();
		partyRejectCommandBody.appId = lAppId;
		SendGenericCommand(partyRejectCommandBody, ClientCommandName.PARTY_REJECT, true, false);
	}

	public void ResponsePartyReject()
	{
		_view.UpdatePartyReject();
	}

	/// <summary>
	/// Invites by account hero id. ResponsePartyInvite may create the party locally.
	/// </summary>
	public void SendPartyInvite(int nAccountHeroId)
	{
		PartyInviteCommandBody partyInviteCommandBody = new PartyInviteCommandBody();
		partyInviteCommandBody.accountHeroId = nAccountHeroId;
		SendGenericCommand(partyInviteCommandBody, ClientCommandName.PARTY_INVITE, true, false);
	}

	/// <summary>
	/// An invite sent outside a party creates one locally, with this character as sole member and
	/// leader, using the reply's partyInstanceId. Settings from the reply are applied whether or
	/// not the party was just created.
	/// </summary>
	public void ResponsePartyInvite(PartyInviteResponseBody partyInviteResponseBody)
	{
		if (Config.instance.SelectedPlayCharacter.MyParty == null)
		{
			Config.instance.SelectedPlayCharacter.MyParty = new Party(partyInviteResponseBody.partyInstanceId);
			Config.instance.SelectedPlayCharacter.MyParty.LeaderId = Config.instance.SelectedPlayCharacter.CharacterAccountId;

			PartyMember myPartyMember = new PartyMember()
			{
				AccountHeroId = Config.instance.SelectedPlayCharacter.MyAccountHero.AccountHeroId,
				BattlePower = Config.instance.SelectedPlayCharacter.BattlePower,
				CharacterId = Config.instance.SelectedPlayCharacter.CharacterId,
				FaceId = Config.instance.SelectedPlayCharacter.FaceId,
				IsSamePlace = true,
				Level = Config.instance.SelectedPlayCharacter.Level,
				LocationId = Config.instance.SelectedPlayCharacter.LocationId,
				Name = Config.instance.SelectedPlayCharacter.Name,
				position = InGameController.Inst.FindPlayer().transform.position,
				Tradition = Config.instance.SelectedPlayCharacter.Tradition
			};
			// Ensures the fresh party's list holds only this character before adding it.
			Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Clear();
			Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Add(myPartyMember);
		}
		Config.instance.SelectedPlayCharacter.MyParty.AutoAccept = partyInviteResponseBody.autoAccept;
		Config.instance.SelectedPlayCharacter.MyParty.DistributeType = partyInviteResponseBody.distributionType;

		_view.UpdatePartyInvite();
	}

	// The party accepted, kept for its reply: the view clears the stored invitation as it sends.
	long m_lAcceptedPartyInstanceId;

	/// <summary>
	/// The id is stored before sending because ResponsePartyInvitationAccept builds the party from
	/// it.
	/// </summary>
	public void SendPartyInvitationAccept(long lPartyInstanceId)
	{
		m_lAcceptedPartyInstanceId = lPartyInstanceId;
		PartyInvitationAcceptCommandBody partyInvitationAcceptCommandBody = new PartyInvitationAcceptCommandBody();
		partyInvitationAcceptCommandBody.partyInstanceId = lPartyInstanceId;
		SendGenericCommand(partyInvitationAcceptCommandBody, ClientCommandName.PARTY_INVITATION_ACCEPT, true, false);
	}

	public void ResponsePartyInvitationAccept(PartyInvitationAcceptResponseBody partyInvitationAcceptResponseBody)
	{
		// The party id comes from the invitation accepted, not from the reply.
		Config.instance.SelectedPlayCharacter.MyParty = new Party(m_lAcceptedPartyInstanceId);
		// Leader, settings and members come from the reply. Map markers are created for other
		// members reported in the same place.
		Config.instance.SelectedPlayCharacter.MyParty.LeaderId = partyInvitationAcceptResponseBody.masterId;
		Config.instance.SelectedPlayCharacter.MyParty.AutoAccept = partyInvitationAcceptResponseBody.autoAccept;
		Config.instance.SelectedPlayCharacter.MyParty.DistributeType = partyInvitationAcceptResponseBody.distributionType;

		for (int i = 0; i < partyInvitationAcceptResponseBody.members.Length; i++)
		{
			PartyMember partyMember = new PartyMember(partyInvitationAcceptResponseBody.members[i]);
			Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Add(partyMember);
			if (partyMember.IsSamePlace &&
				partyMember.AccountHeroId != Config.instance.SelectedPlayCharacter.CharacterAccountId)
			{
				_view.CreatePartyMemberOnMap(partyMember.AccountHeroId, partyMember.position);
			}
		}

		_view.UpdatePartyInvitationAccept();
	}

	/// <summary>
	/// Only the party id is sent. The response just notifies the view.
	/// </summary>
	public void SendPartyInvitationReject(long lPartyInstanceId)
	{
		PartyInvitationRejectCommandBody partyInvitationRejectCommandBody = new PartyInvitationRejectCommandBody();
		partyInvitationRejectCommandBody.partyInstanceId = lPartyInstanceId;
		SendGenericCommand(partyInvitationRejectCommandBody, ClientCommandName.PARTY_INVITATION_REJECT, true, false);
	}

	public void ResponsePartyInvitationReject()
	{
		_view.UpdatePartyInvitationReject();
	}

	/// <summary>
	/// A null body is handled like this client's own reject response. Otherwise a toast shows the
	/// name carried in the body.
	/// </summary>
	public void PartyInvitationRejectEvent(SEBPartyInvitationRejectEventBody body)
	{
		if (body == null)
		{
			_view.UpdatePartyInvitationReject();
		}
		else
		{
			_view.DisplayToastMessage(String.Format(Config.instance.Dic["A17_TXT_080"], body.accountHeroName), 0, ToastPosition.Center);
		}
	}
	
	public void SendPartyApplicationList()
	{
		PartyApplicationListCommandBody partyApplicationListCommandBody = new PartyApplicationListCommandBody();
		SendGenericCommand(partyApplicationListCommandBody, ClientCommandName.PARTY_APPLICATION_LIST, true, false);
	}

	/// <summary>
	/// Passes the reply's application array to the view unchanged.
	/// </summary>
	public void ResponsePartyApplicationList(PartyApplicationListResponseBody partyApplicationListResponseBody)
	{
		_view.UpdatePartyApplicationList(partyApplicationListResponseBody.apps);
	}

	public void SendPartySurroundingPartyList()
	{
		PartySurroundingPartyListCommandBody partySurroundingPartyListCommandBody = new PartySurroundingPartyListCommandBody();
		SendGenericCommand(partySurroundingPartyListCommandBody, ClientCommandName.PARTY_SURROUNDING_PARTY_LIST, true, false);
	}

	/// <summary>
	/// Forwards the reply's list of nearby parties to the view.
	/// </summary>
	public void ResponsePartySurroundingPartyList(PartySurroundingPartyListResponseBody partySurroundingPartyListResponseBody)
	{
		_view.UpdatePartySurroundingPartyList(partySurroundingPartyListResponseBody.partyInsts);
	}


	public void SendPartySurroundingUserList()
	{
		PartySurroundingUserListCommandBody partySurroundingUserListCommandBody = new PartySurroundingUserListCommandBody();
		SendGenericCommand(partySurroundingUserListCommandBody, ClientCommandName.PARTY_SURROUNDING_USER_LIST, true, false);
	}

	/// <summary>
	/// Forwards the reply's list of nearby users to the view.
	/// </summary>
	public void ResponsePartySurroundingUserList(PartySurroundingUserListResponseBody partySurroundingUserListResponseBody)
	{
		_view.UpdatePartySurroundingUserList(partySurroundingUserListResponseBody.users);
	}


	/// <summary>
	/// Requires MyParty. The marker is created without the same-place check used on join, and in
	/// party PvP mode the newcomer is marked non-enemy.
	/// </summary>
	public void EventPartyMemberEnter(SEBPartyMemberEnterEventBody partyMemberEnterEventBody)
	{
		PartyMember partyMember = new PartyMember(partyMemberEnterEventBody.member);
		_view.CreatePartyMemberOnMap(partyMember.AccountHeroId, partyMember.position);
		Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Add(partyMember);

        if (Config.instance.SelectedPlayCharacter.PvpModeId == (int)PVPMODE.PARTY)
        {
            InGameController.Inst.ChangePvpEnemy(partyMember.AccountHeroId, false);
        }

        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A17_TXT_079"], partyMemberEnterEventBody.member.name), 0, ToastPosition.Center);
		_view.EventPartyMemberEnter();

		// Ends by requesting a fresh nearby user list after the new member is added.
		SendPartySurroundingUserList();
	}

	/// <summary>
	/// The marker is removed before the member leaves the list. In party PvP mode, the departing
	/// member is marked an enemy again unless found in the guild list, or always if that list is
	/// null.
	/// </summary>
	public void EventPartyMemberExit(SEBPartyMemberExitEventBody partyMemberExitEventBody)
	{
		_view.RemovePartyMemberOnMap(partyMemberExitEventBody.memberId);
		Config.instance.SelectedPlayCharacter.MyParty.RemovePartyMember(partyMemberExitEventBody.memberId);

		if (Config.instance.SelectedPlayCharacter.PvpModeId == (int)PVPMODE.PARTY)
        {
			if (Config.instance.SelectedPlayCharacter.Guild.GuildMemberList == null || Config.instance.SelectedPlayCharacter.Guild.GuildMemberList.Find((GuildMember a) => a.AccountHeroId == partyMemberExitEventBody.memberId) == null)
            {
                InGameController.Inst.ChangePvpEnemy(partyMemberExitEventBody.memberId, true);
            }
        }

        _view.EventPartyMemberExit();
	}

	/// <summary>
	/// Only LeaderId changes. The member list is left as is.
	/// </summary>
	public void EventPartyMasterChanged(SEBPartyMasterChangedEventBody partyMasterChangedEventBody)
	{
		Config.instance.SelectedPlayCharacter.MyParty.LeaderId = partyMasterChangedEventBody.masterId;
		_view.EventPartyMasterChanged();
	}

	/// <summary>
	/// Replaces any current MyParty with one built from the event. It adds map markers the same way
	/// ResponsePartyApply does, but it does not change PvP marks or PartyLocation.
	/// </summary>
	public void EventPartyApplicationAccepted(SEBPartyApplicationAcceptedEventBody partyApplicationAcceptedEventBody)
	{
		Config.instance.SelectedPlayCharacter.MyParty = new Party(partyApplicationAcceptedEventBody.partyInstanceId);
		Config.instance.SelectedPlayCharacter.MyParty.LeaderId = partyApplicationAcceptedEventBody.masterId;
		Config.instance.SelectedPlayCharacter.MyParty.AutoAccept = partyApplicationAcceptedEventBody.autoAccept;
		Config.instance.SelectedPlayCharacter.MyParty.DistributeType = partyApplicationAcceptedEventBody.distributionType;
		for (int i = 0; i < partyApplicationAcceptedEventBody.members.Length; i++)
		{
			PartyMember partyMember = new PartyMember(partyApplicationAcceptedEventBody.members[i]);
			Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Add(partyMember);
			if (partyMember.IsSamePlace &&
				partyMember.AccountHeroId != Config.instance.SelectedPlayCharacter.CharacterAccountId)
			{
				_view.CreatePartyMemberOnMap(partyMember.AccountHeroId, partyMember.position);
			}
		}

		_view.EventPartyApplicationAccepted();
	}

	/// <summary>
	/// Requires MyParty. Each received id is appended, so a repeated event adds a duplicate.
	/// </summary>
	public void EventPartyApplicationReceived(SEBPartyApplicationReceivedEventBody partyApplicationReceivedEventBody)
	{
		Config.instance.SelectedPlayCharacter.MyParty.ApplicationList.Add(partyApplicationReceivedEventBody.appId);
		_view.EventPartyApplicationReceived();
	}

	/// <summary>
	/// If the current location matches the one stored when the party was joined, a toast shows at
	/// once. Otherwise a different text goes to the view's DisplayToastMessageWithDelay coroutine,
	/// started by name.
	/// </summary>
	public void EventPartyMemberBanished()
	{
        if (InGameController.Inst.Location == Config.instance.SelectedPlayCharacter.PartyLocation)
        {
            _view.DisplayToastMessage(Config.instance.Dic["A17_TXT_072"], 0, ToastPosition.Center);
		}
        else
        {
            _view.StartCoroutine("DisplayToastMessageWithDelay", Config.instance.Dic["A17_TXT_074"]);
        }
		_view.AllRemovePartyMemberOnMap();
		// Cleared after the markers are removed and before the view is told, so the view sees no
		// party.
		Config.instance.SelectedPlayCharacter.MyParty = null;

		_view.EventPartyMemberBanished();
        // Reset last, after the view has handled the banishment.
        Config.instance.SelectedPlayCharacter.PartyLocation = PlayerLocation.None;
    }

	/// <summary>
	/// Requires MyParty. Settings from another member's change are applied directly, not through
	/// the stored fields.
	/// </summary>
	public void EventPartySettingsChange(SEBPartySettingsChangeEventBody partySettingsChangeEventBody)
	{
		Config.instance.SelectedPlayCharacter.MyParty.AutoAccept = partySettingsChangeEventBody.autoAccept;
		Config.instance.SelectedPlayCharacter.MyParty.DistributeType = partySettingsChangeEventBody.distributionType;
		_view.EventPartySettingsChange();
	}

	/// <summary>
	/// Invitation details are stored only when not already in a party. The view is notified in both
	/// cases.
	/// </summary>
	public void EventPartyInvite(SEBPartyInviteEventBody partyInviteEventBody)
	{
		if (Config.instance.SelectedPlayCharacter.MyParty == null)
		{
			Config.instance.SelectedPlayCharacter.PartyInvitationMasterId = partyInviteEventBody.masterId;
			Config.instance.SelectedPlayCharacter.PartyInvitationMasterName = partyInviteEventBody.masterName;
			Config.instance.SelectedPlayCharacter.PartyInvitationInstanceId = partyInviteEventBody.partyInstanceId;
		}

		_view.EventPartyInvite(partyInviteEventBody);
	}

	/// <summary>
	/// Requires MyParty and the member's presence in it. The object's name comes from the gear list
	/// for type 1, the item list for type 2, and stays empty for other types.
	/// </summary>
	public void ReceivePartyDropObjectAcquiredEvent(SEBPartyDropObjectAcquiredEventBody body)
	{
		Chat chat = new Chat();
		string str = string.Empty;
		PartyMember partyMember = Config.instance.SelectedPlayCharacter.MyParty.GetPartyMember(body.memberId);

		if (body.dropObject.type == 1)
		{
			str = Config.instance.GearList.Find((Gear g)=> g.GearId == body.dropObject.eq_gearId).Name;
		}
		else if (body.dropObject.type == 2)
		{
			str = Config.instance.ItemList.Find((Item i) => i.ItemId == body.dropObject.itemId).Name;
		}

		// Both free distribution types share one text. The dice type also shows the winning roll
		// and this player's roll. Any other value leaves chat.Message unset.
		switch (Config.instance.SelectedPlayCharacter.MyParty.DistributeType)
		{
			case (int)PartyDistributionType.FREE_FOR_ALL:
				chat.Message = string.Format(Config.instance.Dic["A17_TXT_069"], partyMember.Name, str);
				break;
			case (int)PartyDistributionType.FIRST_COME_FIRST_SERVE:
				chat.Message = string.Format(Config.instance.Dic["A17_TXT_069"], partyMember.Name, str);
				break;
			case (int)PartyDistributionType.HIGH_DICE_NUMBER:
				chat.Message = string.Format(Config.instance.Dic["A17_TXT_068"], body.diceNumber, partyMember.Name, str, body.myDiceNumber);
				break;
		}

		// Only when the acquirer is this character is a toast shown, with the object's name and a
		// count of 1.
		if (partyMember.AccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId)
		{
			_view.DisplayToastMessage(string.Format(Config.instance.Dic["A07_TXT_121"], str.ToString(), 1), 0, ToastPosition.Center);
		}

		// The chat entry always has an empty item list, unlike EventSystemMessage, which may
		// attach the item.
		chat.ChatType = (int)CHATTYPE.SYEM_MESSAGE;
		chat.ChatItemList = new PDChatItem[0];
		EventChat(chat);
	}

	/// <summary>
	/// Maps each party exception id to its own dictionary text. An id not listed shows nothing.
	/// </summary>
	public void PartyException(int nExceptionIndex)
	{
		switch(nExceptionIndex)
		{
			case EXCEPTION_ID.PARTY_INTERNAL_SERVER_ERROR:
				_view.DisplayToastMessage(Config.instance.Dic["A17_TXT_054"], 0, ToastPosition.Center);
				break;
			case EXCEPTION_ID.PARTY_ALREADY_PARTY:
				_view.DisplayToastMessage(Config.instance.Dic["A17_TXT_055"], 0, ToastPosition.Center);
				break;
			case EXCEPTION_ID.PARTY_ALREADY_PARTY_APP:
				_view.DisplayToastMessage(Config.instance.Dic["A17_TXT_056"], 0, ToastPosition.Center);
				break;
			case EXCEPTION_ID.PARTY_NOT_PARTY:
				_view.DisplayToastMessage(Config.instance.Dic["A17_TXT_057"], 0, ToastPosition.Center);
				break;
			case EXCEPTION_ID.PARTY_NOT_PARTY_MASTER:
				_view.DisplayToastMessage(Config.instance.Dic["A17_TXT_058"], 0, ToastPosition.Center);
				break;
			case EXCEPTION_ID.PARTY_INVALID_MEMBER:
				_view.DisplayToastMessage(Config.instance.Dic["A17_TXT_059"], 0, ToastPosition.Center);
				break;
			case EXCEPTION_ID.PARTY_EXCEED_MAX_MEMBERS:
				_view.DisplayToastMessage(Config.instance.Dic["A17_TXT_060"], 0, ToastPosition.Center);
				break;
			case EXCEPTION_ID.PARTY_INTERNAL_SERVER_ERROR1:
				_view.DisplayToastMessage(Config.instance.Dic["A17_TXT_061"], 0, ToastPosition.Center);
				break;
			case EXCEPTION_ID.PARTY_NOT_OWNER:
				_view.DisplayToastMessage(Config.instance.Dic["A17_TXT_062"], 0, ToastPosition.Center);
				break;
			case EXCEPTION_ID.PARTY_NO_SUCH_APPLICATION:
				_view.DisplayToastMessage(Config.instance.Dic["A17_TXT_063"], 0, ToastPosition.Center);
				break;
			case EXCEPTION_ID.PARTY_AUTO_ACCEPT_ON_STATE:
				_view.DisplayToastMessage(Config.instance.Dic["A17_TXT_064"], 0, ToastPosition.Center);
				break;
			case EXCEPTION_ID.PARTY_INVALID_ACCOUNT_HERO_ID:
				_view.DisplayToastMessage(Config.instance.Dic["A17_TXT_065"], 0, ToastPosition.Center);
				break;
			case EXCEPTION_ID.PARTY_SELF_INVITATION_IS_NOT_ALLOWED:
				_view.DisplayToastMessage(Config.instance.Dic["A17_TXT_070"], 0, ToastPosition.Center);
				break;
			case EXCEPTION_ID.PARTY_MEMBER_NOT_SAME_LOCATION:
				_view.DisplayToastMessage(Config.instance.Dic["A17_TXT_043"], 0, ToastPosition.Center);
				break;
		}
	}

	/// <summary>
	/// The access time is sent and also kept in m_nAccessTime before the command goes out.
	/// </summary>
	public void SendDailyAccessGetReard(int accessTime)
	{
		DailyAccessGetRewardCommandBody dailyAccessGetRewardCommandBody = new DailyAccessGetRewardCommandBody();
		dailyAccessGetRewardCommandBody.accessTime = accessTime;
		m_nAccessTime = accessTime;

		SendGenericCommand(dailyAccessGetRewardCommandBody, ClientCommandName.DAILY_ACCESS_GET_REWARD, true, false);
	}
}
