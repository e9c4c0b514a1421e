using UnityEngine;

/// <summary>
/// Empty MonoBehaviour placeholder; it holds no state or logic.
/// </summary>
public class JobBattlefieldMemberPointChangedEventHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
