/// <summary>
/// Photon channels the client sends on.
/// </summary>
public enum Channel : byte
{
    Base = 0,
}
