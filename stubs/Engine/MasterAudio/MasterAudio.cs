// Stand-in for the MasterAudio plug-in (DarkTonic.MasterAudio). The files import its namespace and
// call nothing in it; nothing is heard here.
namespace DarkTonic.MasterAudio
{
	public class MasterAudio : UnityEngine.MonoBehaviour
	{
	}
}
