// Stand-in for the Unity engine's object model (UnityEngine.Object, Component, GameObject, ...).
// A shell so that the parts written side by side can start; the engine part fills it in.
namespace UnityEngine
{
	public class Object
	{
	}

	public class Component : Object
	{
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class GameObject : Object
	{
	}

	public class Transform : Component
	{
	}

	public class RectTransform : Transform
	{
	}
}
