/*
 * Sets up the town scene. The Town view creates its TownController in Awake, and in Start
 * registers it with the game UI and shows the town menus and quest info. When the controller is
 * built it becomes the static instance and registers the portal, revival and statue-change
 * handlers. It then reads the selected character's saved location, dungeon id and HP to choose a
 * server command: town revival, portal entry, teleport or return to the previous place. After that
 * it marks the character as in town. Arena and guild battlefield winner statues are built from
 * server data, cached in Config and rebuilt whenever a change event arrives.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ClientCommon.PacketData;
using System.Collections.Generic;

public class Town : InGame {

    private TownController _controller;

    /// <summary>
    /// The setter casts with as, so assigning a controller that is not a TownController leaves
    /// _controller null.
    /// </summary>
    public override IViewController Controller { get { return _controller; } protected set { _controller = value as TownController; } }

    /// <summary>
    /// Awake runs before Start, so the controller already exists when Start passes it to the game
    /// UI.
    /// </summary>
    public void Awake() {
        this.Controller = new TownController(this);
    }

    protected override void Start() {
        base.Start();

        // Registering here depends on Awake having set _controller; without it the UI would get
        // null.
        this.gameUI.RegisterHandlers(_controller);
        this.gameUI.ShowRightBottomTownMenu(true);
        this._gameUI.ShowLeftTopMenu(true);
        this.gameUI.ShowRightTopMenu(true);
        this.gameUI.ShowQuestInfo(true);
    }

    public override void PlayStartBGM() {
        base.PlayStartBGM();
        this.PlayBGM("BGM_S_Town");
    }

}


public class TownController : InGameController {

    private Town _view;

    private static TownController _instance;
    /// <summary>
    /// Each constructor call overwrites this, so Inst always points at the most recently built
    /// controller.
    /// </summary>
    public static TownController Inst { get { return _instance; } set { _instance = value; } }

    public TownController(View controlledView, byte subOperationCode = 1) : base(controlledView, subOperationCode) {
        //단일 콘트롤러구조에선 꼭 필요.
        ResetInstanceController();
        _instance = this;
        _view = (Town)controlledView;

        _location = PlayerLocation.Town;

        OperationHandlers.Add(OperationCode.EnterPortal, new EnterPortalHandler(this));
        OperationHandlers.Add(OperationCode.TownRevival, new TownRevivalHandler(this));
        // event handler ------------------------------
        /* 아레나 동상 변경 이벤트 핸들러 */
        EventSubCodeHandlers.Add(ServerEventName.ArenaStatueChangeEvent, new ArenaStatueChangeEventHandler(this));
        EventSubCodeHandlers.Add(ServerEventName.GuildBattlefieldStatueChangeEvent, new GuildBattlefieldStatueChangeEventHandler(this));

        // Only a character whose saved location is not Town needs a server command; one already in
        // town goes straight to the reset at the end.
        if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.Town) { // town 아니라면 (어딘가 다른 던전이면)
            // A dungeon id of 0 means no dungeon is recorded: a dead character (HP 0) is revived
            // in town, and a living one arrives by portal or teleport.
            if (Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId == 0) { // 턴제 등의 이동상황?
                if(Config.instance.SelectedPlayCharacter.Hp == 0) {
                    SendTownRevivalCommand();
                } else {
                    // The outer check already rules out Town, so only Region passes here; a region
                    // arrival with no pending teleport enters the town by portal.
                    if(Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Town || Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Region) {
                        // portal
                        if (!Config.instance.SelectedPlayCharacter.Teleport) {
                            // This must run before the reset at the end of the constructor,
                            // because it reads the continent id from DungeonDifficultyLevel.
                            SendEnterTownByPortal();
                        }
                    }
                        
                    // A pending teleport takes the place of portal entry and sends the saved
                    // continent id, position and Y rotation.
                    if( Config.instance.SelectedPlayCharacter.Teleport) {
                        // teleport
                        var character = Config.instance.SelectedPlayCharacter;
                        SendTeleportOther(character.TeleportContinentID, character.TeleportPosition, character.TeleportRotationY);
                    }
                }
            } else { // in dungeon
                if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.Town && Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.Region) {
                    // A dead character is revived in town unless it died in one of the four PvP
                    // locations listed; those, and any living character, are sent back through
                    // SendEnterPrevPlaceCommand.
                    if (Config.instance.SelectedPlayCharacter.Hp == 0 && 
                        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.FieldOfHonor && 
                        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.Arena &&
                        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.TeamBattleField &&
                        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.GuildBattleField) {
                        SendTownRevivalCommand();
                    } else {
                        SendEnterPrevPlaceCommand();
                    }
                }
            }
        }
        // The location, dungeon id and difficulty are cleared only after the commands above are
        // sent, so the character is recorded as in town with no dungeon.
        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.Town;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 0;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = 0;

    }

    /// <summary>
    /// Sends a logout command with an empty body.
    /// </summary>
    public void SendExitTown() {
        HeroLogoutCommandBody body = new HeroLogoutCommandBody();
        SendGenericCommand(body, ClientCommandName.HeroLogout);
    }

    public void SendEnterTownByPortal() {
        EnterPortalCommandBody body = new EnterPortalCommandBody();
        int portalId = -1;
        // The continent id comes from DungeonDifficultyLevel, and continent 0 is used as the
        // town's continent two lines down.
        int continentId = Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel;
        // The continent must be present in ContinentList, since its PortalList is read on the next
        // line.
        Continent continent = Config.instance.ContinentList.Find(a => a.ContinentId == continentId);
        List<Portal> region_portalList = continent.PortalList;
        List<Portal> town_portalList = Config.instance.ContinentList.Find(a => a.ContinentId == 0).PortalList;
        // Picks the first region portal whose LinkedPotalId equals some town PotalId. For example,
        // with region portals {id 5 linked 1, id 6 linked 2} and a town portal with id 2, the pair
        // at i=0 finds no match and the pair at i=1 matches, so portalId becomes 6.
        for (int i = 0; i < region_portalList.Count; i++) {
            for (int j = 0; j < town_portalList.Count; j++) {
                if (region_portalList[i].LinkedPotalId == town_portalList[j].PotalId) {
                    portalId = region_portalList[i].PotalId;
                    break;
                }
            }
            // The inner break leaves only the inner loop; this check also stops the outer loop, so
            // the earliest match wins. If nothing matches, -1 is sent.
            if (portalId != -1) {break;}
        }
        body.portalId = portalId;
        Debug.Log("PortalId :: " + portalId);
        SendGenericCommand(body, ClientCommandName.EnterPortal);
    }

    /// <summary>
    /// Sends an empty revival request; TownRevivalHandler handles the reply by rebuilding both
    /// statues and the players.
    /// </summary>
    public void SendTownRevivalCommand() {
        TownRevivalCommandBody body = new TownRevivalCommandBody();
        SendGenericCommand(body, ClientCommandName.TownRevival);
    }

    /// <summary>
    /// ExitTownHandler calls this when the exit response arrives.
    /// </summary>
    public void ExitTownEvent() {
        Debug.Log("Exit Town :: ");
        ResetObjects();
    }

    public void ReceiveArenaStatueChange(SEBArenaStatueChangeEventBody body) {
        GameObject arenaStatue = null;
        // The lookup uses the name CreateArenaStatue gives its object, so the old statue is
        // removed before a new one is built. If body.statue is null, the old one is removed and
        // none replaces it.
        if ((arenaStatue = GameObject.Find("ArenaStatue")) != null) {
            GameObject.Destroy(arenaStatue);
        }
        CreateArenaStatue(body.statue);
    }

    /* 길드 배틀필드 동상 변경 이벤트를 받은 후 처리. */
    public void ReceiveGuildBattlefieldStatueChange(SEBGuildBattlefieldStatueChangeEventBody body) {
        // Looks up the name CreateGuildBattlefieldStatue assigns, so the previous guild statue is
        // removed before it is rebuilt.
        GameObject battlefieldStatue = null;
        if((battlefieldStatue = GameObject.Find("GuildBattlefieldStatue")) != null) {
            GameObject.Destroy(battlefieldStatue);
        }
        CreateGuildBattlefieldStatue(body.statue);
    }

    public void CreateArenaStatue(PDArenaStatue arenaStatue) {
        Debug.Log("arenaStatue :: " + arenaStatue);
        if (arenaStatue == null) { return; }
        // Config keeps a single ArenaStatue, created on the first call and updated in place on
        // later calls.
        if (Config.instance.ArenaStatue == null) {
            Config.instance.ArenaStatue = new ArenaStatue(arenaStatue);
        } else {
            Config.instance.ArenaStatue.Update(arenaStatue);
        }
        // The resource path is the prefix followed by the hero id, so hero id 3 gives
        // "Avatar/Player13".
        GameObject go = Resources.Load("Avatar/Player1" + arenaStatue.heroId) as GameObject;
        GameObject platform = GameObject.Find("PvpWinnerPlatform");
        Vector3 position = new Vector3(-11.8f, 3.21f, 15.78f);
        Vector3 scale = Vector3.one * 1.5f;
        // Only the platform's rotation is kept, because the position is overwritten with a fixed
        // point just after.
        GameObject statue = GameObject.Instantiate(go, platform.transform.position, platform.transform.rotation) as GameObject;
        // The copy keeps the avatar model but loses pathing, the CPlayerObject component and its
        // tag.
        statue.GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
        statue.transform.position = position;
        statue.transform.localScale = scale;
        statue.name = "ArenaStatue";
        statue.tag = "Untagged";
        GameObject.Destroy(statue.GetComponent<CPlayerObject>());
        SwitchEquipment switchScript = statue.GetComponent<SwitchEquipment>();
        // Each statue gear is copied into a PDAccountHeroGear: gear id, slot id as
        // equippedGearSlotId, and enchant level. These feed the SwitchEquipment calls below.
        PDAccountHeroGear[] equipment = new PDAccountHeroGear[arenaStatue.equippedGears.Length];
        for (int i = 0; i < arenaStatue.equippedGears.Length; i++) {
            PDAccountHeroGear gear = new PDAccountHeroGear();
            gear.gearId = arenaStatue.equippedGears[i].gearId;
            gear.equippedGearSlotId = arenaStatue.equippedGears[i].slotId;
            gear.enchantLevel = arenaStatue.equippedGears[i].enchantLevel;
            equipment[i] = gear;
        }
        switchScript.SetBroom(false, arenaStatue.mountTier);
        // With a costume set and visible, only the character index, weapon and costume are
        // applied. Otherwise the model is initialised with all gear, any costume is removed, and
        // each gear is applied by slot.
        if (arenaStatue.costumeId > 0 && arenaStatue.costumeVisible) {

            switchScript.SetCharacterIdx(arenaStatue.heroId);
            ChangeWeapon(switchScript, equipment);
            switchScript.SetCostume(arenaStatue.costumeId);
        } else {
            switchScript.Init(arenaStatue.heroId, equipment);
            switchScript.RemoveCostume();
            for (int i = 0; i < arenaStatue.equippedGears.Length; i++) {
                switchScript.ChangeEquipment(arenaStatue.equippedGears[i].slotId, arenaStatue.equippedGears[i].gearId, arenaStatue.equippedGears[i].enchantLevel);
            }
        }

        statue.layer = LayerMask.NameToLayer("MapObject");
    }

    /* 길드 배틀필드 동상 생성 */
    public void CreateGuildBattlefieldStatue(PDGuildBattlefieldStatue guildbattlefieldStatue) {
        // Follows the same steps as CreateArenaStatue, but uses the guild platform, its own fixed
        // position, the GuildBattlefieldStatue name and Config.GuildBattlefieldStatue.
        Debug.Log("battlefieldStatue :: " + guildbattlefieldStatue);
        if (guildbattlefieldStatue == null) { return; }
        // Config keeps one guild statue, created on the first call and updated on later ones.
        if (Config.instance.GuildBattlefieldStatue == null) {
            Config.instance.GuildBattlefieldStatue = new GuildBattlefieldStatue(guildbattlefieldStatue);
        } else {
            Config.instance.GuildBattlefieldStatue.Update(guildbattlefieldStatue);
        }
        GameObject go = Resources.Load("Avatar/Player1" + guildbattlefieldStatue.heroId) as GameObject;
        GameObject platform = GameObject.Find("PvpWinnerPlatform_Guild");
        Vector3 position = new Vector3(-17.53f, 4.01f, 8.63f);
        Vector3 scale = Vector3.one * 1.5f;
        GameObject statue = GameObject.Instantiate(go, platform.transform.position, platform.transform.rotation) as GameObject;
        statue.GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
        statue.transform.position = position;
        statue.transform.localScale = scale;
        statue.name = "GuildBattlefieldStatue";
        statue.tag = "Untagged";
        GameObject.Destroy(statue.GetComponent<CPlayerObject>());
        SwitchEquipment switchScript = statue.GetComponent<SwitchEquipment>();
        PDAccountHeroGear[] equipment = new PDAccountHeroGear[guildbattlefieldStatue.equippedGears.Length];
        for (int i = 0; i < guildbattlefieldStatue.equippedGears.Length; i++) {
            PDAccountHeroGear gear = new PDAccountHeroGear();
            gear.gearId = guildbattlefieldStatue.equippedGears[i].gearId;
            gear.equippedGearSlotId = guildbattlefieldStatue.equippedGears[i].slotId;
            gear.enchantLevel = guildbattlefieldStatue.equippedGears[i].enchantLevel;
            equipment[i] = gear;
        }
        switchScript.SetBroom(false, guildbattlefieldStatue.mountTier);
        if (guildbattlefieldStatue.costumeId > 0 && guildbattlefieldStatue.costumeVisible) {

            switchScript.SetCharacterIdx(guildbattlefieldStatue.heroId);
            ChangeWeapon(switchScript, equipment);
            switchScript.SetCostume(guildbattlefieldStatue.costumeId);
        } else {
            switchScript.Init(guildbattlefieldStatue.heroId, equipment);
            switchScript.RemoveCostume();
            for (int i = 0; i < guildbattlefieldStatue.equippedGears.Length; i++) {
                switchScript.ChangeEquipment(guildbattlefieldStatue.equippedGears[i].slotId, guildbattlefieldStatue.equippedGears[i].gearId, guildbattlefieldStatue.equippedGears[i].enchantLevel);
            }
        }

        statue.layer = LayerMask.NameToLayer("MapObject");
    }
}
