/// <summary>
/// Controller paired with SecretIceView. After the SecretChamberController constructor has
/// registered handlers and read the saved floor, it reapplies the secret chamber location, instance
/// reset, dungeon info and camera setting. It publishes itself through its own static Inst, and the
/// base Inst points to it as well.
/// </summary>
public class SecretIceController : SecretChamberController
{
    private SecretIceView _view;

    private static SecretIceController _instance;

    public static SecretIceController Inst
    {
        get { return _instance; }
        set { _instance = value; }
    }

    public SecretIceController(View controlledView, byte subOperationCode = (byte)SubOperationCode.Join) : base(controlledView, subOperationCode)
    {
        _view = (SecretIceView)controlledView;
        _location = PlayerLocation.SecretChamber;
        ResetInstanceController();

        _instance = this;

        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.SecretChamber;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = (int)Main.dungeonId.Secret;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = Config.instance.SelectedPlayCharacter.Tradition;
        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;

        _view.FollowBackCamera(false);
    }
}
