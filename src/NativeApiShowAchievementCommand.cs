/*
 * Defines the "ShowAchievement" command. The command adds no request fields, and its response runs
 * only the inherited body handling, exposing no data of its own.
 */
using LitJson;

public class ShowAchievementNACommand : NativeApiCommand {

    public ShowAchievementNACommand() : base("ShowAchievement") {
    }

    //===========================================================

    protected override NativeApiResponse CreateResponse() {
        return new ShowAchievementNAResponse();
    }
}

//=============================================================================

public class ShowAchievementNAResponse : NativeApiResponse {

    public ShowAchievementNAResponse() {
    }

    //===========================================================

    protected override void HandleBody() {
        base.HandleBody();
    }
}
