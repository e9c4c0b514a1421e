/*
 * Two navigation modes, Auto and Manual; Auto is zero and the default.
 */
namespace UnityEngine.UI.Extensions {
	public enum NavigationMode {
		Auto,
		Manual
	}

}
