/*
 * Hides its own GameObject in Awake, as soon as it loads.
 */
using UnityEngine;

public class DeactivateMe : MonoBehaviour {

    void Awake()
    {
        gameObject.SetActive(false);
    }
}
