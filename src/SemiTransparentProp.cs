/*
 * Swaps every material on this object's child renderers to one shared semi-transparent shader and
 * back, using the original shaders cached per material in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class SemiTransparentProp : MonoBehaviour
{
	private static Shader semiTransparentShader;
	private Dictionary<int, Shader> _originalShaders = new Dictionary<int, Shader>();

	public bool SemiTransparent 
	{
		get 
		{
			return semiTransparent;
		}
		set 
		{
			semiTransparent = value;
			for(int i=0; i<_renderers.Length; ++i)
			{
				for(int j=0; j<_renderers[i].materials.Length; ++j)
				{
					// A material whose current shader name contains "Additive" keeps its original
					// shader even when semi-transparency is turned on.
					if(value && !_renderers[i].materials[j].shader.name.Contains("Additive"))
					{
						_renderers[i].materials[j].shader = semiTransparentShader;
					}
					else
					{
						// The lookup uses material instance IDs recorded in Awake, so a material
						// added later has no entry and throws KeyNotFoundException.
						_renderers[i].materials[j].shader = _originalShaders[_renderers[i].materials[j].GetInstanceID()];
					}
				}
			}
		}
	}

	public Collider Collider 
	{
		get 
		{
			return _collider;
		}
	}

	private bool semiTransparent = false;
	private Collider _collider;
	private Renderer[] _renderers;

	void Awake()
	{
		if(semiTransparentShader == null)
		{
			semiTransparentShader = Resources.Load<Shader>("Shader/SemiTransparent_Prop");
		}

		_collider = GetComponent<Collider>();
		_renderers = GetComponentsInChildren<Renderer>();

		for(int i=0; i<_renderers.Length; ++i)
		{
			for(int j=0; j<_renderers[i].materials.Length; ++j)
			{
				_originalShaders.Add(_renderers[i].materials[j].GetInstanceID(), _renderers[i].materials[j].shader);
			}
		}
	}
}
