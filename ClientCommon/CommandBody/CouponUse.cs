/*
 * Command body carrying a single coupon id string.
 */
namespace ClientCommon.CommandBody
{
	public class CouponUseCommandBody : Body
	{
		public string couponId;
	}
}
