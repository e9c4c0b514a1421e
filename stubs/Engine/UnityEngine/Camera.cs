// Stand-in for the engine's camera (UnityEngine.Camera): a pinhole projection onto the stand-in screen; nothing is drawn.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float orthographicSize { get; set; } = 5f;
		public int cullingMask { get; set; } = -1;
		public float depth { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public float[] layerCullDistances { get; set; } = new float[32];
		public float farClipPlane { get; set; } = 1000f;

		// 씬은 만들어지지 않았다: 주 카메라가 없으면 빈 자리를 둔다 (an unwritten scene has its main camera)
		public static Camera main
		{
			get
			{
				foreach (Object o in EngineHost.FindObjects(typeof(Camera)))
				{
					Camera camera = (Camera)o;
					if (camera.enabled && camera.CompareTag("MainCamera"))
						return camera;
				}
				GameObject go = GameObject.Find("Main Camera");
				go.tag = "MainCamera";
				return go.GetComponent<Camera>() ?? go.AddComponent<Camera>();
			}
		}

		float Focal
		{
			get { return Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float z = Mathf.Abs(p.z) < 1E-05f ? 1E-05f : p.z;
			return new Vector3(Screen.width * 0.5f + p.x / z * Focal, Screen.height * 0.5f + p.y / z * Focal, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3(position.x - Screen.width * 0.5f, position.y - Screen.height * 0.5f, Focal);
			return new Ray(transform.position, transform.rotation * local);
		}
	}
}
