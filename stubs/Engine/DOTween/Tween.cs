// Stand-in for the DOTween plug-in's tweens (DG.Tweening.Tween, Tweener): a value that moves from
// its start to its end over frames, stepped by the hidden DOTween component.
namespace DG.Tweening
{
	public abstract class Tween
	{
		internal object target;
		internal object id;
		internal float duration;
		internal bool autoKill = true;

		internal float position;
		internal bool isPlaying = true;
		internal bool isBackwards;
		internal bool isActive = true;
		bool m_started;

		// Reads the start value; called on the first step.
		internal abstract void Startup();

		// Sets the value at the eased progress (0 at the start, 1 at the end).
		internal abstract void Apply(float progress);

		internal void Step(float deltaTime)
		{
			if (!isPlaying || !isActive)
				return;
			if (!m_started)
			{
				m_started = true;
				Startup();
			}
			position += isBackwards ? -deltaTime : deltaTime;
			if (position > duration)
				position = duration;
			if (position < 0f)
				position = 0f;
			Apply(Core.Easing.EaseManager.OutQuad(position, duration));
			if (!isBackwards && position >= duration)
			{
				isPlaying = false;
				if (autoKill)
					isActive = false;
			}
			else if (isBackwards && position <= 0f)
				isPlaying = false;
		}

		internal void Play(bool backwards)
		{
			isBackwards = backwards;
			isPlaying = true;
		}

		internal void Pause()
		{
			isPlaying = false;
		}

		// Back to the start; it plays again unless rewound only.
		internal void GoToStart(bool andPlay)
		{
			position = 0f;
			isBackwards = false;
			if (m_started)
				Apply(0f);
			isPlaying = andPlay;
		}
	}

	public abstract class Tweener : Tween
	{
	}
}
