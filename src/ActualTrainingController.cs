/*
 * Runs the actual-training scene. The constructor registers the enter and exit operation handlers
 * and the date-change and exit event handlers. It marks the character as inside the training,
 * using the character's Tradition as the difficulty level, and sends the enter request. Responses
 * and events keep the turn, remaining time and date in Config.instance.ActualTraining in step with
 * the server and refresh the remaining-time display. Both the exit response and the exit event
 * load the town or a region scene; the exit event also zeroes the remaining time, so the next
 * entry asks for the following turn.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;


public class ActualTrainingController : InGameController
{
    ActualTrainingView _view;


    private static ActualTrainingController _instance;

    public ActualTrainingController(View controlledView, byte subOperationCode = 1)
        : base(controlledView, subOperationCode)
    {
        this._view = (ActualTrainingView)controlledView;

        this._location = PlayerLocation.ActualTraining;

        // ResetInstanceController runs before _instance is reassigned to this controller.
        ResetInstanceController();
        _instance = this;

        this.OperationHandlers.Add((short)ClientCommandName.ACTUAL_TRAINING_ENTER, new ActualTrainingEnterHandler(this));
        this.OperationHandlers.Add((short)ClientCommandName.ACTUAL_TRAINING_EXIT, new ActualTrainingExitHandler(this));
        this.OperationHandlers.Add((short)ClientCommandName.IN_GAME_SET_MONSTER_OWNERSHIP, new SetMonsterOwnershipHandler(this));

        this.EventSubCodeHandlers.Add((short)ClientCommon.ServerEventSubCode.ACTUAL_TRAINING_DATE_CHANGE, new ActualTrainingDateChange(this));
        this.EventSubCodeHandlers.Add((short)ClientCommon.ServerEventSubCode.ACTUAL_TRAINING_EXIT, new ActualTrainingExitEventHandler(this));

        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.ActualTraining;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
        // The difficulty level is taken from the character's Tradition value rather than being
        // fixed.
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = Config.instance.SelectedPlayCharacter.Tradition;
        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;

        _view.FollowBackCamera(false);
        SendActualTrainingEnter();
    }

    public static ActualTrainingController Inst
    {
        get
        {
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    private void SendActualTrainingEnter()
    {
        ActualTrainingEnterCommandBody body = new ActualTrainingEnterCommandBody();

        // Zero remaining time asks for the next turn; otherwise the current turn is entered again.
        // For example, turn 4 with RemainTime 0 sends 5, and turn 4 with 30 left sends 4.
        if (Config.instance.ActualTraining.RemainTime == 0)
        { // 실전 수련 클리어 후 다음 실전 수련에서의 턴 수
            body.turn = Config.instance.ActualTraining.ActualTrainingTurn + 1;
        }
        else
        {
            body.turn = Config.instance.ActualTraining.ActualTrainingTurn;
        }

        this.SendGenericCommand(body, ClientCommandName.ACTUAL_TRAINING_ENTER, true, false);
    }

    public void SendActualTrainingExit()
    {
        ActualTrainingExitCommandBody body = new ActualTrainingExitCommandBody();
        this.SendGenericCommand(body, ClientCommandName.ACTUAL_TRAINING_EXIT, true, false);
    }

    public void ReceiveAcutalTrainingEnter(ActualTrainingEnterResponseBody body)
    {
        // Server values overwrite the local turn, diamonds, date and remaining time before the
        // players, monsters and drop objects are entered.
        Config.instance.ActualTraining.ActualTrainingTurn = body.turn;
        Config.instance.SelectedPlayCharacter.Dia = body.dia;
        // .Date keeps only the calendar day and drops the time of day.
        Config.instance.ActualTraining.Date = body.date.Date;
        Config.instance.ActualTraining.SetRemainTime(body.remainingTime);

        this.ReceiveEnterPlayer(body.myAccountHero, body.accountHeroes, body.monsters, body.dropObjects);



        this._view.gameUI.UpdateRemainDungeonTime(body.remainingTime, body.turn, body.date.Date);
    }

    public void ReceiveActualTrainingExit(ActualTrainingExitResponseBody body)
    {
        Config.instance.SelectedPlayCharacter.Hp = body.hp;
        Config.instance.SelectedPlayCharacter.HpBar = body.hp;

        // Storing the server's remaining time and turn here decides whether the next enter request
        // repeats this turn or moves to the next one.
        Config.instance.ActualTraining.SetRemainTime(body.remainingTime);
        Config.instance.ActualTraining.ActualTrainingTurn = body.turn;
        Config.instance.ActualTraining.Date = body.date.Date;

        string scene = "";
        string region = "";
        // Continent id 0 loads the town scene. Any other id gives a two-digit region scene name,
        // for example 1 gives "Region_01".
        if (body.continentId == 0)
        {
            scene = "Town";
            region = "Town";
        }
        else
        {
            scene = "Region_" + body.continentId.ToString("0#");
            region = "Region";
        }

        this._view.gameUI.StartCoroutine("LoadScene", scene);
    }

    public void ReceiveActualTrainingDateChangeEvent(SEBActualTrainingDateChangeEventBody body)
    {
        // Only refreshes the display. The stored turn, date and remaining time are not changed by
        // this event.
        this._view.gameUI.UpdateRemainDungeonTime(body.remainingTime, body.turn, body.date.Date);
    }


    public void ReceiveActualTrainingExitEvent(SEBActualTrainingExitEventBody body)
    {
        // Forcing the remaining time to 0 makes the next SendActualTrainingEnter request turn + 1.
        Config.instance.ActualTraining.SetRemainTime(0);

        string scene = "";
        string region = "";
        if (body.continentId == 0)
        {
            scene = "Town";
            region = "Town";
        }
        else
        {
            scene = "Region_" + body.continentId.ToString("0#");
            region = "Region";
        }

        this._view.gameUI.StartCoroutine("LoadScene", scene);
    }
}
