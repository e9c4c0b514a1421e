// Stand-in for what the engine reads from the built game's assets and runs for the models in the scene (stand-in only, part of
// the player loop): what a prefab or asset of a path holds is declared by the host, as it declares scenes; the models' animators
// and the triggers they reach are stepped each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		static readonly Dictionary<string, Action<Object>> s_assetBuilders = new Dictionary<string, Action<Object>>();

		/// <summary>What the asset at that path (a Resources path or a bundle's asset name) holds: the builder fills the blank asset (the prefab's GameObject, a controller...) when it is first loaded.</summary>
		public static void RegisterAsset(string path, Action<Object> build)
		{
			s_assetBuilders[path] = build;
		}

		internal static void BuildAsset(string path, Object asset)
		{
			Action<Object> build;
			if (s_assetBuilders.TryGetValue(path, out build))
				build(asset is Component ? ((Component)asset).gameObject : asset);
		}

		static void StepModels()
		{
			foreach (Object o in FindObjects(typeof(Animator)))
				if (((Animator)o).enabled)
					((Animator)o).Tick(Time.deltaTime);
			Physics.Tick();
		}
	}
}
