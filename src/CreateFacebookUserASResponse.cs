/*
 * Facebook variant of the user-creation reply, with all parsing inherited from
 * CreateUserASResponse.
 */
using LitJson;
using UnityEngine;


public class CreateFacebookUserASResponse : CreateUserASResponse {

	public CreateFacebookUserASResponse() {
	}

}
