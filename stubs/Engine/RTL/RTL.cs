// Stand-in for the right-to-left text plug-ins (namespaces RTL and RTLTMPro): text components that
// lay out right-to-left scripts. The files import the namespaces and call nothing in them.
namespace RTL
{
	public class RTLText : UnityEngine.UI.Text
	{
	}
}

namespace RTLTMPro
{
	public class RTLTextMeshPro : UnityEngine.MonoBehaviour
	{
	}
}
