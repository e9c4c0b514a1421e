using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loading screen shown while a scene changes. Its progress bar moves to each value it is
/// given over the given time. EndLoading hides it and tells OnEndLoadingScene's listeners that
/// the new scene is ready.
/// </summary>
public class LoadingControl : MonoBehaviour
{
	public delegate void EndLoadingSceneDelegate();
	public event EndLoadingSceneDelegate OnEndLoadingScene;

	private Slider m_sliderProgress;

	private float m_fFromValue;
	private float m_fToValue;
	private float m_fStartTime;
	private float m_fMoveTime;

	public bool IsLoadingActiveSelf
	{
		get { return gameObject.activeSelf; }
	}

	void Awake()
	{
		m_sliderProgress = transform.Find("Slider").GetComponent<Slider>();
	}

	void Update()
	{
		if (m_fMoveTime > 0f)
		{
			m_sliderProgress.value = Mathf.Lerp(m_fFromValue, m_fToValue, (Time.time - m_fStartTime) / m_fMoveTime);
		}
	}

	public void StartLoading()
	{
		m_fMoveTime = 0f;
		m_sliderProgress.value = 0f;
		gameObject.SetActive(true);
	}

	public void EndLoading()
	{
		gameObject.SetActive(false);

		if (OnEndLoadingScene != null)
		{
			OnEndLoadingScene();
		}
	}

	public void SetProgressValue(float fValue, float fTime)
	{
		m_fFromValue = m_sliderProgress.value;
		m_fToValue = fValue;
		m_fStartTime = Time.time;
		m_fMoveTime = fTime;
	}
}
