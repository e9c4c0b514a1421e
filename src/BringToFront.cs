/*
 * Makes this object the last sibling whenever it is enabled.
 */
using UnityEngine;

public class BringToFront : MonoBehaviour
{
	private void OnEnable()
	{
		transform.SetAsLastSibling();
	}
}
