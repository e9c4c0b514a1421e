using UnityEngine;

/// <summary>
/// A MonoBehaviour component whose Start and Update bodies are empty.
/// </summary>
public class JobBattlefieldEnterHandler : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	}
}
