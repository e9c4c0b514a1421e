// Stand-in for the DOTween plug-in's DG.Tweening.Plugins.Options.VectorOptions: which axes of a
// vector a tween moves.
namespace DG.Tweening.Plugins.Options
{
	public struct VectorOptions
	{
		public AxisConstraint axisConstraint;
	}
}
