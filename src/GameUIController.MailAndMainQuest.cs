/*
 * Turns player actions for the trade ship, arena, actual training, monster essence, mail and main
 * quest features into server commands or scene loads, and applies the server's replies to the
 * client state. Most Send methods fill a command body and hand it to SendGenericCommand; the
 * scene-entry ones instead start the view's LoadScene coroutine and send no command. Each Response
 * method receives the matching server body and writes it into
 * Config.instance.SelectedPlayCharacter and the other lists on Config.instance, then asks _view to
 * redraw. The responses also add slots to the shared GearInventorySlotList and
 * MarbleInventorySlotList and set m_bChapterComplete and m_sAccountHeroPetId.
 * ResponseCompleteMainQuest depends on MainQuestId still holding the finished quest until near its
 * end, when MainQuest is replaced or cleared.
 */
using System;
using System.Collections.Generic;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using LitJson;
using ClientCommon.MailData;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class GameUIController
{
    /// <summary>
    /// Sends nothing to the server: StartCoroutine with a method name starts the coroutine called
    /// "LoadScene" on the view's MonoBehaviour, passing the trade ship scene name from Config as
    /// its single argument.
    /// </summary>
    public void SendTradeShipEnter()
    {
        _view.StartCoroutine("LoadScene", Config.instance.TradeShip.SceneName);
    }

    /// <summary>
    /// Hands the reply unchanged to the view, which alone decides what to show.
    /// </summary>
    public void ResponseTradeShipEnter(TradeShipEnterResponseBody body)
    {
        _view.UpdateTradeShipEnter(body);
    }

    public void SendTradeShipInfo()
    {
        // The info command carries no fields; the server identifies the hero from the session.
        ClientCommon.CommandBody.TradeShipInfoCommandBody commandBody = new ClientCommon.CommandBody.TradeShipInfoCommandBody();
        SendGenericCommand(commandBody, ClientCommon.ClientCommandName.C2S_TRADE_SHIP_INFO_COMMAND, true, false);
    }

    public void ResponseTradeShipInfo(TradeShipInfoResponseBody body)
    {
        _view.UpdateTradeShipInfo(body);
    }

    /// <summary>
    /// Like SendTradeShipInfo, this sends an empty body and relies on ResponseArenaInfo being
    /// called with the reply.
    /// </summary>
    public void SendArenaInfo()
    {
        ClientCommon.CommandBody.ArenaInfoCommandBody commandBody = new ClientCommon.CommandBody.ArenaInfoCommandBody();
        SendGenericCommand(commandBody, ClientCommon.ClientCommandName.C2S_ARENA_INFO_COMMAND, true, false);
    }

    public void SendArenaEnter()
    {
        // Enters the arena scene by name through the same string-based coroutine call as
        // SendTradeShipEnter, without a server command.
        _view.StartCoroutine("LoadScene", Config.instance.Arena.SceneName);
    }

    public void SendTradeShipReceiveAdditionalReward(int nExpType)
    {
        ClientCommon.CommandBody.TradeShipReceiveAdditionalRewardCommandBody commandBody = new ClientCommon.CommandBody.TradeShipReceiveAdditionalRewardCommandBody();

        // The caller's experience-type value is passed through as is; any range check happens on
        // the server.
        commandBody.rewardExpType = nExpType;
        SendGenericCommand(commandBody, ClientCommon.ClientCommandName.C2S_TRADE_SHIP_RECEIVE_ADDITIONAL_REWARD_COMMAND, true, false);
    }

    /// <summary>
    /// Runs in a fixed order: hero data is refreshed, diamonds are overwritten with the server's
    /// total, a centered toast shows the rewarded experience, and only then is the trade ship view
    /// updated.
    /// </summary>
    public void ResponseTradeShipReceiveAdditionalReward(TradeShipReceiveAdditionalRewardResponseBody tradeShipReceiveAdditionalREwardResponseBody)
    {
        UpdateAccountHero(tradeShipReceiveAdditionalREwardResponseBody.accountHero);
        Config.instance.SelectedPlayCharacter.Dia = tradeShipReceiveAdditionalREwardResponseBody.dia; //보상 추가 최신화
        // The dictionary entry is a format string whose {0} receives rewardExp, so an entry
        // reading "Got {0} EXP" with rewardExp 1500 displays "Got 1500 EXP".
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A10_TXT_007"], tradeShipReceiveAdditionalREwardResponseBody.rewardExp), 0, ToastPosition.Center);
        _view.UpdateTradeShipReceiveAdditionalReward();
    }

    public void SendActualTrainingEnter()
    {
        // Loads the actual training scene through the view's coroutine, exactly as the trade ship
        // and arena entries do.
        _view.StartCoroutine("LoadScene", Config.instance.ActualTraining.SceneName);
    }
    
    /// <summary>
    /// Placed after the trade ship methods, but it answers SendArenaInfo and only forwards the body
    /// to the view.
    /// </summary>
    public void ResponseArenaInfo(ArenaInfoResponseBody body)
    {
        _view.UpdateArenaInfo(body);
    }

    public void SendSubmitMonsterEssence(int Id)
    {
        ClientCommon.CommandBody.SubmitMonsterEssenceCommandBody commandBody = new ClientCommon.CommandBody.SubmitMonsterEssenceCommandBody();

        // The command identifies the continent whose essences are submitted; the parameter name Id
        // maps to continentId.
        commandBody.continentId = Id;
        SendGenericCommand(commandBody, ClientCommon.ClientCommandName.C2S_SUBMIT_MONSTER_ESSENCE_COMMAND, true, false);
    }

    /// <summary>
    /// Applies the changed inventory slots first and then builds the monster book entries, so the
    /// view sees an inventory that already reflects the submission.
    /// </summary>
    public void ResponseSubmitMonsterEssence(SubmitMonsterEssenceResponseBody submitMonsterEssenceResponseBody)
    {
        List<MonsterBook> monsterBooks = new List<MonsterBook>();

        // Only None and HeroItem slot types are applied.
        for (int i = 0; i < submitMonsterEssenceResponseBody.changedInventorySlots.Length; i++)
        {
            PDInventorySlot inventorySlot = submitMonsterEssenceResponseBody.changedInventorySlots[i];

            // A slot reported as None means the server emptied it, so every local entry with that
            // slot number is dropped; if none exists, RemoveAll simply removes nothing.
            if (inventorySlot.inventoryItemType == (int)InventoryItemType.None)
            {
                Config.instance.SelectedPlayCharacter.InventoryList.RemoveAll(a => a.SlotNo == inventorySlot.slotNo);
            }
            else if (inventorySlot.inventoryItemType == (int)InventoryItemType.HeroItem)
            {
                // An existing slot keeps its SlotItem and only takes the new count; a new HeroItem
                // entry is built only when no local slot has this number.
                InventorySlot changedInventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == inventorySlot.slotNo);
                if (changedInventorySlot != null)
                {
                    changedInventorySlot.Count = inventorySlot.cm_count;
                }
                else
                {
                    Config.instance.SelectedPlayCharacter.InventoryList.Add(new InventorySlot
                    {
                        SlotNo = inventorySlot.slotNo,
                        SlotItemType = inventorySlot.inventoryItemType,
                        SlotItem = new HeroItem
                        {
                            ItemId = inventorySlot.cm_itemId,
                            Owned = inventorySlot.cm_owned
                        },
                        Count = inventorySlot.cm_count
                    });
                }

                // For item ids 27001 and 27002 the character button is refreshed;
                // ResponseReceiveMail and ResponseCompleteMainQuest run the same check.
                if (inventorySlot.cm_itemId == 27001 || inventorySlot.cm_itemId == 27002)
                {
                    _view.UpdateCharacterButton();
                }
            }

        }

        // One monster book entry is made for each submitted essence.
        for (int i = 0; i < submitMonsterEssenceResponseBody.submittedMonsterEssences.Length; i++)
        {
            // Each submitted essence becomes a MonsterBook built from the monster character id and
            // its submitted count, in the server's order.
            monsterBooks.Add(new MonsterBook(submitMonsterEssenceResponseBody.submittedMonsterEssences[i].monsterCharacterId, submitMonsterEssenceResponseBody.submittedMonsterEssences[i].count));
        }

        _view.UpdateSubmitMonsterEssence(monsterBooks.ToArray());
    }

    public void SendMailList()
    {
        // The list request carries no filter, so the reply holds whatever mails the server lists.
        ClientCommon.CommandBody.MailListCommandBody commandBody = new ClientCommon.CommandBody.MailListCommandBody();

        SendGenericCommand(commandBody, ClientCommon.ClientCommandName.C2S_MAIL_LIST_COMMAND, true, false);
    }

    public void ResponseMailList(MailListResponseBody mailListResponseBody)
    {
        // Turns the server mails into PostMail objects for the view and records whether any of
        // them still needs the player's attention.
        List<PostMail> postMails = new List<PostMail>();
        bool haveNotOpenedMail = false;
        
        for (int i = 0; i < mailListResponseBody.mails.Length; i++)
        {
            ClientCommon.PacketData.PDMail mail = mailListResponseBody.mails[i];
            List<MailAttach> mailAttachList = new List<MailAttach>();
            // The list position i becomes the PostMail's first argument and the Guid is kept as a
            // string; the attachment list stays empty here because attachments are only filled by
            // ResponseMailInfo.
            PostMail postMail = new PostMail(i, mail.id.ToString(), mail.opened, mail.received, mail.titleType, mail.title, mail.titleTextArgs, mail.senderName, mail.contentType, mail.content, mail.contentTextArgs, mail.remainTime, mail.ownDia, mail.ownGold, mail.magicPowder, mailAttachList);

            // A mail counts only if it is both unopened and unreceived; with mails [opened,
            // unopened but received, unopened and unreceived] only the third sets the flag, and an
            // empty list leaves it false.
            if (mail.opened == false && mail.received == false)
            {
                haveNotOpenedMail = true;
            }

            postMails.Add(postMail);
        }

        _view.UpdateMailList(postMails, haveNotOpenedMail);
    }

    public void SendMailInfo(string mailId)
    {
        // The string must be in a Guid format; a malformed string makes the Guid constructor throw
        // FormatException and null throws ArgumentNullException, so no command is sent. Ids
        // produced by PostMail from mail.id.ToString() parse back correctly.
        System.Guid uMailId = new System.Guid(mailId);
        ClientCommon.CommandBody.MailInfoCommandBody commandBody = new ClientCommon.CommandBody.MailInfoCommandBody();

        commandBody.mailId = uMailId;

        SendGenericCommand(commandBody, ClientCommon.ClientCommandName.C2S_MAIL_INFO_COMMAND, true, false);
    }

    /// <summary>
    /// Rebuilds one mail with its attachments: gear attachments become HeroGear objects and item
    /// attachments become HeroItem objects, each wrapped in a MailAttach with a count.
    /// </summary>
    public void ResponseMailInfo(MailInfoResponseBody mailInfoResponseBody)
    {
        ClientCommon.PacketData.PDMail mail = mailInfoResponseBody.mail;
        List<MailAttach> mailAttachList = new List<MailAttach>();

        for (int i = 0; i < mailInfoResponseBody.mail.mailAttachments.Length; i++)
        {
            // Starts as null, so an attachment whose type is neither HeroGear nor HeroItem is
            // still added to the list as a null entry, keeping one list entry per server
            // attachment.
            MailAttach mailAttach = null;
            PDMailAttachment mailAttachItem = mailInfoResponseBody.mail.mailAttachments[i];

            if (mailInfoResponseBody.mail.mailAttachments[i].type == (int)MailAttachmentType.HeroGear)
            {

                // AccountHeroGearId is set to an empty string; every other property is copied
                // one-to-one from the matching eq_ field of the attachment.
                HeroGear itemGear = new HeroGear
                {
                    AccountHeroGearId = string.Empty,
                    GearId = mailAttachItem.eq_gearId, 
                    Grade = mailAttachItem.eq_grade,
                    Owned = mailAttachItem.eq_owned,
                    Identified = mailAttachItem.eq_identified,
                    EnchantLevel = mailAttachItem.eq_enchantLevel,
                    ElementalId = mailAttachItem.eq_elemental,
                    ElementalLevel = mailAttachItem.eq_elementalLevel,
                    SocketCount = mailAttachItem.eq_socketCount,
                    Strength = mailAttachItem.eq_strength,
                    Agility = mailAttachItem.eq_agility,
                    Stamina = mailAttachItem.eq_stamina,
                    Intelligence = mailAttachItem.eq_intelligence,
                    MaxHp = mailAttachItem.eq_maxHp,
                    MaxMp = mailAttachItem.eq_maxMp,
                    PhysicalOffense = mailAttachItem.eq_physicalOffense,
                    MagicalOffense = mailAttachItem.eq_magicalOffense,
                    PhysicalDefense = mailAttachItem.eq_physicalDefense,
                    MagicalDefense = mailAttachItem.eq_magicalDefense,
                    Accuracy = mailAttachItem.eq_accuracy,
                    Dodge = mailAttachItem.eq_dodge,
                    Critical = mailAttachItem.eq_critical,
                    Block = mailAttachItem.eq_block,
                    AttackSpeed = mailAttachItem.eq_attackSpeed,
                    MoveSpeed = mailAttachItem.eq_moveSpeed,
                    PhysicalOffenseAmp = mailAttachItem.eq_physicalOffenseAmp,
                    MagicalOffenseAmp = mailAttachItem.eq_magicalOffenseAmp,
                    PhysicalDefenseAmp = mailAttachItem.eq_physicalDefenseAmp,
                    MagicalDefenseAmp = mailAttachItem.eq_magicalDefenseAmp,
                    HpAmp = mailAttachItem.eq_hpAmp,
                    OptStrength = mailAttachItem.eq_opt_strength,
                    OptAgility = mailAttachItem.eq_opt_agility,
                    OptIntelligence = mailAttachItem.eq_opt_intelligence,
                    OptStamina = mailAttachItem.eq_opt_stamina,
                    OptMaxHp = mailAttachItem.eq_opt_maxHp,
                    OptMaxMp = mailAttachItem.eq_opt_maxMp,
                    OptPhysicalOffense = mailAttachItem.eq_opt_physicalOffense,
                    OptMagicalOffense = mailAttachItem.eq_opt_magicalOffense,
                    OptPhysicalDefense = mailAttachItem.eq_opt_physicalDefense,
                    OptMagicalDefense = mailAttachItem.eq_opt_magicalDefense,
                    OptAccuracy = mailAttachItem.eq_opt_accuracy,
                    OptDodge = mailAttachItem.eq_opt_dodge,
                    OptCritical = mailAttachItem.eq_opt_critical,
                    OptBlock = mailAttachItem.eq_opt_block,
                    OptAttackSpeed = mailAttachItem.eq_opt_attackSpeed,
                    OptMoveSpeed = mailAttachItem.eq_opt_moveSpeed,
                    OptPhysicalOffenseAmp = mailAttachItem.eq_opt_physicalOffenseAmp,
                    OptMagicalOffenseAmp = mailAttachItem.eq_opt_magicalOffenseAmp,
                    OptHpAmp = mailAttachItem.eq_opt_hpAmp,
                    OptMpAmp = mailAttachItem.eq_opt_mpAmp,
                    OptHpPerSecond = mailAttachItem.eq_opt_hpPerSecond,
                    OptMpPerSecond = mailAttachItem.eq_opt_mpPerSecond,
                    OptHpPerHit = mailAttachItem.eq_opt_hpPerHit,
                    OptMpPerHit = mailAttachItem.eq_opt_mpPerHit,
                    OptAddDamage = mailAttachItem.eq_opt_addDamage,
                    OptDamageReduction = mailAttachItem.eq_opt_damageReduction,
                    OptDamageReflex = mailAttachItem.eq_opt_damageReflex,
                    OptAllStat = mailAttachItem.eq_opt_allStat,
                    OptPhysicalDefenseAmp = mailAttachItem.eq_opt_physicalDefenseAmp,
                    OptMagicalDefenseAmp = mailAttachItem.eq_opt_magicalDefenseAmp,
                    BlessStrength = mailAttachItem.eq_bless_strength,
                    BlessAgility = mailAttachItem.eq_bless_agility,
                    BlessIntelligence = mailAttachItem.eq_bless_intelligence,
                    BlessStamina = mailAttachItem.eq_bless_stamina,
                    BlessCritical = mailAttachItem.eq_bless_critical                
                };
                // Gear attachments always carry a count of 1, while item attachments below use the
                // server's cm_count.
                mailAttach = new MailAttach(mailInfoResponseBody.mail.mailAttachments[i].type, itemGear, 1);

            }
            else if (mailInfoResponseBody.mail.mailAttachments[i].type == (int)MailAttachmentType.HeroItem)
            {
                // Only the item id and owned flag are copied; the quantity goes into the
                // MailAttach instead.
                HeroItem heroItem = new HeroItem();
                heroItem.ItemId = mailAttachItem.cm_itemId;
                heroItem.Owned = mailAttachItem.cm_owned;

                mailAttach = new MailAttach(mailInfoResponseBody.mail.mailAttachments[i].type, heroItem, mailAttachItem.cm_count);
            }
            mailAttachList.Add(mailAttach);
        }

        // A single mail is wrapped with index 0, unlike ResponseMailList, which numbers by list
        // position.
        PostMail postMail = new PostMail(0, mail.id.ToString(), mail.opened, mail.received, mail.titleType, mail.title, mail.titleTextArgs, mail.senderName, mail.contentType, mail.content, mail.contentTextArgs, mail.remainTime, mail.ownDia, mail.ownGold, mail.magicPowder, mailAttachList);
        _view.UpdateMailInfo(postMail);
    }

    public void SendReceiveMail(string[] mailId)
    {
        // Every id is parsed before the command is built, so one malformed id throws and nothing
        // is sent; an empty array sends an empty id list.
        System.Guid[] uMailId = new Guid[mailId.Length];

        for (int i = 0; i < uMailId.Length; i++)
        {
            uMailId[i] = new System.Guid(mailId[i]);
        }

        ClientCommon.CommandBody.MailReceiveCommandBody commandBody = new ClientCommon.CommandBody.MailReceiveCommandBody();

        commandBody.mailIds = uMailId;
        SendGenericCommand(commandBody, ClientCommon.ClientCommandName.C2S_MAIL_RECEIVE_COMMAND, true, false);
    }

    /// <summary>
    /// Applies the rewards from claimed mails: gear is converted first, then changed slots are
    /// applied, then gold and diamonds, and the claimed ids go to the view last.
    /// </summary>
    public void ResponseReceiveMail(MailReceiveResponseBody mailReceiveResponseBody)
    {
        List<string> receivedMailId = new List<string>();
        List<HeroGear> heroGears = new List<HeroGear>();

        // 편지에서 장비 받기 보상 정보 ( 변경된 장비, 마석 정보 ) 
        for (int i = 0; i < mailReceiveResponseBody.accountHeroGears.Length; i++)
        {
            // The gear list must be complete before the slot loop, since gear slots find their
            // HeroGear by AccountHeroGearId in this list.
            PDAccountHeroGearEx pdAccountHeroGear = mailReceiveResponseBody.accountHeroGears[i];
            HeroGear receivedAccountHeroGear = MakeHeroGear(pdAccountHeroGear);
            heroGears.Add(receivedAccountHeroGear);
        }

        for (int i = 0; i < mailReceiveResponseBody.changedInventorySlots.Length; i++)
        {
            PDInventorySlot inventorySlot = mailReceiveResponseBody.changedInventorySlots[i];

            if (inventorySlot.inventoryItemType == (int)InventoryItemType.None)
            {
                Config.instance.SelectedPlayCharacter.InventoryList.RemoveAll(a => a.SlotNo == inventorySlot.slotNo);
            }
            else if (inventorySlot.inventoryItemType == (int)InventoryItemType.HeroGear)
            {
                // The slot's account gear Guid is converted to a string to match the
                // AccountHeroGearId strings produced by MakeHeroGear.
                HeroGear receiveHeroGear = heroGears.Find(a => a.AccountHeroGearId == inventorySlot.eq_accountHeroGearId.ToString());
                InventorySlot receivedInventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == inventorySlot.slotNo);
                // Any local slot with the same number is removed first, so the new gear entry
                // replaces it rather than leaving two entries for one slot number.
                if (receivedInventorySlot != null)
                {
                    Config.instance.SelectedPlayCharacter.InventoryList.Remove(receivedInventorySlot);
                }
                receivedInventorySlot = new InventorySlot
                {
                    SlotNo = inventorySlot.slotNo,
                    SlotItemType = (int)InventoryItemType.HeroGear,
                    SlotItem = receiveHeroGear,
                    Count = 1
                };   
                Config.instance.SelectedPlayCharacter.InventoryList.Add(receivedInventorySlot);
                // Gear whose required level is at most the character's Level is also added to
                // GearInventorySlotList; higher-level gear only goes to the inventory.
                if (receiveHeroGear.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.Level)
                {
                    GearInventorySlotList.Add(receivedInventorySlot);
                }
            }
            else if (inventorySlot.inventoryItemType == (int)InventoryItemType.HeroItem)
            {
                InventorySlot receivedInventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == inventorySlot.slotNo);
                // As with gear, an existing slot is removed and rebuilt in full from the server
                // data rather than updated in place.
                if (receivedInventorySlot != null)
                {
                    Config.instance.SelectedPlayCharacter.InventoryList.Remove(receivedInventorySlot);
                }
                receivedInventorySlot = new InventorySlot
                {
                    SlotNo = inventorySlot.slotNo,
                    SlotItemType = inventorySlot.inventoryItemType,
                    SlotItem = new HeroItem
                    {
                        ItemId = inventorySlot.cm_itemId,
                        Owned = inventorySlot.cm_owned
                    },
                    Count = inventorySlot.cm_count
                };
                Config.instance.SelectedPlayCharacter.InventoryList.Add(receivedInventorySlot);
                // The cast holds because the slot was just built with a HeroItem; the item's type
                // then decides whether the slot joins MarbleInventorySlotList.
                var receivedItem = (HeroItem)receivedInventorySlot.SlotItem;
                if (IsItemUsePopup(receivedItem.Item.ItemType))
                    MarbleInventorySlotList.Add(receivedInventorySlot);

                // When the received item is the character's manual or automatic HP potion, the
                // potion slots are reset with the automatic id first and the manual id second.
                if ( receivedInventorySlot.SlotItemId == Config.instance.SelectedPlayCharacter.ManualHpPotionId || receivedInventorySlot.SlotItemId == Config.instance.SelectedPlayCharacter.AutomaticHpPotionId)
                {
                    _view.SetHpPotionSlot(Config.instance.SelectedPlayCharacter.AutomaticHpPotionId,Config.instance.SelectedPlayCharacter.ManualHpPotionId);
                }

                if(receivedItem.ItemId == 27001 || receivedItem.ItemId == 27002)
                {
                    _view.UpdateCharacterButton();
                }
            }
        }

        // Gold is replaced by the server total only when it is positive; a zero or negative value
        // leaves the previous amount untouched.
        if (mailReceiveResponseBody.ownGold > 0)
        {
            Config.instance.SelectedPlayCharacter.OwnGold = mailReceiveResponseBody.ownGold;
        }

        // Diamonds follow the same rule as gold: only a positive server value replaces OwnDia.
        if (mailReceiveResponseBody.owndia > 0)
        {
            Config.instance.SelectedPlayCharacter.OwnDia = mailReceiveResponseBody.owndia;
        }

        for (int i = 0; i < mailReceiveResponseBody.receiveMailIds.Length; i++)
        {
            // Claimed Guids are turned into strings so the view can match them against the string
            // ids kept in PostMail.
            receivedMailId.Add(mailReceiveResponseBody.receiveMailIds[i].ToString());
        }

        _view.UpdateMailReceived(receivedMailId.ToArray());
    }

    public void SendDeleteMail(string[] mailId)
    {
        // Parses every id up front like SendReceiveMail; an unparsable id throws and no delete
        // command is sent.
        System.Guid[] uMailId = new Guid[mailId.Length];

        for (int i = 0; i < uMailId.Length; i++)
        {
            uMailId[i] = new System.Guid(mailId[i]);
        }

        ClientCommon.CommandBody.MailDeleteCommandBody commandBody = new ClientCommon.CommandBody.MailDeleteCommandBody();

        commandBody.mailIds = uMailId;
        SendGenericCommand(commandBody, ClientCommon.ClientCommandName.C2S_MAIL_DELETE_COMMAND, true, false);
    }

    /// <summary>
    /// The reply carries no body here, so the view works out which mails to drop from its own
    /// state.
    /// </summary>
    public void ResponseDeleteMail()
    {
        _view.UpdateMailDeleted();
    }

    /// <summary>
    /// Events for any quest other than the current main quest are ignored; a match marks the
    /// objective done and redraws the quest display.
    /// </summary>
    public void EventMainQuestObjectiveCompleted(int nQuestId)
    {
        if (Config.instance.SelectedPlayCharacter.MainQuestId == nQuestId)
        {
            Config.instance.SelectedPlayCharacter.MainQuest.ObjectiveCompleted = true;
            _view.OnUpdateMainQuest();
        }
    }

    public void SendCompleteMainQuest()
    {
        // The view stores the battle power before the completion command goes out, while rewards
        // from the reply are not yet applied.
        _view.SaveCurrentBattlePower();
        Debug.Log("현재 메인 퀘스트 Id : " + Config.instance.SelectedPlayCharacter.MainQuestId);
        ClientCommon.CommandBody.CompleteMainQuestCommandBody commandBody = new ClientCommon.CommandBody.CompleteMainQuestCommandBody();
        // The command uses the character's current MainQuestId; the id stays the same until
        // ResponseCompleteMainQuest replaces or clears MainQuest.
        commandBody.mainQuestId = Config.instance.SelectedPlayCharacter.MainQuestId;
        SendGenericCommand(commandBody, ClientCommon.ClientCommandName.C2S_COMPLETE_MAIN_QUEST_COMMAND, true, false);
    }

    /// <summary>
    /// Wraps m_bChapterComplete, which ResponseCompleteMainQuest clears at its start and sets true
    /// only when the next main quest belongs to a different chapter.
    /// </summary>
    public bool ChapterComplete
    {
        get
        {
            return m_bChapterComplete;
        }
        set
        {
            m_bChapterComplete = value;
        }
    }

    /// <summary>
    /// Runs in a fixed order: reward gear, task unlocks, a no-reward toast, inventory, mount, pet,
    /// date, daily and suppression quests, the tracking event, and finally the chapter update and
    /// switch to the next quest.
    /// </summary>
    public void ResponseCompleteMainQuest(ClientCommon.CommandBody.CompleteMainQuestResponseBody response)
    {
        // Cleared first so the flag reports only the chapter change from this reply.
        m_bChapterComplete = false;

        List<HeroGear> receivedHeroGears = new List<HeroGear>();

        // Reward gear is converted before the slot loop, which looks each gear slot up in
        // receivedHeroGears by AccountHeroGearId.
        for (int i = 0; i < response.rewardGears.Length; i++)
        {
            PDAccountHeroGearEx pdAccountHeroGear = response.rewardGears[i];

            HeroGear receivedAccountHeroGear = MakeHeroGear(pdAccountHeroGear);
            receivedHeroGears.Add(receivedAccountHeroGear);
        }

        // Entries that already have an OpenDate are skipped; the rest open on the server date when
        // their menu activation requires the quest just completed, since MainQuestId still holds
        // that quest here.
        for (int i = 0; i < Config.instance.TaskEntryList.Count; i++)
        {
            if (Config.instance.TaskEntryList[i].OpenDate != null)
                continue;

            MenuActivation menuActivation = Config.instance.MenuActivationList.Find(a => a.ActivationNo == Config.instance.TaskEntryList[i].ActivationNo);
            if (menuActivation != null && menuActivation.RequiredMainQuestId == Config.instance.SelectedPlayCharacter.MainQuestId)
            {
                Config.instance.TaskEntryList[i].OpenDate = response.date;
            }
        }

        // If the reply brings neither slots nor a pet while the quest has a reward entry for its
        // own id, an error toast is shown; the slot loop below runs either way.
        if(response.changedInventorySlots.Length == 0 && response.rewardPet == null)
        {
            if(Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList.Find(a => a.MainQuestId == Config.instance.SelectedPlayCharacter.MainQuestId) != null)
            {
                _view.DisplayToastMessage(Config.instance.Dic["A07_TXT_122"], (int)MessageType.Error, ToastPosition.Center);
            }
        }
            for (int i = 0; i < response.changedInventorySlots.Length; i++)
            {
                PDInventorySlot inventorySlot = response.changedInventorySlots[i];
                if (inventorySlot.inventoryItemType == (int)InventoryItemType.None)
                {
                    Config.instance.SelectedPlayCharacter.InventoryList.RemoveAll(a => a.SlotNo == inventorySlot.slotNo);
                }
                else if (inventorySlot.inventoryItemType == (int)InventoryItemType.HeroGear)
                {
                    // Reward gear is added as a new one-count slot and announced with a top toast
                    // whose second format argument is always 1.
                    HeroGear receivedHeroGear = receivedHeroGears.Find(a => a.AccountHeroGearId == inventorySlot.eq_accountHeroGearId.ToString());
                    InventorySlot changedInventorySlot = new InventorySlot
                    {
                        SlotNo = inventorySlot.slotNo,
                        SlotItemType = (int)InventoryItemType.HeroGear,
                        SlotItem = receivedHeroGear,
                        Count = 1
                    };
                    Config.instance.SelectedPlayCharacter.InventoryList.Add(changedInventorySlot);
                    // The gear joins GearInventorySlotList when its required level is at most
                    // TotalLevel, whereas ResponseReceiveMail compares against Level.
                    if (receivedHeroGear.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel)
                    {
                        GearInventorySlotList.Add(changedInventorySlot);
                    }
                    _view.DisplayToastMessage(string.Format(Config.instance.Dic["A08_TXT_033"], receivedHeroGear.ItemName, 1), (int)MessageType.Message, ToastPosition.Top);
                }
                else if (inventorySlot.inventoryItemType == (int)InventoryItemType.HeroItem)
                {
                    // count is the gain shown in the toast: an existing slot going from 3 to 5
                    // gives 5 - 3 = 2, while a new slot gives its full cm_count.
                    int count = 0;
                    InventorySlot alreadyInventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == inventorySlot.slotNo);

                    if (alreadyInventorySlot != null)
                    {
                        count += (inventorySlot.cm_count - alreadyInventorySlot.Count);
                        alreadyInventorySlot.Count = inventorySlot.cm_count;
                    }
                    else
                    {
                        Debug.Log("ITEM : " + inventorySlot.cm_itemId + " COUNT:" + inventorySlot.cm_count);
                        alreadyInventorySlot = new InventorySlot
                        {
                            SlotNo = inventorySlot.slotNo,
                            SlotItemType = inventorySlot.inventoryItemType,
                            SlotItem = new HeroItem
                            {
                                ItemId = inventorySlot.cm_itemId,
                                Owned = inventorySlot.cm_owned
                            },
                            Count = inventorySlot.cm_count
                        };
                        Config.instance.SelectedPlayCharacter.InventoryList.Add(alreadyInventorySlot);
                        count += inventorySlot.cm_count;
                    }

                    // The item definition is looked up in Config.ItemList for its name in the
                    // toast and its type for the popup check below.
                    Item item = Config.instance.ItemList.Find(a => a.ItemId == inventorySlot.cm_itemId);
                    _view.DisplayToastMessage(string.Format(Config.instance.Dic["A08_TXT_034"], item.Name, count), (int)MessageType.Message, ToastPosition.Top);

                    // 도감처리가 여기서 됨.
                    if (inventorySlot.cm_itemId.ToString().Substring(0,2) == "13")
                    {
                        _view.Invoke("UpdateIllustButton", 5);
                    }

                    // Item types that IsItemUsePopup accepts queue the slot in
                    // MarbleInventorySlotList.
                    if (IsItemUsePopup(item.ItemType))
                    {
                        MarbleInventorySlotList.Add(alreadyInventorySlot);
                    }

                    if(item.ItemId == 27001 || item.ItemId== 27002)
                    {
                        _view.UpdateCharacterButton();
                    }
             
                }
            }
        // Mount tier, level and both experience values are replaced only when the reply reports a
        // tier above zero.
        if (response.mountTier > 0)
        {
            Config.instance.SelectedPlayCharacter.MountTierId = response.mountTier;
            Config.instance.SelectedPlayCharacter.MountTierExp = response.mountTierExp;
            Config.instance.SelectedPlayCharacter.MountLevel = response.mountLevel;
            Config.instance.SelectedPlayCharacter.MountLevelExp = response.mountLevelExp;
        }

        // A reward pet is applied only if its pet id exists in Config.PetList; otherwise it is
        // ignored.
        if (response.rewardPet != null && Config.instance.PetList.Find(p => p.PetId == response.rewardPet.petId) != null) //획득한 펫의 정보가 서버에게 왔을때.
        {
            // The HeroPet belongs to the selected character's account and takes its Guid as a
            // string plus the pet's level, owned flag and option values.
            HeroPet receivePet = new HeroPet(Config.instance.SelectedPlayCharacter.CharacterAccountId, response.rewardPet.accountHeroPetId.ToString(),
                response.rewardPet.petId, response.rewardPet.level, response.rewardPet.owned, response.rewardPet.optDodge, response.rewardPet.optDamageReflection,
                response.rewardPet.optHPAmp, response.rewardPet.optHpPerHit, response.rewardPet.optAddDamage, response.rewardPet.optDamageReduction, response.rewardPet.optMaxHP,
                response.rewardPet.optAccuracy, response.rewardPet.optPhysicalOffenseAmp, response.rewardPet.optMagicalOffenseAmp, response.rewardPet.optPhysicalDefenseAmp, response.rewardPet.optMagicalDefenseAmp);

            PetInventorySlot rewardPetInventorySlot = new PetInventorySlot(response.rewardPet.inventorySlotNo, receivePet);
            Config.instance.SelectedPlayCharacter.PetInventorySlotList.Add(rewardPetInventorySlot);

            // When no pet is equipped, the new pet's id is kept in m_sAccountHeroPetId and an
            // equip command is sent for it right away.
            if (Config.instance.SelectedPlayCharacter.EquippedPetList.Count <= 0)                               //획득한 펫이 장착한 펫이 없을때
            {
                m_sAccountHeroPetId = receivePet.AccountHeroPetId;
                SendEquipPet(receivePet.AccountHeroPetId);
            }
            
        }

        // The server date is stored before the quest updates, and the same date was used above for
        // task unlocks.
        Config.instance.SelectedPlayCharacter.Date = response.date;

        // A daily quest in the reply replaces the character's object entirely, including its
        // current round, which may be null.
        if (response.dailyQuest != null)
        {
            Debug.Log("dailyQuestdailyQuestdailyQuestdailyQuestdailyQuestdailyQuest");
            Config.instance.SelectedPlayCharacter.DailyQuest = new DailyQuest(response.dailyQuest.chapterId, response.dailyQuest.completed, response.dailyQuest.rewardId, response.dailyQuest.rewardItemGroupId);

            if (response.dailyQuest.currentRound == null)
            {
                Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound = null;
            }
            else
            {
                Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound = new DailyQuestRound(response.dailyQuest.currentRound.no, response.dailyQuest.currentRound.monsterId, response.dailyQuest.currentRound.monsterCount, response.dailyQuest.currentRound.monsterKillCount, response.dailyQuest.currentRound.rewardId, response.dailyQuest.currentRound.rewardItemGroupId, response.dailyQuest.currentRound.starGrade, response.dailyQuest.currentRound.isStarGradeUp);
            }
        }

        // The daily quest view is refreshed even when the reply had no daily quest, showing
        // whatever the character already held.
        _view.UpdateDailyQuest();

        // Handled like the daily quest: a new object is built, and its current round is either
        // cleared or rebuilt from the reply.
        if (response.suppressionQuest != null)
        {
            Config.instance.SelectedPlayCharacter.SuppressionQuest = new SuppressionQuest(response.suppressionQuest.chapterId, response.suppressionQuest.completed);

            if (response.suppressionQuest.currentRound == null)
            {
                Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound = null;
            }
            else
            {
                Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound = new SuppressionQuestRound(response.suppressionQuest.currentRound.no, response.suppressionQuest.currentRound.monsterId, response.suppressionQuest.currentRound.monsterCount, response.suppressionQuest.currentRound.monsterKillCount, response.suppressionQuest.currentRound.rewardId);
            }
        }


        // Called whether or not the reply included a suppression quest.
        _view.UpdateSupressionQuest();


        // The tracking event is named after the completed quest, for example "Qst_1203" for
        // MainQuestId 1203, sent with no extra data.
        Config.instance.SendTrackEvent("Qst_" + Config.instance.SelectedPlayCharacter.MainQuestId, null);

        // A null next quest ends the main quest line: the chapter's CompletedCount rises, the
        // chapter is recorded as completed, MainQuest is cleared, and SetQuest1 redraws the quest
        // area.
        if (response.nextMainQuest == null)
        {
            Chapter currentChapter = Config.instance.ChapterList.Find(a => a.ChapterId == Config.instance.SelectedPlayCharacter.MainQuest.ChapterId);
            currentChapter.CompletedCount++;

            // The previous last-completed chapter is saved before it is overwritten so the popup
            // check below can compare the two.
            int nLastCompletedMainChapterId = Config.instance.SelectedPlayCharacter.LastCompletedMainChapterId;
            Config.instance.SelectedPlayCharacter.UpdateChapter(Config.instance.SelectedPlayCharacter.MainQuest.ChapterId);
            Config.instance.SelectedPlayCharacter.LastCompletedMainChapterId = Config.instance.SelectedPlayCharacter.MainQuest.ChapterId;


            // MainQuest is null from here on, so currentChapter was looked up above while the
            // chapter id was still readable.
            Config.instance.SelectedPlayCharacter.MainQuest = null;



            // The chapter popup opens only when the completed chapter is higher than before; with
            // 3 stored and chapter 4 just finished, 4 > 3 opens it.
            if (Config.instance.SelectedPlayCharacter.LastCompletedMainChapterId > nLastCompletedMainChapterId)
            {
                _view.OpenChapterOpenPopup(currentChapter);
            }

            // This branch ends with SetQuest1 and does not call UpdateAccountHero or
            // UpdateCompleteMainQuest, which run only when a next quest exists.
            _view.SetQuest1();
        }
        else
        {
            // A next quest in the same chapter only raises that chapter's CompletedCount; a
            // different chapter sets m_bChapterComplete and records the finished chapter.
            if (Config.instance.SelectedPlayCharacter.MainQuest.ChapterId == response.nextMainQuest.mainChapterId)
            {
                Chapter currentChapter = Config.instance.ChapterList.Find(a => a.ChapterId == Config.instance.SelectedPlayCharacter.MainQuest.ChapterId);
                currentChapter.CompletedCount++;
            }
            else
            {
                Debug.Log("챕터 완료");
                m_bChapterComplete = true;

                int LastCompletedMainChapterId = Config.instance.SelectedPlayCharacter.LastCompletedMainChapterId;
                Config.instance.SelectedPlayCharacter.UpdateChapter(Config.instance.SelectedPlayCharacter.MainQuest.ChapterId);
                Config.instance.SelectedPlayCharacter.LastCompletedMainChapterId = Config.instance.SelectedPlayCharacter.MainQuest.ChapterId;




                // Chooses the last continent in list order whose entry requirement is below the
                // finished chapter; with requirements 0, 5 and 10 and chapter 7, it picks the one
                // requiring 5.
                Continent receiveContinent = Config.instance.ContinentList.FindLast(a => a.EnterRequiredMainChapterId < Config.instance.SelectedPlayCharacter.MainQuest.ChapterId);
                EssenceExchangeRound receiveEssenceExchangeRound = receiveContinent.GetCurrentEssenceExchangeRound();

                if(receiveEssenceExchangeRound == null)
                {
                    // When that continent has no current essence exchange round, round 1 is marked
                    // current; this expects a round 1 entry in its list.
                    receiveContinent.EssenceExchangeRoundList.Find(a => a.Round == 1).IsCurrent = true;
                }
            }

            // The finished quest is kept as PrevMainQuest just before MainQuest is replaced.
            Config.instance.SelectedPlayCharacter.PrevMainQuest = Config.instance.SelectedPlayCharacter.MainQuest;
            // The new quest starts with both completion flags false and zero progress; the name,
            // guide and dialogue keys are each passed twice, and position comes from the separate
            // x, y and z of targetPosition.
            Config.instance.SelectedPlayCharacter.MainQuest = new MainQuest(
                                response.nextMainQuest.id,
                                response.nextMainQuest.mainChapterId,
                                false,
                                false,
                                0,
                                response.nextMainQuest.nameKey,
                                response.nextMainQuest.nameKey,
                                response.nextMainQuest.targetGuideKey,
                                response.nextMainQuest.targetGuideKey,
                                response.nextMainQuest.completeGuideKey,
                                response.nextMainQuest.completeGuideKey,
                                response.nextMainQuest.npcId,
                                response.nextMainQuest.type,
                                response.nextMainQuest.itemId,
                                response.nextMainQuest.itemCount,
                                response.nextMainQuest.monsterId,
                                response.nextMainQuest.monsterCount,
                                response.nextMainQuest.completeNpcId,
                                response.nextMainQuest.completeDialogueKey,
                                response.nextMainQuest.completeDialogueKey,
                                response.nextMainQuest.exp,
                                response.nextMainQuest.gold,
                                response.nextMainQuest.targetContinentId,
                                response.nextMainQuest.targetPosition.x,
                                response.nextMainQuest.targetPosition.y,
                                response.nextMainQuest.targetPosition.z,
                                response.nextMainQuest.radius,
                                response.nextMainQuest.nextMainQuestId,
                                0,
                                response.nextMainQuest.requiredHeroLevel,
                                response.nextMainQuest.moveType
                                );

            // Dialogues are appended to the new quest's list, in server order.
            for (int i = 0; i < response.nextMainQuest.dialogues.Length; i++)
            {
                PDMainQuestDialogue dialogues = response.nextMainQuest.dialogues[i];
                Config.instance.SelectedPlayCharacter.MainQuest.MainQuestDialogueList.Add(new MainQuestDialogue(
                    dialogues.mainQuestId,
                    dialogues.id,
                    dialogues.npcId,
                    dialogues.dialogueKey,
                    dialogues.dialogueKey));
            }

            // Each reward gets a gear instance only when the server sends one; otherwise null is
            // passed to MainQuestReward.
            for (int i = 0; i < response.nextMainQuest.rewards.Length; i++)
            {
                PDMainQuestReward rewards = response.nextMainQuest.rewards[i];
                GearInstance receiveGearInstance = null; // 상점으로 이동 시 null exception 때문에 보강함.
                if (rewards.gearInstance != null)
                {
                    // The gear instance copies the base values and then adds one GearInstanceAttr
                    // per attribute, keeping type, id and value.
                    receiveGearInstance = new GearInstance(rewards.gearInstance.id, rewards.gearInstance.grade, rewards.gearInstance.owned, rewards.gearInstance.enchantLevel, rewards.gearInstance.elemental, rewards.gearInstance.elementalLevel, rewards.gearInstance.socketCount);
                    for (int j = 0; j < rewards.gearInstance.attributes.Length; j++)
                    {
                        receiveGearInstance.GearInstanceAttrList.Add(new GearInstanceAttr(rewards.gearInstance.attributes[j].type, rewards.gearInstance.attributes[j].id, rewards.gearInstance.attributes[j].value));
                    }
                }

                PetInstance receivePetInstance = null;
                if (rewards.petInstance != null)
                {
                    // Pet instance attributes are collected here, but MainQuestReward takes only
                    // the instance id, which is 0 when no pet instance is sent.
                    receivePetInstance = new PetInstance(rewards.petInstance.id, rewards.petInstance.level);
                    for (int j = 0; j < rewards.petInstance.attributes.Length; j++)
                    {
                        receivePetInstance.PetInstanceAttrList.Add(new PetInstanceAttr(rewards.petInstance.attributes[j].petInstanceId, rewards.petInstance.attributes[j].id, rewards.petInstance.attributes[j].value));
                    }
                }

                Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList.Add(new MainQuestReward(
                    rewards.mainQuestId,
                    rewards.id,
                    rewards.type,
                    rewards.gearId,
                    rewards.itemId,
                    rewards.count,
                    rewards.petId,
                    rewards.petInstance == null ? 0 : rewards.petInstance.id,
                    receiveGearInstance
                    ));
            }

            // Hero data is refreshed after the new quest is installed, then the view redraws the
            // quest and starts the main quest help message.
            UpdateAccountHero(response.accountHero);
            _view.UpdateCompleteMainQuest();

            _view.StartHelpMessage((int)HelpMessageType.MainQuest);
        }
    }

    /// <summary>
    /// Returns true for twelve item types, from HP potions through VIP cards, and false for any
    /// other value; the receive and quest-reward handlers use it to add slots to
    /// MarbleInventorySlotList.
    /// </summary>
    public bool IsItemUsePopup(int nItemType)
    {
        if (
            nItemType == (int)ItemType.HpPotion ||
            nItemType == (int)ItemType.TransfigurationMarble ||
            nItemType == (int)ItemType.PetSkillSlot ||
            nItemType == (int)ItemType.MonsterCardBox ||
            nItemType == (int)ItemType.MonsterCollectBook ||
            nItemType == (int)ItemType.MonsterCollectProve ||
            nItemType == (int)ItemType.PetSticker ||
            nItemType == (int)ItemType.Glider ||
            nItemType == (int)ItemType.GlyphSlot ||
            nItemType == (int)ItemType.Emoticon ||
            nItemType == (int)ItemType.EmoticonBox ||
            nItemType == (int)ItemType.VipCard)
        {
            return true;
        }

        return false;
    }
}
