// Stand-in for the FXMaker effects plug-in's attach-prefab component: it holds the prefab the effect attaches; nothing is spawned.
using UnityEngine;

public class NcAttachPrefab : MonoBehaviour
{
	public GameObject m_AttachPrefab;
}
