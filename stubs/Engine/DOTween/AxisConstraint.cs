// Stand-in for the DOTween plug-in's DG.Tweening.AxisConstraint: the one axis a vector tween moves.
namespace DG.Tweening
{
	public enum AxisConstraint
	{
		None,
		Y
	}
}
