/*
 * Base for tweens that drive a transform over normalized time from 0 to 1. Enabling the component
 * starts the tween, after an optional delay. Each Update passes the current time to the subclass's
 * ApplyTween and then advances the time. When the time passes either end, the repeat type stops,
 * restarts or reverses the tween.
 */
using System;
using UnityEngine;

public abstract class TransformTween : MonoBehaviour
{
	public enum RepeatType
	{
		Once,
		Loop,
		PingPong
	}

	public Vector3 from;

	public Vector3 to;

	public TransformTween.RepeatType repeatType;

	public AnimationCurve animationCurve;

	public float startDelay;

	public float duration;

	public bool autoDestruct;

	public bool ignoreTimeScale;

	protected Transform m_transform;

	protected bool m_bPlaying;

	private float m_fTimeScale = 1f;

	private float m_fTime;

	/// <summary>
	/// Direction of time, +1 forward or -1 backward; PingPong flips it.
	/// </summary>
	private float m_fInvert = 1f;

	private void Awake()
	{
		this.m_transform = base.transform;
	}

	private void OnEnable()
	{
		if (this.startDelay > 0f)
		{
			// Invoke counts scaled time, so the delay stretches with Time.timeScale.
			base.Invoke("StartTween", this.startDelay);
		}
		else
		{
			this.StartTween();
		}
	}

	private void StartTween()
	{
		this.m_bPlaying = true;
		this.m_fTime = 0f;
		this.m_fInvert = 1f;
		this.m_fTimeScale = ((!this.ignoreTimeScale) ? Time.timeScale : 1f);
	}

	private void Update()
	{
		if (!this.m_bPlaying)
		{
			return;
		}
		// Time is applied before advancing, so the first frame uses 0 and a value past 0 or 1 is
		// never applied.
		this.ApplyTween(this.m_fTime);
		this.m_fTimeScale = ((!this.ignoreTimeScale) ? Time.timeScale : 1f);
		// Unscaled delta times the chosen scale lets ignoreTimeScale run in real time; e.g.
		// duration 2 at 60 fps adds about 0.0083 per frame.
		this.m_fTime += this.m_fTimeScale * this.m_fInvert * (Time.unscaledDeltaTime / this.duration);
		if (this.m_fTime > 1f || this.m_fTime < 0f)
		{
			switch (this.repeatType)
			{
			case TransformTween.RepeatType.Once:
				this.m_bPlaying = false;
				if (this.autoDestruct)
				{
					UnityEngine.Object.Destroy(base.gameObject);
				}
				break;
			case TransformTween.RepeatType.Loop:
				// Loop restarts at 0, dropping any overshoot.
				this.m_fTime = 0f;
				break;
			case TransformTween.RepeatType.PingPong:
				// PingPong clamps to the edge and reverses, bouncing between 0 and 1 indefinitely.
				this.m_fTime = Mathf.Clamp(this.m_fTime, 0f, 1f);
				this.m_fInvert *= -1f;
				break;
			}
		}
	}

	public abstract void ApplyTween(float t);
}
