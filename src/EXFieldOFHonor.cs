using ClientCommon.PacketData;

/// <summary>
/// The two heroes of the current field of honor duel.
/// </summary>
public class EXFieldOFHonor
{
	public PDAccountHero MyAccountHero { get; set; }
	public PDAccountHero TargetAccountHero { get; set; }
}
