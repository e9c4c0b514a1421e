using UnityEngine;
using LitJson;

public class DeleteAccountHeroGSResponse : GameServerResponse{

	public DeleteAccountHeroGSResponse() {
	}

	/// <summary>
    /// 삭제된 캐릭터의 계정 내 고유 ID
    /// accessToken으로 판단될 영웅의 계정 내 ID 합니다.
    /// 클라이언트 사이드에서는 존재하지 않는 계정에 대한 에러 발생 가능성이 존재하지만,
    /// 응답결과 처리시 결과만 분기할 뿐, 특수한 에러는 처리하지 않습니다.
    /// </summary>
    public int CharacterAccountId { get; private set; }

	protected override void HandleBody() {
		base.HandleBody();

		m_nResult = LitJsonUtil.GetIntProperty(m_joContent, "result");
        // Read whatever the result is. Only the result code tells whether a hero was deleted.
        CharacterAccountId = LitJsonUtil.GetIntProperty(m_joContent, "deletedAccountHeroId");
    }
}
