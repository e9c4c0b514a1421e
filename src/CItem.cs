/// <summary>
/// Abstract base with only a protected empty constructor, so it can be created only as a subclass.
/// </summary>
public abstract class CItem {
    protected CItem()
    {

    }
}
