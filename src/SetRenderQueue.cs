/*
 * Sets render queues on the renderer's shared materials once, at start.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour
{
	public int[] queues;

	public int queue = 4000;

	protected void Start()
	{
		// With queues null nothing is applied, not even queue.
		if (!base.GetComponent<Renderer>() || !base.GetComponent<Renderer>().sharedMaterial || this.queues == null)
		{
			return;
		}
		base.GetComponent<Renderer>().sharedMaterial.renderQueue = this.queue;
		// Indexes stop at the shorter array; e.g. queues [3000] with two materials sets only the
		// first, overriding queue.
		for (int i = 0; i < this.queues.Length && i < base.GetComponent<Renderer>().sharedMaterials.Length; i++)
		{
			base.GetComponent<Renderer>().sharedMaterials[i].renderQueue = this.queues[i];
		}
	}
}
