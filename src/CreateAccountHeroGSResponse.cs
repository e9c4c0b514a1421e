/*
 * Reads the hero-creation reply. After the base parses the body, the result code is stored in
 * m_nResult, and only when it is 0 is the accountHero object turned into a Character.
 */
using LitJson;
using UnityEngine;


public class CreateAccountHeroGSResponse : GameServerResponse {

	public CreateAccountHeroGSResponse() {
	}

    /// <summary>
    /// 생성된 캐릭터를 나타냅니다. (명령 결과가 0일 때만 유효합니다.)
    /// </summary>
	public Character Character { get; private set; }
    
    protected override void HandleBody() {
		base.HandleBody();

		m_nResult = LitJsonUtil.GetIntProperty(m_joContent, "result");

		if(m_nResult == 0) {
			JsonData accountHero = m_joContent["accountHero"];
			// The six values are passed by position, so their order must match the Character
			// constructor's parameters.
			this.Character	= new Character(
								LitJsonUtil.GetIntProperty(accountHero, "accountHeroId"),
								LitJsonUtil.GetIntProperty(accountHero, "heroId"),
								LitJsonUtil.GetIntProperty(accountHero, "faceId"), 
								LitJsonUtil.GetStringProperty(accountHero, "name"),
								LitJsonUtil.GetIntProperty(accountHero, "tradition"),
	                        	LitJsonUtil.GetIntProperty(accountHero, "level"));
		}
	}
}
