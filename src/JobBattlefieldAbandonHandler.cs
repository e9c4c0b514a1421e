using UnityEngine;

/// <summary>
/// A MonoBehaviour component whose Start and Update bodies are empty.
/// </summary>
public class JobBattlefieldAbandonHandler : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	}
}
