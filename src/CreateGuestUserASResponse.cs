using LitJson;
using UnityEngine;


/// <summary>
/// Guest 사용자 생성 AS 응답.
/// </summary>
public class CreateGuestUserASResponse : CreateUserASResponse {

	/// <summary>
	/// 생성자.
	/// </summary>
	public CreateGuestUserASResponse() {
	}

}
