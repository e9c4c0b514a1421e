/*
 * The withdrawal check exchanges empty request and reply bodies.
 */
namespace ClientCommon.CommandBody
{
	public class UserWithdrawalCheckCommandBody : Body
	{
	}

	public class UserWithdrawalCheckResponseBody : Body
	{
	}
}
