/// <summary>
/// Controller paired with SecretHiddenView. It runs the SecretChamberController constructor first,
/// including handler registration and the -1 floor check. It then repeats the location, dungeon
/// info and camera setup, and stores itself in its own Inst. On construction it also shows the
/// A28_TXT_134 toast and the SearchingSecretChamber state, which the base class shows only after a
/// secret explored event.
/// </summary>
public class SecretHiddenController : SecretChamberController
{
    private SecretHiddenView _view;

    private static SecretHiddenController _instance;

    public static SecretHiddenController Inst
    {
        get { return _instance; }
        set { _instance = value; }
    }

    public SecretHiddenController(View controlledView, byte subOperationCode = (byte)SubOperationCode.Join) : base(controlledView, subOperationCode)
    {
        _view = (SecretHiddenView)controlledView;
        _location = PlayerLocation.SecretChamber;
        ResetInstanceController();

        _instance = this;

        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.SecretChamber;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = (int)Main.dungeonId.Secret;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = Config.instance.SelectedPlayCharacter.Tradition;
        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;

        _view.FollowBackCamera(false);

        _view.gameUI.DisplayToastMessage(Config.instance.Dic["A28_TXT_134"], MessageType.SecretRoom, ToastPosition.Center);
        _view.gameUI.UpdateDungeonState((int)DungeonState.SearchingSecretChamber);
    }
}
