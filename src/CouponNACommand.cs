/// <summary>
/// Builds the native "Coupon" request, sending the coupon number set by the caller under the
/// "couponNumber" key; the reply is a CouponNAResponse.
/// </summary>
public class CouponNACommand : NativeApiCommand
{
    private string m_sCouponNumber;

    public CouponNACommand()
        : base("Coupon")
    {
    }

    public string couponNumber
    {
        get { return m_sCouponNumber; }
        set { m_sCouponNumber = value; }
    }

    protected override NativeApiResponse CreateResponse()
    {
        return new CouponNAResponse();
    }

    protected override LitJson.JsonData MakeRequestContent()
    {
        LitJson.JsonData joContent = base.MakeRequestContent();
        // The value is read when the request is built, so couponNumber must be set before then.
        joContent["couponNumber"] = m_sCouponNumber;

        return joContent;
    }
}
