/*
 * User withdraw exchanges empty request and reply bodies.
 */
namespace ClientCommon.CommandBody
{
	public class UserWithdrawCommandBody : Body
	{
	}

	public class UserWithdrawResponseBody : Body
	{
	}
}
