using UnityEngine;

/// <summary>
/// Base of the scene views. Each view creates its controller in Awake and keeps it in Controller.
/// </summary>
public class View : MonoBehaviour
{
    public virtual IViewController Controller { get; protected set; }

    public virtual void Awake()
    {
    }
}
