using UnityEngine;

/// <summary>
/// A MonoBehaviour component whose Start and Update bodies are empty.
/// </summary>
public class JobBattlefieldInfoHandler : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	}
}
