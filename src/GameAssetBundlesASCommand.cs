/// <summary>
/// Asks for the asset bundle list and the bundles' versions.
/// </summary>
public class GameAssetBundlesASCommand : AuthServerCommand
{
    public GameAssetBundlesASCommand()
        : base("GameAssetBundles")
    {
    }

    protected override AuthServerResponse CreateResponse()
    {
        return new GameAssetBundlesASResponse();
    }
}
