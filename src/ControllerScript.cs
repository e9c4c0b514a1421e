using UnityEngine;

/// <summary>
/// Start and Update are empty, so attaching this adds no behaviour.
/// </summary>
public class ControllerScript : MonoBehaviour {

  

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
        

    }
}
