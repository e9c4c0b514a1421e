/*
 * Builds the game-server request that creates a hero. The caller sets the token, character, face
 * and name properties. The base command then uses CreateResponse to get the reply object and
 * MakeRequestContent to get the JSON body.
 */
using UnityEngine;
using LitJson;


public class CreateAccountHeroGSCommand : GameServerCommand {

	public CreateAccountHeroGSCommand()
		: base("CreateAccountHero") {
	}

	public string GameAccessToken { get; set; }

    /// <summary>
    /// 캐릭터 ID
    /// </summary>
    public int CharacterId { get; set; }

    /// <summary>
    /// 캐릭터 Face ID
    /// </summary>
    public int FaceId { get; set; }

    /// <summary>
    /// 캐릭터 이름
    /// </summary>
    public string Name { get; set; }

    protected override GameServerResponse CreateResponse() {
		return new CreateAccountHeroGSResponse();
	}

	protected override JsonData MakeRequestContent() {
		JsonData requestContent = base.MakeRequestContent();
		requestContent["accessToken"] = this.GameAccessToken;
		// CharacterId goes out under the key heroId, so the wire name differs from the property
		// name.
		requestContent["heroId"] = this.CharacterId;
        requestContent["faceId"] = this.FaceId;
        requestContent["name"] = this.Name;
		return requestContent;
	}
}
