// Stand-in for engine namespaces the files name in using lines only (AI, Assertions, Networking, Rendering, Purchasing, Advertisements).
// No file calls a member of them: each holds one empty type so that the namespace exists. Nothing here sells or shows an ad.
namespace UnityEngine.AI
{
	public class NavMeshObstacle : Behaviour
	{
	}
}

namespace UnityEngine.Assertions
{
	public static class Assert
	{
	}
}

namespace UnityEngine.Networking
{
	public class UnityWebRequest
	{
	}
}

namespace UnityEngine.Rendering
{
	public static class GraphicsSettings
	{
	}
}

namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
	}
}
