/// <summary>
/// Reply to a coupon request; it reads no fields of its own.
/// </summary>
public class CouponNAResponse : NativeApiResponse
{
    public CouponNAResponse()
    {        
    }

    protected override void HandleBody()
    {
        base.HandleBody();
    }
}
