/// <summary>
/// Sub-operation codes a view's controller is made with.
/// </summary>
public enum SubOperationCode : byte
{
    Join = 1,
}
