/*
 * Animates a RectTransform and its UI graphics from a list of GUITweenAttribute entries. Enabling
 * the component runs Initialize after delay, which saves the starting position and scale and sets
 * _playing. Update then applies every attribute at the current _time and moves _time forward. Once
 * _time leaves 0..duration, repeatType decides whether to stop, restart or reverse. ApplyTween
 * uses the components cached in Awake, so the tweened graphics must exist when the object awakes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(RectTransform))]
public class GUITween : MonoBehaviour
{
    /// <summary>
    /// Selects which property an attribute writes. The alpha kinds use only the w component of
    /// from/to; the others use x, y and, where the target has it, z.
    /// </summary>
    public enum ApplyType
    {
        AnchoredPosition,
        Scale,
        EulerRotation,
        AnchorMin,
        AnchorMax,
        Color,
        ColorAlpha,
        GradientAlpha,
        OutlineAlpha,
    }
    public enum RepeatType
    {
        Once,   // 한번만
        Loop,   // 계속 반복
        PingPong,   // 값을 증가시키면서 원상태로 만든다.
    }

    /// <summary>
    /// Length in seconds of one pass; _time runs between 0 and this value.
    /// </summary>
    public float duration = 1;

    /// <summary>
    /// Both flags are read only when a Once tween finishes. With autoDisable off, the component
    /// itself is disabled instead of the object.
    /// </summary>
    public bool autoDestruct;
    public bool autoDisable;
    
    /// <summary>
    /// When set, the tween advances in real time regardless of Time.timeScale. The start delay
    /// still waits in scaled time.
    /// </summary>
    public bool ignoreTimeScale;

    public float delay;
    public RepeatType repeatType;
    public List<GUITweenAttribute> attributes = new List<GUITweenAttribute>();
    
    private RectTransform _rectTransform;
    private Gradient _gradient;
    private Outline _outline;
    private Graphic[] _graphics;

    private bool _playing;

    private int _keyLength;
    /// <summary>
    /// Holds +1 while playing forward and -1 while a PingPong pass runs back toward zero.
    /// </summary>
    private float _invert = 1;
    private float _timeScale = 1;
    private float _time;

    /// <summary>
    /// AnchoredPosition tweens are offsets from _originalPosition, and a finished Once tween
    /// restores both of these values.
    /// </summary>
    private Vector3 _originalScale = new Vector3();
    private Vector3 _originalPosition = new Vector3();
    

    private void Awake()
    {
        _rectTransform = GetComponent<RectTransform>();
        _gradient = GetComponentInChildren<Gradient>();
        _outline = GetComponentInChildren<Outline>();
        _graphics = GetComponentsInChildren<Graphic>();
    }

    private void OnEnable()
    {
        StartCoroutine(Initialize(delay));
    }

    public void TweenImmediate()
    {
        StopAllCoroutines();
        StartCoroutine(Initialize(0));
    }


    private IEnumerator Initialize(float delay)
    {
        _time = 0;
        _invert = 1;
        
        yield return new WaitForSeconds(delay);

        // The snapshot is taken after the delay, so changes made to the transform during the delay
        // become the base.
        _originalPosition = _rectTransform.anchoredPosition3D;
        _originalScale = transform.localScale;

        for (int i = 0; i < attributes.Count; i++)
        {
            switch (attributes[i].applyType)
            {
                case ApplyType.EulerRotation:
                    _rectTransform.localRotation = Quaternion.Euler(attributes[i].from);
                    break;
            }
        }

        _playing = true;
    }
    
    private void Update()
    {
        if (_playing == true)
        {
            // The current time is applied before it advances. So the first frame shows t = 0, and
            // a value past a boundary is never drawn.
            ApplyTween(_time);

            _timeScale = ignoreTimeScale ? 1f : Time.timeScale;
            // Without ignoreTimeScale this equals scaled delta time: timeScale 0.5 and a 0.02 s
            // frame add 0.01 s. _invert makes it subtract during the return leg.
            _time += _timeScale * _invert * Time.unscaledDeltaTime;

            if (_time > duration || _time < 0)
            {
                switch (repeatType)
                {
                    case RepeatType.Once:
                        
                        _time = 0;
                        _invert = 1;
                        _playing = false;

                        // Rotation, anchors and colors keep their last applied values; only
                        // position and scale are restored.
                        _rectTransform.anchoredPosition3D = _originalPosition;
                        _rectTransform.localScale = _originalScale;

                        if (autoDisable == true)
                            gameObject.SetActive(false);

                        if (autoDestruct == true)
                            Destroy(gameObject);

                        if (autoDisable == false)
                            enabled = false;

                        break;

                    case RepeatType.Loop:

                        _time = 0;
                        break;

                    case RepeatType.PingPong:

                        // With duration 1, a _time of 1.03 clamps to 1 and the sign flips, so the
                        // next frames count down toward 0. There this branch flips the direction
                        // forward again.
                        _time = Mathf.Clamp(_time, 0, duration);
                        _invert = _invert * -1;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Writes each attribute's value for elapsed time t in list order, so a later attribute of the
    /// same kind overwrites an earlier one.
    /// </summary>
    private void ApplyTween(float t)
    {
        Color tchangeColor = new Color();

        for (int i = 0; i < attributes.Count; i++)
        {
            switch (attributes[i].applyType)
            {
                case ApplyType.AnchoredPosition:

                    _rectTransform.anchoredPosition3D = attributes[i].GetTweenVector3(t, duration) + _originalPosition;
                    break;

                // Scale is set to the tweened value directly, not relative to _originalScale.
                case ApplyType.Scale:

                    _rectTransform.localScale = attributes[i].GetTweenVector3(t, duration);
                    break;

                case ApplyType.EulerRotation:

                    _rectTransform.localRotation = Quaternion.Euler(attributes[i].GetTweenVector3(t, duration));
                    break;

                // The Vector3 is narrowed to Vector2, so the z of from/to has no effect on
                // anchors.
                case ApplyType.AnchorMin:

                    _rectTransform.anchorMin = attributes[i].GetTweenVector3(t, duration);
                    break;

                case ApplyType.AnchorMax:

                    _rectTransform.anchorMax = attributes[i].GetTweenVector3(t, duration);
                    break;

                case ApplyType.Color:

                    if (attributes[i].applyChild)
                    {
                        for (int g = 0; g < _graphics.Length; g++)
                            _graphics[g].color = attributes[i].GetTweenColor(t, duration);
                    }
                    else
                    {
                        // Without applyChild, only the first Graphic found by
                        // GetComponentsInChildren is changed.
                        _graphics[0].color = attributes[i].GetTweenColor(t, duration);
                    }

                    break;

                case ApplyType.ColorAlpha:

                    if (attributes[i].applyChild)
                    {
                        for (int lg = 0; lg < _graphics.Length; lg++)
                        {
                            tchangeColor = _graphics[lg].color;
                            // Only alpha changes; each graphic keeps its own RGB.
                            tchangeColor.a = attributes[i].GetTweenFloat(t, duration);
                            _graphics[lg].color = tchangeColor;
                        }
                    }
                    else
                    {
                        tchangeColor = _graphics[0].color;
                        tchangeColor.a = attributes[i].GetTweenFloat(t, duration);
                        _graphics[0].color = tchangeColor;
                    }

                    break;

                case ApplyType.GradientAlpha:

                    tchangeColor = _gradient.StartColor;
                    tchangeColor.a = attributes[i].GetTweenFloat(t, duration);
                    _gradient.StartColor = tchangeColor;

                    tchangeColor = _gradient.EndColor;
                    tchangeColor.a = attributes[i].GetTweenFloat(t, duration);
                    _gradient.EndColor = tchangeColor;

                    break;

                case ApplyType.OutlineAlpha:

                    tchangeColor = _outline.effectColor;
                    tchangeColor.a = attributes[i].GetTweenFloat(t, duration);
                    _outline.effectColor = tchangeColor;

                    break;
            }
        }

        
    }
    
}
