/*
 * Pairs an integer slot with an array of bone transforms.
 */
using UnityEngine;

public class PartBone
{
	public int Slot;
	public Transform[] Bones;
}
