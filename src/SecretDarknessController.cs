/// <summary>
/// Controller paired with SecretDarknessView. It runs the whole SecretChamberController constructor
/// first, including handler registration and the -1 floor check. It then repeats the location,
/// instance reset, dungeon info and camera setup for its own view. It records itself in its own
/// static Inst; the base class's Inst also points at it.
/// </summary>
public class SecretDarknessController : SecretChamberController
{
    private SecretDarknessView _view;

    private static SecretDarknessController _instance;

    public static SecretDarknessController Inst
    {
        get { return _instance; }
        set { _instance = value; }
    }

    public SecretDarknessController( View controlledView, byte subOperationCode = (byte)SubOperationCode.Join ) : base( controlledView, subOperationCode )
    {
        _view = ( SecretDarknessView )controlledView;
        _location = PlayerLocation.SecretChamber;
        ResetInstanceController();

        _instance = this;

        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.SecretChamber;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = (int)Main.dungeonId.Secret;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = Config.instance.SelectedPlayCharacter.Tradition;
        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;

        _view.FollowBackCamera( false );
    }
}
