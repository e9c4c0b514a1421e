/*
 * Command-only body carrying an accessToken string; this file declares no response body.
 */
namespace ClientCommon.CommandBody
{
	public class LoginCommandBody : Body
	{
		public string accessToken;
	}
}
