/*
 * Drives the town's social popups as a player would, one xUnit test each for chat, mail, friends,
 * party, ranking and guild. Each test opens a town run in a using block so the run is disposed
 * when the test ends. It taps, chooses and types at scene paths, then advances frames with Steps
 * or StepUntil until a server reply has reached the popup controller. That controller state is
 * private, so Field reads it by reflection and name, and Toasts reads the centre toast queue the
 * same way. Assign chains the taps of one guild grade change.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LitJson;

using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>The social jobs from the town, the screens driven as the player does: chat, mail, friends, party, guild, ranking.</summary>
public class SocialJobTests
{
    /// <summary>
    /// The empty send comes first: after ten steps the list is still empty, so a message with no
    /// text never reaches it. Then one message goes out on each channel in the order 5, 1, 2, 3, 4,
    /// and the dropdown item index is expected back as ChatType.
    /// </summary>
    [Fact]
    public void AChatOnEachChannelAndAWhisperComeBackToThePlayerAndAnEmptyOneIsNotSent()
    {
        using (GameRun run = GameRun.InTown())
        {
            UI.OpenChatPopup();
            run.Steps(5);
            // The list is read once and reused in every wait below, so those waits end only if the
            // controller keeps appending to this same instance.
            List<Chat> chats = Field<List<Chat>>(Field<PopupChatControl>(UI, "m_popChatCtrl"), "m_chatMessageList");
            string sPopup = "Canvas/PanelPopupChat/PopupBackground/";
            Tap(sPopup + "ButtonSending");
            run.Steps(10);
            Assert.Empty(chats);

            // Set before the loop, so every channel send runs with the hero at level 30, while the
            // empty send above ran at the starting level.
            Hero.Level = 30;
            foreach (int nChannel in new[] { 5, 1, 2, 3, 4 })
            {
                Tap(sPopup + "ButtonChatTarget");
                Choose(sPopup + "DropDown/Items/Item" + nChannel);
                // Channel 4 asks for a target name, which is applied before the text is typed;
                // chats[4].TargetNicName checks it.
                if (nChannel == 4)
                {
                    Type("Canvas/PanelPopupChat/PopupWhisper/PopupBackground/Display/InputNameField", "Otherhero");
                    Tap("Canvas/PanelPopupChat/PopupWhisper/PopupBackground/ButtonApply");
                }
                Type(sPopup + "InputChat", "hello " + nChannel);
                Tap(sPopup + "ButtonSending");
            }
            run.StepUntil(() => chats.Count == 5);

            // The expected values are bytes so they compare element by element with the ChatType
            // sequence, and their order matches the send order.
            Assert.Equal(new byte[] { 5, 1, 2, 3, 4 }, chats.Select(c => c.ChatType));
            // The whisper also carries the run's hero name as sender.
            Assert.All(chats, c => Assert.Equal("Newhero", c.SenderNicName));
            Assert.Equal("hello 4", chats[4].Message);
            Assert.Equal("Otherhero", chats[4].TargetNicName);

            // an item pressed in the popup's bag: its link in the message, and the chat sent carries it
            Tap(sPopup + "ImageIconBack/ButtonInventory");
            Choose("Canvas/PanelPopupChat/DisplayInventory/Toggles/Toggle1");
            // GetChild(0) is the content's first page and ChatInvenItem0 is the item on it;
            // pressing it puts the link in the typed message.
            Tap(Field<Transform>(Field<PopupChatControl>(UI, "m_popChatCtrl"), "m_trnfInventoryContent").GetChild(0).Find("ChatInvenItem0"));
            Tap(sPopup + "ButtonSending");
            run.StepUntil(() => chats.Count == 6);
            // Single also asserts that exactly one linked item travelled with the chat.
            Assert.Equal(2600, chats[5].ChatItemList.Single().itemId);
        }
    }

    /// <summary>
    /// The server holds a second mail, added straight into its kept list. The first mail is read
    /// and its attachment taken, then the take-selected button sends only the untaken one, and a
    /// delete leaves the refetched list empty.
    /// </summary>
    [Fact]
    public void AMailIsReadItsAttachmentTakenAndItIsDeleted()
    {
        using (GameRun run = GameRun.InTown())
        {
            run.Steps(30);
            // a second mail in the game server's kept list (no command or event adds one)
            IDictionary lists = Field<IDictionary>(Field<object>(Field<object>(run.Servers, "m_photon"), "m_account"), "m_lists");
            lists.Values.Cast<JsonData>().Single()["MailList"]["mails"].Add(JsonMapper.ToObject("{\"id\": \"25000000-0000-0000-0000-000000000002\", \"title\": \"Guild reward\", \"senderName\": \"Boss\", \"content\": \"Potions\", \"remainTime\": 86400}"));
            UI.OpenPostPopup();
            PopupPostControl post = Field<PopupPostControl>(UI, "m_popPostCtrl");
            string sPopup = "Canvas/PanelPopupPost/PopupBackground/";
            // The wait is for both mails, the kept one and the one just added.
            run.StepUntil(() => Field<List<PostMail>>(post, "m_lMailList").Count == 2);
            run.Steps(2);
            Choose(sPopup + "Display0/ImageView/List/Mail0/ImagePost");
            // Choosing Mail0 asks for its detail; m_nMail holding one attachment marks the reply
            // as drawn.
            run.StepUntil(() => Field<PostMail>(post, "m_nMail").lMailAttachments.Count == 1);

            Tap(sPopup + "Button");
            // Gold reaching 1000 is the sign that the take landed.
            run.StepUntil(() => Hero.OwnGold == 1000);
            Assert.True(Field<PostMail>(post, "m_nMail").bReceived);
            // the potions go to a free slot: the suit keeps its own
            Assert.Equal(5, Hero.InventoryList.Find(slot => slot.SlotNo == 12).Count);
            Assert.Equal(201, ((HeroGear)Hero.InventoryList.Find(slot => slot.SlotNo == 2).SlotItem).GearId);

            // both checked, take-selected: the second, untaken, is sent and marked taken
            Choose(sPopup + "Display0/ImageView/List/Mail0/Toggle");
            Choose(sPopup + "Display0/ImageView/List/Mail1/Toggle");
            // Button0 takes the checked mails; item 2600 reaching 30 ends the wait, and only Mail1
            // is expected to be marked taken here.
            Tap(sPopup + "Buttons/Button0");
            run.StepUntil(() => Hero.GetItemCount(2600) == 30);
            Assert.True(Field<List<PostMail>>(post, "m_lMailList")[1].bReceived);

            // The list instance before the delete, kept for the reference check below.
            List<PostMail> shown = Field<List<PostMail>>(post, "m_lMailList");
            Choose(sPopup + "Display0/ImageView/List/Mail0/Toggle");
            Choose(sPopup + "Display0/ImageView/List/Mail1/Toggle");
            // Button1 deletes the checked rows; the empty refetched list shows both went.
            Tap(sPopup + "Buttons/Button1");
            run.StepUntil(() => Field<PostMail>(post, "m_nMail") == null);
            // the list asked again: the deleted mail stays gone
            run.StepUntil(() => Field<List<PostMail>>(post, "m_lMailList") != shown);
            Assert.Empty(Field<List<PostMail>>(post, "m_lMailList"));
        }
    }

    /// <summary>
    /// The mail's reply is rewritten to carry a four-stat blade and then a two-stat suit. Opening
    /// the blade and then the suit reuses one info panel, and only the suit's two rows may stay
    /// shown.
    /// </summary>
    [Fact]
    public void AMailsNextGearsInfoKeepsNoRowOfAGearOfFourBaseStats()
    {
        using (GameRun run = GameRun.InTown())
        {
            run.Steps(30);
            // 메일의 장비 둘: 기본 능력치 넷의 칼날, 그리고 능력치 둘의 옷 (the mail's two gears: a blade of four base stats, then a suit of two)
            run.Servers.WebReply("photon", "replies")["MailInfo"]["mail"]["mailAttachments"] = JsonMapper.ToObject("[{\"type\": 1, \"eq_gearId\": 2301, \"eq_grade\": 1, \"eq_identified\": true, \"eq_strength\": 5, \"eq_agility\": 5, \"eq_physicalOffense\": 5, \"eq_magicalOffense\": 5}, {\"type\": 1, \"eq_gearId\": 201, \"eq_grade\": 1, \"eq_identified\": true, \"eq_physicalDefense\": 5, \"eq_magicalDefense\": 5}]");
            UI.OpenPostPopup();
            PopupPostControl post = Field<PopupPostControl>(UI, "m_popPostCtrl");
            string sPopup = "Canvas/PanelPopupPost/PopupBackground/";
            run.StepUntil(() => Field<List<PostMail>>(post, "m_lMailList").Count == 1);
            run.Steps(2);
            Choose(sPopup + "Display0/ImageView/List/Mail0/ImagePost");
            // Both attachments must be in before Item0 and Item1 exist to be tapped.
            run.StepUntil(() => Field<PostMail>(post, "m_nMail").lMailAttachments.Count == 2);
            Tap(sPopup + "Display2/List/Item0");
            Tap(sPopup + "Display2/List/Item1");
            // 옷의 정보는 그 둘만 보인다 (the suit's info shows its two only)
            Transform stats = Find("Canvas/PanelPopupPost/Popup/PopupInfo/ImageEquipmentInfo/TextOption");
            // Opening the blade first fills four rows, so TextOpt3 and TextOpt4 being absent shows
            // the suit's info hid the leftovers.
            Assert.Equal(new[] { "TextOpt1", "TextOpt2" }, ShownStatRows(stats));
        }
    }

    /// <summary>
    /// Starting from a one-friend list, a friend is added from the recommended list and four more
    /// by name. A repeated name and an unknown name are refused, the card swipe pages are checked,
    /// one friend is deleted and another blocked, and the list is checked again after reopening.
    /// </summary>
    [Fact]
    public void AFriendIsAddedFromTheRecommendedListAndByNameAKnownNameAndANameNoHeroHasAreRefusedAFriendDeletedAnotherBlockedAndTheListKept()
    {
        using (GameRun run = GameRun.InTown())
        {
            UI.OpenFriendsPopup();
            PopupFriendControl friends = Field<PopupFriendControl>(UI, "m_popFriendCtrl");
            // The lambda captures the variable friends, not its value, so after the reassignment
            // further down it reads the new controller.
            System.Func<IEnumerable<string>> names = () => Field<List<Friend>>(friends, "m_FriendList").Select(f => f.Name);
            string sPopup = "Canvas/PanelPopupFriend/";
            run.StepUntil(() => names().SequenceEqual(new[] { "Friendone" }));

            Tap(sPopup + "PopupBackground/Buttons/ButtonRecommend");
            // The null-conditional covers the time before the recommend reply, when the field is
            // still null.
            run.StepUntil(() => Field<IList>(friends, "m_recommendFriendList")?.Count == 1);
            run.Steps(2);
            Choose(sPopup + "PopupRecommendFriend/PopupBackground/Display/Viewport/Content/RecommendFriendItem0/Toggle");
            Tap(sPopup + "PopupRecommendFriend/PopupBackground/ButtonAdd");
            run.StepUntil(() => names().Contains("Recommended"));

            // Otherhero is sent twice; the second wait ends at once because the name is already
            // there, and only toast A16_TXT_036 marks the refusal.
            foreach (string sName in new[] { "Otherhero", "Thirdhero", "Boss", "Rival", "Otherhero" })
            {
                Tap(sPopup + "PopupBackground/Buttons/ButtonAdd");
                Type(sPopup + "PopupAddFriend/PopupBackground/Display/TextUserName/InputField", sName);
                Tap(sPopup + "PopupAddFriend/PopupBackground/ButtonAdd");
                run.StepUntil(() => names().Contains(sName));
            }
            Assert.Contains("A16_TXT_036", Toasts());
            // a name no hero has: the not-found message, no friend added
            Tap(sPopup + "PopupBackground/Buttons/ButtonAdd");
            Type(sPopup + "PopupAddFriend/PopupBackground/Display/TextUserName/InputField", "Fourthhero");
            Tap(sPopup + "PopupAddFriend/PopupBackground/ButtonAdd");
            run.StepUntil(() => Toasted("A16_TXT_037"));
            // Added names are appended in the order sent, with no second Otherhero and no
            // Fourthhero.
            Assert.Equal(new[] { "Friendone", "Recommended", "Otherhero", "Thirdhero", "Boss", "Rival" }, names());

            string sFirstPage = sPopup + "PopupBackground/Display/ScrollView/Viewport/Content/GameObject/";
            // 여섯째는 둘째 쪽에: 첫 카드에서 왼쪽으로 밀면 그 쪽의 점이 켜지고, 오른쪽으로 밀면 꺼진다 (the sixth is on page 2: a swipe left from the first card lights its dot, a swipe right puts it out)
            Toggle dot = Find(sPopup + "PopupBackground/Display/CircleGroup/Toggle1").GetComponent<Toggle>();
            // Each swipe presses NameCard0 at x 900 and y 360, first dragging left to 500 and then
            // right to 1300. The dot is read after each release, and ToArray forces the lazy
            // Select to run the two swipes in that order.
            Assert.Equal(new[] { true, false }, new[] { 500f, 1300f }.Select(x => { Input.Press(Find(sFirstPage + "NameCard0").gameObject, 900, 360); Input.Drag(x, 360); Input.Release(); return dot.isOn; }).ToArray());
            Tap(sFirstPage + "NameCard0");
            // Menu item 1 with the alert confirmed removes Friendone.
            Tap(sFirstPage + "FriendMenu/ButtonMenuItem1");
            Tap(sPopup + "PopupAlert/PopupBackground/ButtonApply");
            run.StepUntil(() => !names().Contains("Friendone"));
            // 첫 친구를 차단하고, 다시 연 목록은 그대로다 (the first friend blocked; the list opened again is as the run left it)
            Tap(sFirstPage + "NameCard0");
            Tap(sFirstPage + "FriendMenu/ButtonMenuItem5");
            Tap(sPopup + "PopupAlert/PopupBackground/ButtonApply");
            run.StepUntil(() => Field<List<Friend>>(friends, "m_FriendList").Exists(f => f.Name == "Recommended" && f.Type == 2));
            Tap(sPopup + "PopupBackground/ButtonClose");
            run.Steps(5);
            UI.OpenFriendsPopup();
            friends = Field<PopupFriendControl>(UI, "m_popFriendCtrl");
            // The blocked friend still counts among the names. The names are sorted because the
            // refetched order is not asserted.
            run.StepUntil(() => names().OrderBy(n => n).SequenceEqual(new[] { "Boss", "Otherhero", "Recommended", "Rival", "Thirdhero" }));
        }
    }

    /// <summary>
    /// A party is created with instance 2501 and left, then a party with 2502 comes from a nearby
    /// hero's card and is left as its leader. A pushed invitation is accepted, and the chat's party
    /// tab lists only the other member.
    /// </summary>
    [Fact]
    public void APartyIsCreatedAndLeftAHeroInvitedAndAnInvitationAccepted()
    {
        using (GameRun run = GameRun.InTown())
        {
            UI.OpenPartyPopup();
            run.Steps(5);
            PopupPartyControl party = Field<PopupPartyControl>(UI, "m_popPartyCtrl");
            string sPopup = "Canvas/PanelPopupParty/PopupBackground/";
            Tap(sPopup + "Display0(Clone)/ButtonCreate");
            run.StepUntil(() => Hero.MyParty != null);
            Assert.Equal(2501, Hero.MyParty.InstanceId);
            Assert.Equal(Hero.CharacterAccountId, Hero.MyParty.LeaderId);
            Assert.Equal(Hero.CharacterAccountId, Hero.MyParty.PartyMemberList.Single().AccountHeroId);

            Tap(sPopup + "Display0(Clone)/ButtonExit");
            run.StepUntil(() => Hero.MyParty == null);

            Choose(sPopup + "Toggles/Toggle2");
            // Toggle2 asks for the nearby heroes; the null-conditional covers the time before the
            // reply.
            run.StepUntil(() => Field<IList>(party, "m_surroundingUserList")?.Count == 1);
            run.Steps(5);
            // the player's card opens its menu, which the code puts back on the page
            Tap(sPopup + "Display2(Clone)/ImageBg/ScrollView/Viewport/Content/grid0(Clone)/77");
            Tap(sPopup + "Display2(Clone)/Buttons/Button3");
            run.StepUntil(() => Hero.MyParty != null);
            Assert.Equal(2502, Hero.MyParty.InstanceId);

            // the party page asks for the party again; its exit shown once the reply has drawn it
            Choose(sPopup + "Toggles/Toggle0");
            // The exit button is awaited because it exists before the refetched party has been
            // drawn.
            run.StepUntil(() => Find(sPopup + "Display0(Clone)/ButtonExit").gameObject.activeInHierarchy);
            // the party kept: the hero its leader and only member, so the leave is the leader's
            Assert.Equal(Hero.CharacterAccountId, Hero.MyParty.LeaderId);
            Assert.Equal(Hero.CharacterAccountId, Hero.MyParty.PartyMemberList.Single().AccountHeroId);
            Tap(sPopup + "Display0(Clone)/ButtonExit");
            run.StepUntil(() => Hero.MyParty == null);

            // The client event name is cast to the server event type that Push takes; instance
            // 4242 and master 77 are what the asserts below expect.
            run.Servers.Push((ClientCommon.ServerEventName)ClientCommon.ClientEventName.PartyInvite,
                new ClientCommon.ServerEventBody.SEBPartyInviteEventBody { partyInstanceId = 4242, masterId = 77, masterName = "Otherhero" });
            run.StepUntil(() => Hero.PartyInvitationInstanceId == 4242);
            // The alert's apply accepts the pending invitation 4242.
            Tap("Canvas/PanelPopupParty/PopupAlert/PopupBackground/ButtonApply");
            run.StepUntil(() => Hero.MyParty != null);
            Assert.Equal(4242, Hero.MyParty.InstanceId);
            Assert.Equal(77, Hero.MyParty.LeaderId);
            Assert.Equal(2, Hero.MyParty.MemberCount);

            // the chat's friend panel, its party tab: one card, the other member's, not the hero's
            UI.OpenChatPopup();
            run.Steps(5);
            Tap("Canvas/PanelPopupChat/PopupBackground/ImageIconBack/ButtonFriend");
            run.Steps(10);
            Choose("Canvas/PanelPopupChat/DisplayFriend/Toggles/Toggle1");
            Transform page = Field<Transform>(Field<PopupChatControl>(UI, "m_popChatCtrl"), "m_trnfPartyContent").GetChild(0);
            // Only active children count, so cards kept inactive in the pool are not read as
            // members.
            Assert.Equal(new[] { "Otherhero" }, page.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.Find("TextName").GetComponent<Text>().text));
        }
    }

    /// <summary>
    /// Each of the five tabs must show two rankers whose first value matches firstValues. Inquiring
    /// on the hero's own card opens no detail; cheering and inquiring on ranker 77 opens its
    /// detail.
    /// </summary>
    [Fact]
    public void EachRankingTabListsItsRankersAndAnotherRankerIsCheeredAndInquiredButNotOneself()
    {
        using (GameRun run = GameRun.InTown())
        {
            UI.OpenRankingPopup();
            PopupRankingControl ranking = Field<PopupRankingControl>(UI, "m_popRankingCtrl");
            IList rankers = Field<IList>(ranking, "m_rankingInfoList");
            string sPopup = "Canvas/PanelPopupRanking/PopupBackground/";
            long[] firstValues = { 9000, 40, 900000, 9000, 10 };
            for (int i = 0; i < firstValues.Length; i++)
            {
                // Tab 0 is already shown when the popup opens, so only later tabs are chosen.
                if (i > 0)
                    Choose(sPopup + "Toggles/Toggle" + i);
                // The lambda captures the loop variable i, which is sound only because StepUntil
                // returns before i advances.
                run.StepUntil(() => rankers.Count == 2 && Field<long>(rankers[0], "Value") == firstValues[i]);
            }
            Choose(sPopup + "Toggles/Toggle0");
            run.StepUntil(() => rankers.Count == 2 && Field<long>(rankers[0], "Value") == 9000);

            Tap(sPopup + "Section0/ScrollView/Viewport/Content/RankingCard1");
            Tap(sPopup + "Section1/ButtonInquiry");
            run.Steps(10);
            // RankingCard1 is the hero's own row: ten steps later no detail controller exists.
            Assert.Null(Field<PopupDetailControl>(UI, "m_popDetailCtrl"));

            Tap(sPopup + "Section0/ScrollView/Viewport/Content/RankingCard0");
            Tap(sPopup + "ButtonCheer");
            // RankingCard0 is ranker 77, and the cheer puts 77 in the hero's cheer list.
            run.StepUntil(() => Hero.CheerAccountHeroList.Contains(77));
            Tap(sPopup + "Section1/ButtonInquiry");
            run.StepUntil(() => Field<PopupDetailControl>(UI, "m_popDetailCtrl") != null);
            // the detail is the ranker asked for, not the current hero
            Assert.Equal("Otherhero", Find("Canvas/PanelPopupDetail/PopupBackground/Section1/Info/TextName/Text").GetComponent<Text>().text);
        }
    }

    /// <summary>
    /// The guild test runs in one order: an invitation, then an application, name refusals before
    /// creation, two grade changes and a banish, a donation, and a shop purchase. It ends with the
    /// hero leaving and the popup reopened without a guild.
    /// </summary>
    [Fact]
    public void AGuildIsAppliedToCreatedAfterBadNamesAMemberGradedBanishedAndMadeMasterGoldDonatedAProductBoughtAndTheGuildLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            // The toast component is switched off before any toast arrives, and every toast assert
            // below reads the queue itself.
            GameObject.FindObjectOfType<ToastControl>().enabled = false;
            UI.OpenGuildPopup();
            run.Steps(10);
            PopupGuildControl guild = Field<PopupGuildControl>(UI, "m_popGuildCtrl");
            string sNonGuild = "Canvas/PanelPopupGuild/PopupBackground/NonGuildManagement(Clone)/";
            // an invitation pushed is in the invitation tab
            run.Servers.Push((ClientCommon.ServerEventName)ClientCommon.ClientEventName.GuildInvited,
                new ClientCommon.ServerEventBody.SEBGuildInvitedEventBody { guildId = new System.Guid("99999999-0000-0000-0000-000000000003"), guildName = "Bears" });
            Choose(sNonGuild + "Toggles/Toggle2");
            run.StepUntil(() => Field<IList>(Field<object>(guild, "m_popNonGuildManagementCtrl"), "m_guildInvitationList").Count == 1);
            // its guild inquired before the guild list tab was ever opened: the guild's info shown
            Tap(sNonGuild + "DisplayGuildInvitation(Clone)/Display/Viewport/Content/99999999-0000-0000-0000-000000000003");
            Tap(sNonGuild + "DisplayGuildInvitation(Clone)/ButtonInquiry");
            // The null-conditional with == true keeps the wait false while the display field is
            // still null.
            run.StepUntil(() => Field<Transform>(Field<object>(guild, "m_popNonGuildManagementCtrl"), "m_trnfGuildInfoDisplay")?.gameObject.activeSelf == true);
            Choose(sNonGuild + "Toggles/Toggle1");
            run.StepUntil(() => Field<IList>(Field<object>(guild, "m_popNonGuildManagementCtrl"), "m_guildCardList").Count == 1);
            Tap(sNonGuild + "DisplayGuildList(Clone)/Display/Viewport/Content/99999999-0000-0000-0000-000000000002");
            Tap(sNonGuild + "DisplayGuildList(Clone)/ButtonApplication");
            run.StepUntil(() => Toasts().Contains("A27_TXT_215"));

            Choose(sNonGuild + "Toggles/Toggle0");
            // The toast count taken before the name attempts lets Skip keep only the refusals.
            int nToasts = Toasts().Count();
            string sEstablish = sNonGuild + "DisplayGuildEstablish(Clone)/";
            foreach (string sName in new[] { "", "Bad name", "X", "Lions" })
            {
                Type(sEstablish + "Display/ImageBg/InputField", sName);
                Tap(sEstablish + "ButtonEstablish");
            }
            // Four attempts give three toasts, paired in order with the empty name, the spaced
            // name and the one-letter name; Lions gets no refusal.
            Assert.Equal(new[] { "A27_TXT_009", "A27_TXT_227", "A27_TXT_013" }, Toasts().Skip(nToasts));
            // the guild's info (its fund) answered keeps the name typed
            run.StepUntil(() => Hero.Guild != null && Hero.Guild.Gold == 5000);
            Assert.Equal("Lions", Hero.Guild.Name);
            Assert.Equal(Hero.CharacterAccountId, Hero.Guild.MasterId);

            string sGuild = "Canvas/PanelPopupGuild/PopupBackground/GuildManagement(Clone)/";
            string sMembers = sGuild + "DisplayGuildMember(Clone)/Display/Viewport/Content/";
            Choose(sGuild + "Toggles/Toggle1");
            run.StepUntil(() => Hero.Guild.GuildMemberList?.Count == 3);
            run.Steps(5);
            // grade 3, the position list's first entry, then master, its second, confirmed: the member list asked again after each holds it
            System.Func<GuildMember> other = () => Hero.Guild.GuildMemberList.Find(m => m.AccountHeroId == 77);
            // other() finds the member again on each call, so a changed reference shows that the
            // member list was asked for again.
            GuildMember before = other();
            // Entry 0 of the position list is expected to give grade 3.
            Assign(sMembers + "77", 0);
            run.StepUntil(() => other() != before);
            Assert.Equal(3, other().Grade);
            run.Steps(5);
            // the grade he holds chosen again: refused with the grade change's text, the popup kept open
            Assign(sMembers + "77", 0);
            // Choosing the same grade again is refused with A27_TXT_214, and the popup stays open,
            // so it is cancelled by hand.
            Assert.Equal("A27_TXT_214", Toasts().Last());
            Tap("Canvas/PanelPopupGuild/PopupMemberManagement/PopupBackground/ButtonCancel");
            Tap(sMembers + "78");
            Tap(sMembers + "ImageMenuBg/ButtonBanish");
            Tap("Canvas/PanelPopupGuild/PopupAlert/PopupBackground/ButtonApply");
            run.StepUntil(() => Hero.Guild.GuildMemberList.Find(m => m.AccountHeroId == 78) == null);
            run.Steps(5);
            before = other();
            // Entry 1 makes the member master; unlike entry 0 it raises an alert that must be
            // confirmed.
            Assign(sMembers + "77", 1);
            Tap("Canvas/PanelPopupGuild/PopupAlert/PopupBackground/ButtonApply");
            run.StepUntil(() => other() != before);
            // The member becomes grade 1 and the guild's master id moves to 77.
            Assert.Equal(new[] { 1, 77 }, new[] { other().Grade, Hero.Guild.MasterId });

            Tap(sGuild + "Toggles/Button0");
            run.StepUntil(() => Hero.Guild.Gold == 5000);
            string sGold = "Canvas/PanelPopupGuild/PopupBackground/GuildHouseManagement(Clone)/DisplayGuildDonation(Clone)/Section1/ImageGoldDonationBg/";
            Tap(sGold + "ButtonQuantity/ButtonPlus");
            Tap(sGold + "ButtonDonation");
            // One plus press and a donation take the guild fund from 5000 to 6000 and the hero's
            // gold to 99000, and bring 5 guild points.
            run.StepUntil(() => Hero.Guild.Gold == 6000);
            Assert.Equal(99000, Hero.Gold);
            Assert.Equal(5, Hero.Guild.GuildPoint);

            Tap("Canvas/PanelPopupGuild/PopupBackground/GuildHouseManagement(Clone)/Toggles/Button5");
            // the product's card once the product list answered has built it
            Tap(run.Built("Canvas/PanelPopupGuild/PopupBackground/GuildShop(Clone)/DisplayGuildShop(Clone)/Section1/Viewport/Content/1/ButtonExchange"));
            // The purchase spends all 5 points and puts one item in slot 12.
            run.StepUntil(() => Hero.Guild.GuildPoint == 0);
            Assert.Equal(1, Hero.InventoryList.Find(slot => slot.SlotNo == 12).Count);

            // no longer master, the hero leaves from the guild's info page; opened again, the popup has no guild
            Tap("Canvas/PanelPopupGuild/PopupBackground/ButtonClose");
            UI.OpenGuildPopup();
            // The master shown as Otherhero confirms that the reopened popup has refetched the
            // guild after the master change.
            run.StepUntil(() => Find(sGuild + "DisplayMyGuild(Clone)/Section0/ImageInfoBg/TextMaster/TextValue")?.GetComponent<Text>().text == "Otherhero");
            Tap(sGuild + "DisplayMyGuild(Clone)/ButtonBreak");
            Tap("Canvas/PanelPopupGuild/PopupAlert/PopupBackground/ButtonApply");
            run.StepUntil(() => Hero.Guild == null);
            Tap("Canvas/PanelPopupGuild/PopupBackground/ButtonClose");
            UI.OpenGuildPopup();
            // The non-guild toggles being built shows that the popup chose its no-guild page.
            run.Built(sNonGuild + "Toggles");
            run.Steps(10);
            Assert.Null(Hero.Guild);
        }
    }

    /// <summary>A member's grade: his card, its assign button, the position list and its entry, apply.</summary>
    static void Assign(string sMember, int nEntry)
    {
        // The member's card is tapped first; its menu lies under the same parent as the cards, so
        // ButtonAssign is found from the card's parent.
        Tap(sMember);
        Tap(Find(sMember).parent.Find("ImageMenuBg/ButtonAssign"));
        Tap("Canvas/PanelPopupGuild/PopupMemberManagement/PopupBackground/Display/ButtonPosition");
        // nEntry is the child index in the position list; the caller picks it and confirms any
        // alert that follows apply.
        Tap(Find("Canvas/PanelPopupGuild/PopupMemberManagement/PopupBackground/Display/Position").GetChild(nEntry));
        Tap("Canvas/PanelPopupGuild/PopupMemberManagement/PopupBackground/ButtonApply");
    }

    /// <summary>The toasts waiting to be shown in the middle of the screen.</summary>
    static IEnumerable<string> Toasts()
    {
        // The queues are keyed by ToastPosition, and only the Center queue is read.
        IDictionary queues = Field<IDictionary>(GameObject.FindObjectOfType<ToastControl>(), "m_dicQToastPositionDic");
        // ToList takes a snapshot, so toasts queued later do not change a sequence already
        // returned.
        return ((IEnumerable)queues[ToastPosition.Center]).Cast<object>().Select(toast => Field<string>(toast, "message")).ToList();
    }

    static void Type(string sPath, string sText)
    {
        // Sets the field's text directly instead of sending keystrokes.
        Shown<InputField>(sPath).text = sText;
    }

    static T Field<T>(object target, string sName)
    {
        // GetField looks only at the runtime type. A private field declared on a base type is not
        // found, and a missing name makes GetValue throw a null reference exception. A wrong T
        // fails at the cast.
        return (T)target.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }
}
