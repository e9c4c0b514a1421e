// Stand-in for the uTools tween plug-in (namespace uTools). The files import the namespace and call
// nothing in it.
namespace uTools
{
	public abstract class uTweener : UnityEngine.MonoBehaviour
	{
	}
}
