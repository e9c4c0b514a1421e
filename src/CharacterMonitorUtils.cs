/*
 * Spawns effect prefabs from asset bundles at a given position and rotation. It also runs a
 * projectile effect that is optionally followed by a hit effect at the target. Every spawned
 * effect removes itself after a fixed time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class CharacterMonitorUtils
{
	public static Transform PlayEffect(string bundleName, string assetName, Vector3 position, Quaternion rotation)
	{
		GameObject original = Config.instance.LoadBundleAsset<GameObject>(bundleName, assetName);
		// Returns null when the bundle asset cannot be loaded, and nothing is spawned.
		if (original == null)
		{
			return null;
		}
		original = (UnityEngine.Object.Instantiate(original) as GameObject);
		EditorShaderFixer.FixEditorShader(original);
		// Prefabs referenced by NcAttachPrefab children get the same shader fix as the spawned
		// instance.
		NcAttachPrefab[] componentsInChildren = original.GetComponentsInChildren<NcAttachPrefab>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].m_AttachPrefab != null)
			{
				EditorShaderFixer.FixEditorShader(componentsInChildren[i].m_AttachPrefab);
			}
		}
		original.transform.position = position;
		original.transform.rotation = rotation;
		// Each effect instance is destroyed three seconds after spawning, whatever its own length.
		UnityEngine.Object.Destroy(original, 3f);
		return original.transform;
	}

	public static IEnumerator ProjectileSequence(string sProjectileBundleName, string sProjectileAssetName, string sHitBundleName, string sHitAssetName, Vector3 position, Quaternion rotation, Vector3 targetPosition, float lifeTime)
	{
		Transform trnfEff = PlayEffect(sProjectileBundleName, sProjectileAssetName, position, rotation);
		CProjectileEffect projectile = trnfEff.GetComponent<CProjectileEffect>();
		projectile.Init(targetPosition, lifeTime);
		// The hit effect plays only when both hit names are non-empty. It starts 0.2 seconds after
		// launch, independent of lifeTime.
		if (!string.IsNullOrEmpty(sHitBundleName) && !string.IsNullOrEmpty(sHitAssetName))
		{
			yield return new WaitForSeconds(0.2f);
			PlayEffect(sHitBundleName, sHitAssetName, targetPosition, rotation);
		}
		yield break;
	}
}
