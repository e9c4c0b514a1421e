/// <summary>
/// A face a hero can be made with.
/// </summary>
public class Face
{
	public int FaceId { get; set; }
	public string Name { get; set; }
	public string NameKey { get; set; }
}
