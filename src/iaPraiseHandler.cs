/*
 * A Unity component whose Start and Update methods are both empty.
 */
using UnityEngine;

public class iaPraiseHandler : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
