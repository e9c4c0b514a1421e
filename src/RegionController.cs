/*
 * Controls the region scene. Constructing it makes it the current RegionController, marks the
 * location as Region, and clears the other location controllers' instances. It also registers the
 * monster-ownership and portal-enter operation handlers. Based on where the selected character was
 * saved, it then sends a portal-enter, previous-place or teleport command, and afterwards records
 * the character as being in the Region with dungeon values reset to 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientCommon;

public class RegionController : InGameController
{
    #region CONFIGURATION
    Region _view;
    /// <summary>
    /// Set by each new RegionController, so the static always refers to the most recently
    /// constructed one.
    /// </summary>
    static RegionController _instance;

    #endregion

    #region PROPERTIES
    public static RegionController Inst
	{
		get { 
			return _instance; 
		}
		set { 
			_instance = value; 
		}
	}
    #endregion

    #region METHODS
    public RegionController(View controlledView, byte subOperationCode = 1) : base(controlledView, subOperationCode)
    {
        _view = (Region)controlledView;
        _location = PlayerLocation.Region;
        _instance = this;

        TownController.Inst = null;
        DungeonController.Inst = null;
        GoldDungeonController.Inst = null;
        ExpDungeonController.Inst = null;

		// Register operation handlers.
		OperationHandlers.Add((short)ClientCommandName.TownSetMonsterOwnershipCommand, new SetMonsterOwnershipHandler(this));
		OperationHandlers.Add((short)ClientCommandName.TownPortalEnterCommand, new EnterRegionPortalHandler(this));

        // No command is sent when the saved location is None.
        if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.None) {
            // A Town or Region location without a pending teleport means the character arrived
            // through a portal.
            if((
                Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Town
              || Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Region)
            && !Config.instance.SelectedPlayCharacter.Teleport) {
                SendHeroPortalEnterCommand();
            } else {
                // Any other saved location re-enters that previous place. A Town or Region
                // location with a pending teleport teleports to the stored continent, position and
                // rotation.
                if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.Town
                &&  Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.Region) {
                    SendEnterPrevPlaceCommand();
                } else if(Config.instance.SelectedPlayCharacter.Teleport) {
                    Character personData = Config.instance.SelectedPlayCharacter;
                    SendTeleportOther(personData.TeleportContinentID, personData.TeleportPosition, personData.TeleportRotationY);
                }
            }
        }
		// This runs after the command is chosen, so the choice above still sees the previous
		// location.
		Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.Region;
		Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 0;
		Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = 0;
    }
    #endregion

    void SendHeroPortalEnterCommand()
    {
        // 포탈에 의해 마을에 생성되었을 경우
        ClientCommon.CommandBody.EnterPortalCommandBody body = new ClientCommon.CommandBody.EnterPortalCommandBody();

        // These portals belong to the character's stored continent, while regionPortals belong to
        // the continent named in this scene.
        List<Portal> townPortals = Config.instance.ContinentList.Find(a => a.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId).PortalList;
        Continent continentData = Config.instance.ContinentList.Find(a => a.ContinentId == int.Parse(_view.gameObject.scene.name.Split('_')[1]));
        List<Portal> regionPortals = continentData.PortalList;

        // The value stays -1 if no portal links the two continents, and -1 is still sent.
        body.portalId = -1;
        
        for (int idx1 = 0; idx1 < townPortals.Count; idx1++) {
            for (int idx2 = 0; idx2 < regionPortals.Count; idx2++) {
                // The first portal whose LinkedPotalId matches a region portal wins. The check
                // after the inner loop ends the outer loop as well.
                if (townPortals[idx1].LinkedPotalId == regionPortals[idx2].PotalId) {
                    body.portalId = townPortals[idx1].PotalId;
                    break;
                }
            }
            if (body.portalId != -1) {
                break;
            }
        }
        Debug.Log("SendHeroPortalEnterCommand :: " + body.portalId);

        SendGenericCommand(body, ClientCommon.ClientCommandName.TownPortalEnterCommand);
    }
}
