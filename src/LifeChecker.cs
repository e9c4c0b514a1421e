/*
 * Logs chosen lifecycle events of its GameObject with its name and instance ID, selected by flags
 * set through Init.
 */
using UnityEngine;

public class LifeChecker : MonoBehaviour
{
    /// <summary>
    /// Flags combine: OnEnable | OnDestroy (5) logs only enable and destroy events.
    /// </summary>
    [System.FlagsAttribute]
    public enum LifeCheckOption
    {
        None        = 0,
        OnEnable    = 1,
        OnDisable   = 2,
        OnDestroy   = 4,
    }
        
	/// <summary>
	/// Variable
	/// </summary>
    private LifeCheckOption _lifeCheckOption;


	public void Init(LifeCheckOption lifeCheckOption)
	{
		_lifeCheckOption = lifeCheckOption;
	}

	/// <summary>
	/// Mono method
	/// </summary>
    void OnEnable()
    {
        // Each handler returns unless its own bit is set in the stored option, so the default None
        // logs nothing.
        if ( (_lifeCheckOption & LifeCheckOption.OnEnable) != LifeCheckOption.OnEnable )
            return;

        Debug.Log("OnEnable : " + this.name + " :: " + GetInstanceID());
    }

    void OnDisable()
    {
        if ( (_lifeCheckOption & LifeCheckOption.OnDisable) != LifeCheckOption.OnDisable )
            return;

        Debug.Log("OnDisable : " + this.name + " :: " + GetInstanceID());
    }

    void OnDestroy()
    {
        if ( (_lifeCheckOption & LifeCheckOption.OnDestroy) != LifeCheckOption.OnDestroy )
            return;

        Debug.Log("OnDestroy : " + this.name + " :: " + GetInstanceID());
    }
}
