// Stand-in for what the engine runs for the models in the scene (stand-in only, part of the player loop): the models' animators
// and the triggers they reach are stepped each frame. What a model holds is declared by the host (EngineHost.RegisterAsset).

namespace UnityEngine
{
	public static partial class EngineHost
	{
		static void StepModels()
		{
			foreach (Object o in FindObjects(typeof(Animator)))
				if (((Animator)o).enabled)
					((Animator)o).Tick(Time.deltaTime);
			Physics.Tick();
		}
	}
}
