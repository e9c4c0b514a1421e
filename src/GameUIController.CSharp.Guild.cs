/*
 * Guild screens talk to the server through this half of the controller. Each Send method fills a
 * command body and passes it to SendGenericCommand, and the reply body of the same command type
 * reaches the matching Response method. Response methods write into shared state, mainly
 * Config.instance.SelectedPlayCharacter.Guild and Config.instance.GuildBattlefield, and then call
 * the matching _view update so the screen reads fresh values. Server-pushed event bodies follow
 * the same pattern, and the Fail methods turn numeric return codes into toast messages. Server
 * remaining-time values become absolute times on the Time.realtimeSinceStartup clock before they
 * are stored.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public partial class GameUIController
{
	public void SendGuildBanish (int nAccountHeroId)
	{
		// Only the account hero id is sent. ResponseGuildBanish just refreshes the view, so the
		// local GuildMemberList keeps the banished member until the member list is requested
		// again.
		ClientCommon.CommandBody.GuildBanishCommandBody commandBody = new ClientCommon.CommandBody.GuildBanishCommandBody ();
		commandBody.accountHeroId = nAccountHeroId;
		
		// Every Send method in this file ends with this same call shape: the body, the command
		// name constant for that body, and true.
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_BANISH_COMMAND, true);
	}
	
	/// <summary>
	/// The reply body is not read. Anything the view needs after a banish must come from state it
	/// already holds or from a new request.
	/// </summary>
	public void ResponseGuildBanish (ClientCommon.CommandBody.GuildBanishResponseBody guildBanishResponseBody)
	{
		_view.UpdateGuildBanish ();
	}
	
	public void SendGuildInfo ()
	{
		// The body has no fields. The server picks the guild of the current character, and
		// ResponseGuildInfo writes the result into that character's Guild.
		ClientCommon.CommandBody.GuildInfoCommandBody commandBody = new ClientCommon.CommandBody.GuildInfoCommandBody ();
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_INFO_COMMAND, true);
	}
	
	public void ResponseGuildInfo (ClientCommon.CommandBody.GuildInfoResponseBody guildInfoResponseBody)
	{
		// This writes into the existing Guild object rather than replacing it. Fields not set
		// here, such as GuildMemberList, GuildMemberGrade and GuildPoint, keep their values. The
		// character must already have a non-null Guild, or the first assignment fails.
		Guild guild = Config.instance.SelectedPlayCharacter.Guild;
		
		// The id is kept as a string. SendGuildInfoOther, SendGuildApply and the invite methods
		// turn such strings back into a Guid.
		guild.GuildId = guildInfoResponseBody.id.ToString ();
		guild.Level = guildInfoResponseBody.level;
		guild.MasterId = guildInfoResponseBody.masterId;
		guild.MasterName = guildInfoResponseBody.masterName;
		guild.MemberCount = guildInfoResponseBody.memberCount;
		guild.Message = guildInfoResponseBody.message;
		guild.Name = guildInfoResponseBody.name;
		guild.Gold = guildInfoResponseBody.unOwnGold;
		guild.Water = guildInfoResponseBody.waterOfLife;
		guild.IsDisbanding = guildInfoResponseBody.isDisbanding;
		// A relative countdown becomes an absolute deadline on the realtime clock, for example 120
		// remaining + realtimeSinceStartup 3000.5 = 3120.5. The view can then compare the deadline
		// with Time.realtimeSinceStartup without knowing when the reply arrived. The same pattern
		// appears in every handler that stores a remaining time.
		guild.DisbandRemainingTime = guildInfoResponseBody.disbandRemainingTime + Time.realtimeSinceStartup;
		_view.UpdateGuildInfo ();
	}
	
	public void SendGuildInfoOther (string sGuildId)
	{
		ClientCommon.CommandBody.GuildInfoOtherCommandBody commandBody = new ClientCommon.CommandBody.GuildInfoOtherCommandBody ();
		// new Guid throws FormatException for a malformed string and ArgumentNullException for
		// null, so a bad id stops here before any command is sent.
		commandBody.guildId = new Guid (sGuildId);
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_INFO_OTHER_COMMAND, true);
	}
	
	public void ResponseGuildInfoOther (ClientCommon.CommandBody.GuildInfoOtherResponseBody guildInfoOtherResponseBody)
	{
		// The Guild built here is detached: it is handed only to the view and never stored in
		// Config. Looking at another guild therefore cannot overwrite the player's own guild data.
		Guild guild = new Guild (guildInfoOtherResponseBody.id.ToString ());
		guild.Level = guildInfoOtherResponseBody.level;
		guild.MasterId = guildInfoOtherResponseBody.masterId;
		guild.MasterName = guildInfoOtherResponseBody.masterName;
		guild.MemberCount = guildInfoOtherResponseBody.memberCount;
		guild.Message = guildInfoOtherResponseBody.message;
		guild.Name = guildInfoOtherResponseBody.name;
		guild.Gold = guildInfoOtherResponseBody.unOwnGold;
		guild.Water = guildInfoOtherResponseBody.waterOfLife;
		guild.IsDisbanding = guildInfoOtherResponseBody.isDisbanding;
		// This converts to an absolute deadline the same way ResponseGuildInfo does. The two fill
		// methods match field for field apart from where the Guild object comes from.
		guild.DisbandRemainingTime = guildInfoOtherResponseBody.disbandRemainingTime + Time.realtimeSinceStartup;
		_view.UpdateGuildInfoOther (guild);
	}
	
	public void SendGuildSearchByName (string sGuildName)
	{
		// The name is sent exactly as given, with no trimming or length check on the client side.
		ClientCommon.CommandBody.GuildSearchByNameCommandBody commandBody = new ClientCommon.CommandBody.GuildSearchByNameCommandBody ();
		commandBody.guildName = sGuildName;
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_SEARCH_BY_NAME_COMMAND, true);
	}
	
	public void ResponseGuildSearchByName (ClientCommon.CommandBody.GuildSearchByNameResponseBody guildSearchByNameResponseBody)
	{
		// One card is built for both outcomes, so the view always receives a GuildCard object and
		// never null.
		GuildCard guildCard = new GuildCard ();
		
		// A null id in the reply means no guild matched the name, and the other fields are then
		// ignored.
		if(guildSearchByNameResponseBody.id.HasValue == true)
		{
			guildCard.BattlePower = guildSearchByNameResponseBody.battlePower;
			// id is a Nullable<Guid> here. Its ToString gives the Guid text when a value is
			// present.
			guildCard.GuildId = guildSearchByNameResponseBody.id.ToString ();
			guildCard.Level = guildSearchByNameResponseBody.level;
			guildCard.MasterId = guildSearchByNameResponseBody.masterId;
			guildCard.MasterName = guildSearchByNameResponseBody.masterName;
			guildCard.MemberCount = guildSearchByNameResponseBody.memberCount;
			guildCard.Name = guildSearchByNameResponseBody.name;
			
			_view.UpdateGuildSearchByName (guildCard);
		}
		else
		{
			// An empty GuildId is how the view can tell a failed search apart from a hit. Every
			// other card field keeps the default from GuildCard's constructor.
			guildCard.GuildId = string.Empty;
		}
		
		_view.UpdateGuildSearchByName(guildCard);
	}
	
	public void SendGuildRequestGuildList (bool bOnlyAutoJoinGuild)
	{
		ClientCommon.CommandBody.GuildRequestGuildListCommandBody commandBody = new ClientCommon.CommandBody.GuildRequestGuildListCommandBody ();
		// The flag is passed straight through, so any filtering of the list happens on the server.
		commandBody.isOnlyAutoJoinGuild = bOnlyAutoJoinGuild;
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_REQUEST_GUILD_LIST_COMMAND, true);
	}
	
	public void ResponseGuildRequestGuildList (ClientCommon.CommandBody.GuildRequestGuildListResponseBody guildRequestGuildListResponseBody)
	{
		// The packet array goes to the view unchanged. Nothing about the listed guilds is cached
		// in Config.
		_view.UpdateGuildRequestGuildList (guildRequestGuildListResponseBody.guilds);
	}
	
	public void SendGuildRequestGuildMemberList ()
	{
		ClientCommon.CommandBody.GuildRequestGuildMemberListCommandBody commandBody = new ClientCommon.CommandBody.GuildRequestGuildMemberListCommandBody ();
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_REQUEST_GUILD_MEMBER_LIST_COMMAND, true);
	}
	
	public void ResponseGuildRequestGuildMemberList (ClientCommon.CommandBody.GuildRequestGuildMemberListResponseBody guildRequestGuildMemberListResponseBody)
	{
		// The local variable aliases the list stored on the character's Guild, so the edits below
		// change the shared list in place.
		List<GuildMember> _guildMemberList = Config.instance.SelectedPlayCharacter.Guild.GuildMemberList;
		
		ClientCommon.PacketData.PDGuildMember[] pdGuildMemberList = guildRequestGuildMemberListResponseBody.guildMembers;
		
		// The list is created on first use only. Later replies reuse the same List instance, so
		// any other holder of that reference sees the refreshed contents.
		if(_guildMemberList == null)
		{
			Config.instance.SelectedPlayCharacter.Guild.GuildMemberList = new List<GuildMember>();
			_guildMemberList = Config.instance.SelectedPlayCharacter.Guild.GuildMemberList;
		}
		
		// Clearing before refilling makes the list an exact copy of the latest reply. Members
		// absent from the reply disappear and duplicates do not pile up across requests.
		_guildMemberList.Clear();
		
		// Members are added in the order the server sends them. An empty array leaves an empty
		// list.
		for(int index = 0; index < pdGuildMemberList.Length; index++)
		{
			_guildMemberList.Add(new GuildMember(pdGuildMemberList[index]));
		}
		
		// The player's own grade is filled from this list only while it is still 0. A grade
		// already set by ResponseGuildApply, the grade events or ResponseGuildMandate is never
		// overwritten here.
		if(Config.instance.SelectedPlayCharacter.Guild.GuildMemberGrade == 0)
		{
			// The player's own entry is found by matching AccountHeroId against the character's
			// CharacterAccountId, and that entry's Grade is copied.
			Config.instance.SelectedPlayCharacter.Guild.GuildMemberGrade = _guildMemberList.Find(gm => gm.AccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId).Grade;
			Debug.Log("GuildMemberGrade : " + Config.instance.SelectedPlayCharacter.Guild.GuildMemberGrade);
		}
		
		// The view is notified only after the list and the grade are both updated, so it reads a
		// consistent state.
		_view.UpdateGuildRequestGuildMemberList ();
	}
	
	public void SendGuildRequestApplyUserList ()
	{
		// The body has no fields, so the list returned is chosen by the server for the current
		// character's guild.
		ClientCommon.CommandBody.GuildRequestApplyUserListCommandBody commandBody = new ClientCommon.CommandBody.GuildRequestApplyUserListCommandBody ();
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_REQUEST_APPLY_USER_LIST_COMMAND, true);
	}
	
	public void ResponseGuildRequestApplyUserList (ClientCommon.CommandBody.GuildRequestApplyUserListResponseBody guildRequestApplyUserListResponseBody)
	{
		// The auto-join flag arrives with the applicant list and is stored before the view update,
		// so the view can show the toggle state next to the applicants.
		Config.instance.SelectedPlayCharacter.Guild.GuildAutoJoin = guildRequestApplyUserListResponseBody.isAutoJoin;
		_view.UpdateGuildRequestApplyUserList (guildRequestApplyUserListResponseBody.appUsers);
	}
	
	public void SendGuildRequestGuildInviteList ()
	{
		// This asks for the guilds that have invited the current character. The reply array is
		// forwarded to the view without being stored.
		ClientCommon.CommandBody.GuildRequestGuildInviteListCommandBody commandBody = new ClientCommon.CommandBody.GuildRequestGuildInviteListCommandBody ();
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_REQUEST_GUILD_INVITE_LIST_COMMAND, true);
	}
	
	public void ResponseGuildRequestGuildinviteList (ClientCommon.CommandBody.GuildRequestGuildInviteListResponseBody guildRequestGuildinviteListResponseBody)
	{
		_view.UpdateGuildRequestGuildInviteList (guildRequestGuildinviteListResponseBody.guilds);
	}
	
	public void SendGuildApply (string sGuildId)
	{
		ClientCommon.CommandBody.GuildApplyCommandBody commandBody = new ClientCommon.CommandBody.GuildApplyCommandBody ();
		// The guild id string goes through the same Guid parsing as SendGuildInfoOther, with the
		// same exceptions for bad input.
		commandBody.guildId = new Guid (sGuildId);
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_APPLY_COMMAND, true);
	}
	
	public void ResponseGuildApply (ClientCommon.CommandBody.GuildApplyResponseBody guildApplyResponseBody)
	{
		// isMember marks the case where applying made the character a member at once. Otherwise
		// only the view is told, and membership may come later through
		// ResponseGuildApplicationAcceptEvent.
		if(guildApplyResponseBody.isMember)
		{
			// A new Guild replaces any previous object, so earlier member lists and counters are
			// dropped. Only name, grade and point are set here, and the remaining fields wait for
			// a ResponseGuildInfo.
			Config.instance.SelectedPlayCharacter.Guild = new Guild (guildApplyResponseBody.guildId.ToString ());
			Config.instance.SelectedPlayCharacter.Guild.Name = guildApplyResponseBody.guildName;
			Config.instance.SelectedPlayCharacter.Guild.GuildMemberGrade = guildApplyResponseBody.guildMemberGrade;
			Config.instance.SelectedPlayCharacter.Guild.GuildPoint = guildApplyResponseBody.guildPoint;

			// The winner buff is applied only for a positive remaining time. Zero or a negative
			// value leaves the current buff state unchanged and skips the buff refresh.
			if( guildApplyResponseBody.guildBattlefieldWinnerBuffRemainingTime > 0 )
			{
				Config.instance.GuildBattlefield.SetBuff( guildApplyResponseBody.guildBattlefieldWinnerBuffRemainingTime + Time.realtimeSinceStartup );
				_view.UpdateBuffs ();
			}
		}
					
		// The view gets the membership flag so it can choose between the joined and the
		// applied-only presentation.
		_view.UpdateGuildApply (guildApplyResponseBody.isMember);
	}
	
	public void SendGuildApplyAccept (int nAccountHeroId)
	{
		// The applicant is named by account hero id. The reply only triggers a view refresh, and
		// no local list is edited.
		ClientCommon.CommandBody.GuildApplyAcceptCommandBody commandBody = new ClientCommon.CommandBody.GuildApplyAcceptCommandBody ();
		commandBody.accountHeroId = nAccountHeroId;
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_APPLY_ACCEPT_COMMAND, true);
	}
	
	public void ResponseGuildApplyAccept (ClientCommon.CommandBody.GuildApplyAcceptResponseBody guildApplyAcceptResponseBody)
	{
		_view.UpdateGuildApplyAccept ();
	}
	
	public void SendGuildApplyRefuse (int nAccountHeroId)
	{
		// This mirrors SendGuildApplyAccept with a different command name, and no local state
		// changes when the reply arrives.
		ClientCommon.CommandBody.GuildApplyRefuseCommandBody commandBody = new ClientCommon.CommandBody.GuildApplyRefuseCommandBody ();
		commandBody.accountHeroId = nAccountHeroId;
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_APPLY_REFUSE_COMMAND, true);
	}
	
	public void ResponseGuildApplyRefuse (ClientCommon.CommandBody.GuildApplyRefuseResponseBody guildApplyRefuseResponseBody)
	{
		_view.UpdateGuildApplyRefuse ();
	}
	
	public void SendGuildApplyRefuseAll ()
	{
		// The body has no fields, so every pending application is refused on the server's side.
		ClientCommon.CommandBody.GuildApplyRefuseAllCommandBody commandBody = new ClientCommon.CommandBody.GuildApplyRefuseAllCommandBody ();
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_APPLY_REFUSE_ALL_COMMAND, true);
	}
	
	public void ResponseGuildApplyRefuseAll (ClientCommon.CommandBody.GuildApplyRefuseAllResponseBody guildApplyRefuseAllResponseBody)
	{
		_view.UpdateGuildApplyRefuseAll ();
	}
	
	public void SendGuildInvite (int nAccountHeroId)
	{
		// The target is named by account hero id. SendGuildInviteByName covers the case where only
		// the hero name is known.
		ClientCommon.CommandBody.GuildInviteCommandBody commandBody = new ClientCommon.CommandBody.GuildInviteCommandBody ();
		commandBody.accountHeroId = nAccountHeroId;
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_INVITE_COMMAND, true);
	}
	
	public void ResponseGuildInvite (ClientCommon.CommandBody.GuildInviteResponseBody guildInviteResponseBody)
	{
		_view.UpdateGuildInvite ();
	}
	
	public void SendGuildInviteByName (string sHeroName)
	{
		ClientCommon.CommandBody.GuildInviteByNameCommandBody commandBody = new ClientCommon.CommandBody.GuildInviteByNameCommandBody ();
		// The name is sent as given into accountHeroName. Failures come back through
		// GuildInviteFail like the id-based invite.
		commandBody.accountHeroName = sHeroName;
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_INVITE_BY_NAME_COMMAND, true);
	}
	
	public void ResponseGuildInviteByName (ClientCommon.CommandBody.GuildInviteByNameResponseBody guildInviteByNameResponseBody)
	{
		_view.UpdateGuildInviteByName ();
	}
	
	public void SendGuildInviteAccept (string sGuildId)
	{
		ClientCommon.CommandBody.GuildInviteAcceptCommandBody commandBody = new ClientCommon.CommandBody.GuildInviteAcceptCommandBody ();
		// The guild id string is parsed into a Guid as in SendGuildApply and has the same
		// exception behaviour.
		commandBody.guildId = new Guid (sGuildId);
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_INVITE_ACCEPT_COMMAND, true);
	}
	
	public void ResponseGuildInviteAccept (ClientCommon.CommandBody.GuildInviteAcceptResponseBody guildInviteAcceptResponseBody)
	{
		// This handler does not create or change the character's Guild. Only the battlefield buff
		// is applied here, and only for a positive remaining time.
		if( guildInviteAcceptResponseBody.guildBattlefieldWinnerBuffRemainingTime > 0 )
		{
			Config.instance.GuildBattlefield.SetBuff( guildInviteAcceptResponseBody.guildBattlefieldWinnerBuffRemainingTime + Time.realtimeSinceStartup );
			_view.UpdateBuffs ();
		}
		
		_view.UpdateGuildInviteAccept (); 
	}
	
	public void SendGuildInviteRefuse (string sGuildId)
	{
		ClientCommon.CommandBody.GuildInviteRefuseCommandBody commandBody = new ClientCommon.CommandBody.GuildInviteRefuseCommandBody ();
		// This mirrors SendGuildInviteAccept. The reply does nothing beyond a view refresh.
		commandBody.guildId = new Guid (sGuildId);
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_INVITE_REFUSE_COMMAND, true);
	}
	
	public void ResponseGuildInviteRefuse (ClientCommon.CommandBody.GuildInviteRefuseResponseBody guildInviteRefuseResponseBody)
	{
		_view.UpdateGuildInviteRefuse ();
	}
	
	public void SendGuildInviteRefuseAll ()
	{
		// The body has no fields, so all pending invites for the current character are refused
		// together.
		ClientCommon.CommandBody.GuildInviteRefuseAllCommandBody commandBody = new ClientCommon.CommandBody.GuildInviteRefuseAllCommandBody ();
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_INVITE_REFUSE_ALL_COMMAND, true);
	}
	
	public void ResponseGuildInviteRefuseAll (ClientCommon.CommandBody.GuildInviteRefuseAllResponseBody guildInviteRefuseAllResponseBody)
	{
		_view.UpdateGuildInviteRefuseAll ();
	}
	
	public void SendGuildActiveJournal ()
	{
		// The body has no fields. The reply's guildActiveLogs array goes to the view without being
		// stored.
		ClientCommon.CommandBody.GuildActiveJournalCommandBody commandBody = new ClientCommon.CommandBody.GuildActiveJournalCommandBody ();
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_ACTIVE_JOURNAL_COMMAND, true);
	}
	
	public void ResponseGuildActiveJournal (ClientCommon.CommandBody.GuildActiveJournalResponseBody guildActiveJournalResponseBody)
	{
		_view.UpdateGuildActiveJournal (guildActiveJournalResponseBody.guildActiveLogs);
	}
	
	public void SendGuildChangeAutoJoin ()
	{
		// The body carries no value, so the client never states the setting it expects. The reply
		// only refreshes the view.
		ClientCommon.CommandBody.GuildChangeAutoJoinCommandBody commandBody = new ClientCommon.CommandBody.GuildChangeAutoJoinCommandBody ();
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_CHANGE_AUTO_JOIN_COMMAND, true);
	}
	
	public void ResponseGuildChangeAutoJoin (ClientCommon.CommandBody.GuildChangeAutoJoinResponseBody guildChangeAutoJoinResponseBody)
	{
		_view.UpdateGuildChangeAutoJoin ();
	}
	
	public void SendGuildChangeAutoJoinRefused ()
	{
		// This has the same shape as SendGuildChangeAutoJoin: an empty body and a reply that only
		// refreshes the view.
		ClientCommon.CommandBody.GuildChangeAutoJoinRefusedCommandBody commandBody = new ClientCommon.CommandBody.GuildChangeAutoJoinRefusedCommandBody ();
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_CHANGE_AUTO_JOIN_REFUSED_COMMAND, true);
	}
	
	public void ResponseGuildChangeAutoJoinRefused (ClientCommon.CommandBody.GuildChangeAutoJoinRefusedResponseBody guildChangeAutoJoinRefusedResponseBody)
	{
		_view.UpdateGuildChangeAutoJoinRefused ();
	}
	
	public void SendGuildChangeMemberGrade (int nAccountHoerId, int nGrade)
	{
		ClientCommon.CommandBody.GuildChangeMemberGradeCommandBody commandBody = new ClientCommon.CommandBody.GuildChangeMemberGradeCommandBody ();
		// The parameter nAccountHoerId is the member whose grade changes, and nGrade is sent
		// unchanged as the new grade value.
		commandBody.accountHeroId = nAccountHoerId;
		commandBody.guildMemberGrade = nGrade;
		
		// The command name constant here is GUILD_CHANGE_COMMAND_GRADE, so look up this exact
		// spelling when matching replies.
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_CHANGE_COMMAND_GRADE, true);
	}
	
	public void ResponseGuildChangeMemberGrade (ClientCommon.CommandBody.GuildChangeMemberGradeResponseBody guildChangeMemberGradeResponseBody)
	{
		_view.UpdateGuildChangeMemberGrade ();
	}
	
	public void SendGuildMandate (int nAccountHeroId)
	{
		ClientCommon.CommandBody.GuildMandateCommandBody commandBody = new ClientCommon.CommandBody.GuildMandateCommandBody ();
		// The target member is named by account hero id. ResponseGuildMandate updates only the
		// sender's own grade.
		commandBody.accountHeroId = nAccountHeroId;
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_MANDATE_COMMAND, true);
	}
	
	public void ResponseGuildMandate (ClientCommon.CommandBody.GuildMandateResponseBody guildMandateResponseBody)
	{
		// The sender's grade becomes 3 in two places, the guild-level field and the player's own
		// member list entry, so both views of the grade agree.
		Config.instance.SelectedPlayCharacter.Guild.GuildMemberGrade = 3;
		// This looks up the player's own entry in GuildMemberList, so the member list must already
		// be loaded by ResponseGuildRequestGuildMemberList before this reply arrives.
		Config.instance.SelectedPlayCharacter.Guild.GuildMemberList.Find(gm => gm.AccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId).SetGrade(3);
		_view.UpdateGuildMandate ();
	}
	
	public void GuildCreateFail (short nReturnCode)
	{
		// Each handled return code shows one localized toast looked up by dictionary key. A code
		// not listed shows nothing.
		switch (nReturnCode)
		{
		case 101:					//INVALID_LENGTH_NAME
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_010"]);
			break;
		case 102:					//INVALID_USED_NAME
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_228"]);
			break;
		case 103:					//INVALID_GOLD
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_234"]);
			break;
		// Code 105 shows the same text key as GuildApplyFail's code 106.
		case 105:
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_231"]);
			break;
		}
	}
	
	public void GuildApplyFail (short nReturnCode)
	{
		// The numbers only have meaning within one command. Code 101 here and code 101 in
		// GuildApplyAcceptFail show different texts.
		switch (nReturnCode)
		{
		case 101:					//INVALID_GUILD_MAX_MEMBER_COUNT
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_211"]);
			break;
		case 102:					//INVALID_HERO_TIMEOUT
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_055"]);
			break;
		case 103:					//INVALID_GUILD_MEMBER_GRADE
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_052"]);
			break;
		case 104:					//FULL_APPLY_USER
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_212"]);
			break;
		case 105:					//AlREADY_APPLY
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_053"]);
			break;
		case 106:					//ALREADY_GUILD_ACTIVITY_PERIOD
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_231"]);
			break;
		case 107:					//JUST_OTHER_ACCOUNT_GUILD_OPERATION
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_240"]);
			break;
		}
	}
	
	public void GuildApplyAcceptFail (short nReturnCode)
	{
		// Codes 102 and 105 share their text keys with GuildInviteFail's 103 and 107.
		switch (nReturnCode)
		{
		case 101:					//INVALID_GUILD_MAX_MEMBER_COUNT
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_213"]);
			break;
		case 102:					//INVALID_GUILD_MEMBER_GRADE
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_099"]);
			break;
		case 103:					//INVALID_HERO_TARGET
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_042"]);
			break;
		case 104:					//INVALID_AVAILABLE_GUILD_HERO_COUNT
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_232"]);
			break;
		case 105:					//ALREADY_GUILD_ACTIVITY_PERIOD
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_238"]);
			break;
		}
	}
	
	public void GuildInviteFail (short nReturnCode)
	{
		// Invite failures cover both the id-based and the name-based invite commands with one
		// mapping.
		switch (nReturnCode)
		{
		case 101: 					//INVALID_GUILD_MAX_MEMBER_COUNT
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_201"]);
			break;
		case 102:					//INVALID_ACCOUNT_LEVEL
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_200"]);
			break;
		case 103:					//INVALID_GUILD_MEMBER_GRADE
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_099"]);
			break;
		case 104:					//AlREADY_INVITE
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_202"]);
			break;
		case 105:					//ALREADY_JOIN_GUILD
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_203"]);
			break;
		case 106:					//ALREADY_GUILD_ACTIVITY_PERIOD
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_233"]);
			break;
		case 107:					//JUST_OTHER_ACCOUNT_GUILD_OPERATION
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_238"]);
			break;
		}
	}
	
	public void GuildInviteAcceptFail (short nReturnCode)
	{
		switch (nReturnCode)
		{
		// Code 101 goes to GuildTargetException instead of a direct toast, so its text is kept in
		// one shared place.
		case 101:				//INVALID_TARGET
			GuildTargetException ();
			break;
		case 102:				//INVALID_INVITE
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_032"]);
			break;
		case 103:				//ALREADY_JOIN_GUILD
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_053"]);
			break;
		// No case handles 104, so that code shows nothing.
		case 105:				//ALREADY_GUILD_ACTIVITY_PERIOD
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_233"]);
			break;
		case 106:				//JUST_OTHER_ACCOUNT_GUILD_OPERATION
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_240"]);
			break;
		}
	}
	
	public void GuildChangeMemberGradeFail (short nReturnCode)
	{
		switch (nReturnCode)
		{
		// Code 101 goes to GuildTargetCharacterException, and code 102 shows its own toast.
		case 101:				//INVALID_GUILD_MEMBER
			GuildTargetCharacterException ();
			break;
		case 102:				//INVALID_GUILD_MEMBER_GRADE
			_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_214"]);
			break;
		}
	}
	
	public void GuildException ()
	{
		// The character's guild is dropped before the view is told, so the view's GuildException
		// handling sees no guild.
		if (Config.instance.SelectedPlayCharacter.Guild != null)
		{
			Config.instance.SelectedPlayCharacter.Guild = null;
		}
		_view.GuildException ();
	}
	
	public void GuildTargetException ()
	{
		// This only shows a toast. No guild state changes.
		_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_033"]);
	}
	
	public void GuildTargetCharacterException ()
	{
		// This is used for the member-grade failure, and like GuildTargetException it changes no
		// state.
		_view.DisplayToastMessage (Config.instance.Dic ["A27_TXT_106"]);
	}

	public void ResponseGuildApplicationAcceptEvent (ClientCommon.ServerEventBody.SEBGuildApplicationAcceptedEventBody guildApplicationAcceptEventBody)
	{
		// An accepted application replaces the character's Guild with a fresh object carrying only
		// id and name.
		Config.instance.SelectedPlayCharacter.Guild = new Guild (guildApplicationAcceptEventBody.guildId.ToString ());
		Config.instance.SelectedPlayCharacter.Guild.Name = guildApplicationAcceptEventBody.guildName;
		// The grade is set to 3 directly because the event body is not read for a grade.
		// ResponseGuildInvitedEvent and ResponseGuildMandate use the same 3.
		Config.instance.SelectedPlayCharacter.Guild.GuildMemberGrade = 3;
		
		// The buff is applied only for a positive remaining time, converted to an absolute
		// realtime deadline as elsewhere.
		if( guildApplicationAcceptEventBody.guildBattlefieldWinnerBuffRemainingTime > 0 )
		{
			Config.instance.GuildBattlefield.SetBuff( guildApplicationAcceptEventBody.guildBattlefieldWinnerBuffRemainingTime + Time.realtimeSinceStartup );
			_view.UpdateBuffs ();
		}
		
		_view.UpdateGuildApplicationAcceptEvent ();
	}
	
	public void ResponseGuildApplicationReceivedEvent (ClientCommon.ServerEventBody.SEBGuildApplicationReceivedEventBody guildApplicationReceivedEventBody)
	{
		// The event body is not read. The view must request the applicant list if it needs the
		// details.
		_view.UpdateGuildApplicationReceivedEvent ();
	}
	
	public void ResponseGuildBanishedEvent (ClientCommon.ServerEventBody.SEBGuildBanishedEventBody guildBanishedEventBody)
	{
		// Losing membership drops the whole Guild object, including its member list.
		Config.instance.SelectedPlayCharacter.Guild = null;
		
		// EndTime is compared on the realtimeSinceStartup scale that SetBuff receives. The buff is
		// cleared and the view refreshed only when the first entry's buff is still running.
		if( Config.instance.GuildBattlefield.GuildBattlefieldWinnerBuffList[0].EndTime > Time.realtimeSinceStartup )
		{
			Config.instance.GuildBattlefield.ClearBuff ();
			_view.UpdateBuffs ();
		}
		
		_view.UpdateGuildBanishedEvent ();
	}
	
	public void ResponseGuildDisbandStartEvent (ClientCommon.ServerEventBody.SEBGuildDisbandStartEventBody body)
	{
		// The guild object must exist here. The disband flag and deadline are written in place,
		// and the deadline uses the same absolute conversion as ResponseGuildInfo.
		Config.instance.SelectedPlayCharacter.Guild.IsDisbanding = true;
		Config.instance.SelectedPlayCharacter.Guild.DisbandRemainingTime = body.disbandRemainingTime + Time.realtimeSinceStartup;
		
		//길드 채팅
		Chat chat = new Chat ();
		
		// The notice is injected locally through EventChat as a chat entry with type 6, so it
		// shows up with ordinary chat messages and nothing is sent to the server.
		chat.ChatType = 6;
		chat.Message = Config.instance.Dic ["A27_TXT_237"];
		// An empty array is used rather than null, so chat code can read ChatItemList without a
		// null check.
		chat.ChatItemList = new ClientCommon.PacketData.PDChatItem[0];
		EventChat (chat);
		
		// The system message and the disband view update both follow the chat entry, with text
		// taken from the dictionary.
		_view.EventSystemMessage (Config.instance.Dic ["SYSTEM_NAME_0043"]);
		_view.UpdateGuildDisband ();
	}
	
	public void ResponseGuildDisbandCancelEvent (ClientCommon.ServerEventBody.SEBGuildDisbandCancelEventBody body)
	{
		// Only the flag is cleared. DisbandRemainingTime keeps its old deadline, so code reading
		// it should check IsDisbanding first.
		Config.instance.SelectedPlayCharacter.Guild.IsDisbanding = false;
		
		//길드 채팅
		Chat chat = new Chat ();
		
		// This builds the chat notice the same way as the disband start notice, with type 6, a
		// dictionary text and no items.
		chat.ChatType = 6;
		chat.Message = Config.instance.Dic ["A27_TXT_244"];
		chat.ChatItemList = new ClientCommon.PacketData.PDChatItem[0];
		EventChat (chat);
		
		_view.EventSystemMessage (Config.instance.Dic ["SYSTEM_NAME_0046"]);
		_view.UpdateGuildDisbandCancellation ();
	}
	
	public void ResponseGuildDisbandedEvent (ClientCommon.ServerEventBody.SEBGuildDisbandedEventBody guildDisBandedEventBody)
	{
		// This follows the same teardown as ResponseGuildBanishedEvent: drop the guild, then clear
		// a running winner buff.
		Config.instance.SelectedPlayCharacter.Guild = null;
		
		if( Config.instance.GuildBattlefield.GuildBattlefieldWinnerBuffList[0].EndTime > Time.realtimeSinceStartup )
		{
			Config.instance.GuildBattlefield.ClearBuff ();
			_view.UpdateBuffs ();
		}
		
		// Unlike the banish event, this also posts a system message before the view update.
		_view.EventSystemMessage (Config.instance.Dic ["SYSTEM_NAME_0045"]);
		_view.UpdateGuildDisbandedEvent ();
	}
	
	public void ResponseGuildInvitedEvent (ClientCommon.ServerEventBody.SEBGuildInvitedEventBody guildInvitedEventBody)
	{
		// Only an invite that made the character a member changes local state. Otherwise the view
		// just shows the invitation.
		if(guildInvitedEventBody.isMember)
		{
			Config.instance.SelectedPlayCharacter.Guild = new Guild (guildInvitedEventBody.guildId.ToString ());
			Config.instance.SelectedPlayCharacter.Guild.Name = guildInvitedEventBody.guildName;
			// The grade is fixed at 3 here, as in ResponseGuildApplicationAcceptEvent.
			Config.instance.SelectedPlayCharacter.Guild.GuildMemberGrade = 3;
			
			// This applies the buff the same way as the other join paths: only for a positive
			// remaining time, as an absolute deadline.
			if( guildInvitedEventBody.guildBattlefieldWinnerBuffRemainingTime > 0 )
			{
				Config.instance.GuildBattlefield.SetBuff( guildInvitedEventBody.guildBattlefieldWinnerBuffRemainingTime + Time.realtimeSinceStartup );
				_view.UpdateBuffs ();
			}
		}
		
		_view.UpdateGuildInvitedEvent (guildInvitedEventBody.isMember);
	}

	public void ResponseGuildMemberGradeChangedEvent (ClientCommon.ServerEventBody.SEBGuildMemberGradeChangedEventBody guildMemberGradeChangedEventBody)
	{
		// Only the guild-level grade changes. The player's entry in GuildMemberList keeps its old
		// Grade until the list is requested again.
		Config.instance.SelectedPlayCharacter.Guild.GuildMemberGrade = guildMemberGradeChangedEventBody.guildMemberGrade;

		_view.UpdateGuildMemberGradeChanged (guildMemberGradeChangedEventBody.guildMemberGrade);
	}

	//EventHandler
	
	public void ResponseHeroGuildJoinedEvent (ClientCommon.ServerEventBody.SEBHeroGuildJoinedEventBody heroGuildJoinedEventBody)
	{
		//Gamebutton 상태
		InGameController.Inst.FindHeroData (heroGuildJoinedEventBody.accountHeroId).GuildId = heroGuildJoinedEventBody.guildId.ToString ();
		// Both writes go to the hero record that FindHeroData returns for the joining account hero
		// id. The lookup runs once per field.
		InGameController.Inst.FindHeroData (heroGuildJoinedEventBody.accountHeroId).GuildName = heroGuildJoinedEventBody.guildName;
		
		// Joining always passes false. The exit handler passes true only when the hero is outside
		// the player's party.
		InGameController.Inst.ChangePvpEnemy (heroGuildJoinedEventBody.accountHeroId, false);

		_view.UpdateHeroGuildJoinedEvent (heroGuildJoinedEventBody.accountHeroId);
	}
	
	public void ResponseHeroGuildExitedEvent (ClientCommon.ServerEventBody.SEBHeroGuildExitedEventBody heroGuildExitedEventBody)
	{
		//Gamebutton 상태
		InGameController.Inst.FindHeroData (heroGuildExitedEventBody.accountHeroId).GuildId = string.Empty;
		// Clearing both fields to empty strings marks the hero as having no guild.
		InGameController.Inst.FindHeroData (heroGuildExitedEventBody.accountHeroId).GuildName = string.Empty;

		// The true flag is set when the player has no party or the hero is not in it. A hero still
		// in the player's party keeps its current setting.
		if( Config.instance.SelectedPlayCharacter.MyParty == null || Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Find(a => a.AccountHeroId == heroGuildExitedEventBody.accountHeroId) == null )
		{
			InGameController.Inst.ChangePvpEnemy( heroGuildExitedEventBody.accountHeroId, true );
		}

		// The view is told which hero changed only after the hero data and enemy flag are updated.
		_view.UpdateHeroGuildExitedEvent( heroGuildExitedEventBody.accountHeroId );
	}

	public void SendGuildDonationInfo ()
	{
		// The body has no fields. The reply refreshes both the donation counts and several guild
		// fields.
		ClientCommon.CommandBody.GuildDonationInfoCommandBody commandBody = new ClientCommon.CommandBody.GuildDonationInfoCommandBody ();
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_DONATION_INFO_COMMAND, true);
	}
	
	public void ResponseGuildDonationInfo (ClientCommon.CommandBody.GuildDonationInfoResponseBody guildDonationInfoResponseBody)
	{
		// Each element pairs a donation entry id with the count the server reports for it.
		ClientCommon.PacketData.PDAccountHeroGuildDonationCount[] pdAccountHeroGuildDonationCount = guildDonationInfoResponseBody.guildDonationCounts;
		
		for(int index = 0; index < pdAccountHeroGuildDonationCount.Length; index++)
		{
			// Each reported entry is matched by EntryId in the config's donation entry list, and
			// its DonationCount is overwritten. Entries not reported keep their previous counts.
			Config.instance.GuildDonationEntryList.Find(gd => gd.EntryId == pdAccountHeroGuildDonationCount[index].entryId).DonationCount = pdAccountHeroGuildDonationCount[index].count;
		}
		
		Debug.Log ("guildUnOwnGold: " + guildDonationInfoResponseBody.guildUnOwnGold + " guildWaterOfLife: " + guildDonationInfoResponseBody.guildWaterOfLife);
		
		// These fields are written into the existing Guild object, so a member list or grade
		// already held stays as it was.
		Config.instance.SelectedPlayCharacter.Guild.Level = guildDonationInfoResponseBody.level;
		Config.instance.SelectedPlayCharacter.Guild.MasterName = guildDonationInfoResponseBody.masterName;
		Config.instance.SelectedPlayCharacter.Guild.MemberCount = guildDonationInfoResponseBody.memberCount;
		// Gold and Water come from the guildUnOwnGold and guildWaterOfLife fields of this reply,
		// the same pair logged just above.
		Config.instance.SelectedPlayCharacter.Guild.Gold = guildDonationInfoResponseBody.guildUnOwnGold;
		Config.instance.SelectedPlayCharacter.Guild.Water = guildDonationInfoResponseBody.guildWaterOfLife;
		
		_view.UpdateGuildDonationInfo ();
	}

	public void SendGuildDonationWaterOfLife (int nCount)
	{
		ClientCommon.CommandBody.GuildDonationWaterOfLifeCommandBody commandBody = new ClientCommon.CommandBody.GuildDonationWaterOfLifeCommandBody ();
		// nCount is sent unchanged, with no range check on the client side.
		commandBody.count = nCount;
		
		SendGenericCommand(commandBody, ClientCommon.ClientCommandName.GUILD_DONATION_WATEROFLIFE_COMMAND, true);
	}
}
