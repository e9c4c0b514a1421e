// Stand-in for the Vignetting camera image effect: its settings kept and read back. Nothing is
// drawn here.
using UnityEngine;

public class Vignetting : MonoBehaviour
{
	public float intensity;
	public float blur;
}
