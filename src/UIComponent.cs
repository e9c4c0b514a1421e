using UnityEngine;

/// <summary>
/// Base of the components that sit on a UI widget's object, such as UIButton.
/// </summary>
public class UIComponent : MonoBehaviour
{
}
