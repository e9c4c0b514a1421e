// Stand-in for the DOTween plug-in's DG.Tweening.Core.TweenerCore: a tween of one value read and
// written through a getter and a setter.
using System;

namespace DG.Tweening.Core
{
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		public T1 startValue;
		public T2 endValue;
		public TPlugOptions plugOptions;

		readonly Func<T1> m_getter;
		readonly Action<T1> m_setter;
		// The value between the start and the end at a progress.
		readonly Func<TweenerCore<T1, T2, TPlugOptions>, float, T1> m_evaluate;

		internal TweenerCore(Func<T1> getter, Action<T1> setter, T2 endValue, float duration, Func<TweenerCore<T1, T2, TPlugOptions>, float, T1> evaluate)
		{
			m_getter = getter;
			m_setter = setter;
			this.endValue = endValue;
			this.duration = duration;
			m_evaluate = evaluate;
		}

		internal override void Startup()
		{
			startValue = m_getter();
		}

		internal override void Apply(float progress)
		{
			m_setter(m_evaluate(this, progress));
		}
	}
}
