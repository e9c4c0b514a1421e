/// <summary>
/// The in-app billing stores; a store's type is the platform id it sells on.
/// </summary>
public static class InAppBillingManager
{
	public enum StoreType
	{
		eAPPLE = EnPlatformID.IOS,
	}
}
