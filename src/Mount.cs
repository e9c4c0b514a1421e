/// <summary>
/// A mount bought from the store.
/// </summary>
public class Mount
{
	public string OrgName { get; set; }
}
