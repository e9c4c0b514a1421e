using LitJson;

/// <summary>
/// Requests a hero's details from the game server, using the command name "AccountHeroPacketInfo".
/// </summary>
public class AccountHeroInfoGSCommand : GameServerCommand
{
    /// <summary>
    /// 생성자
    /// </summary>
    public AccountHeroInfoGSCommand()
        : base("AccountHeroPacketInfo")
    {
    }

    /// <summary>
    /// 게임 서버 접속인증코드
    /// </summary>
    public string GameAccessToken { get; set; }

    /// <summary>
    /// 캐릭터 아이디
    /// </summary>
    public int CharacterAccountId { get; set; }

    /// <summary>
    /// 응답을 생성함
    /// </summary>
    /// <returns></returns>
    protected override GameServerResponse CreateResponse()
    {
        return new AccountHeroInfoGSResponse();
    }

    /// <summary>
    /// 요청 내용을 만듦.
    /// </summary>
    /// <returns></returns>
    protected override JsonData MakeRequestContent()
    {
        // The fields from the base request content are kept, and the token and hero id are added
        // to them.
        JsonData data = base.MakeRequestContent();
        data["accessToken"] = GameAccessToken;
        // CharacterAccountId is sent under the key "accountHeroId".
        data["accountHeroId"] = CharacterAccountId;
        return data;
    }
}
