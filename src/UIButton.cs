/*
 * Relays the attached Unity Button's onClick to a standard C# Clicked event that other code can
 * subscribe to.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIButton : UIComponent
{
    #region Properties
    public event EventHandler Clicked;

    /// <summary>
    /// Looked up with GetComponent on every access, not cached.
    /// </summary>
    public Button button { get { return GetComponent<Button>(); } }
    public Text label { get { return button.GetComponentInChildren<Text>(); } }
    #endregion

    #region Methods
    #region State Machine
    void Awake()
    {
        button.onClick.AddListener(OnButtonClicked);
    }
    #endregion

    #region UnityEvnet Listener
    private void OnButtonClicked()
    {
        // Skips raising when no handlers are subscribed.
        if(Clicked != null)
        {
            Clicked(this, EventArgs.Empty);
        }
    }
    #endregion
    #endregion
}
