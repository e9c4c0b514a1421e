// The start's part for the second half of the dungeons (see ../shared/DESIGN.md, "The start"): the effects the gouthan mine plays
// from the common effects' pool, and the secret chamber floors' scenes, each holding the view of its kind and its portals.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Program
{
	/// <summary>What the common effects' bundle holds that the mine plays: the intro pools the bundle whole, by its assets' names.</summary>
	static void DeclareDungeonEffects()
	{
		EngineHost.RegisterAsset("effect_common", bundle =>
		{
			// 채굴 중과 채굴 끝의 효과 (the effects of mining and of a mining's end)
			((AssetBundle)bundle).LoadAsset<GameObject>("Collector_cast01");
			((AssetBundle)bundle).LoadAsset<GameObject>("Collector_cast02");
		});
	}

	/// <summary>
	/// Each secret chamber floor's scene: the view of its kind and the floor's portals, each in its plain, secret (green) and
	/// explored (red) forms, which the controller finds by name and places: triggers tagged "Portal", named "…:0index" as the hero's
	/// code parses them. Floor 1 is darkness, the base view's own controller; floor 6 the
	/// hidden zone, whose monster the UI reads as the hidden boss; floors 2-5 the other kinds, which nothing in the code tells
	/// apart, in name order.
	/// </summary>
	static void RegisterSecretChamberFloors(List<SecretChamberFloor> floors)
	{
		Type[] views = { typeof(SecretDarknessView), typeof(SecretIceView), typeof(SecretLavaView), typeof(SecretLightView), typeof(SecretPoisonView), typeof(SecretHiddenView) };
		for (int i = 0; i < floors.Count && i < views.Length; i++)
		{
			SecretChamberFloor floor = floors[i];
			Type view = views[i];
			EngineHost.RegisterScene(floor.SceneName, () =>
			{
				new GameObject(floor.SceneName).AddComponent(view);
				for (int nPortal = 0; nPortal < floor.SecretChamberFloorPortalList.Count; nPortal++)
				{
					foreach (string sPortal in new[] { "tr_portal_01", "tr_portal_01_Green", "tr_portal_01_Red" })
					{
						// 트리거, 컨트롤러가 놓을 때까지 비켜 서 있다 (a trigger, parked aside until the controller places it)
						GameObject portal = new GameObject(sPortal + ":0" + nPortal);
						portal.tag = "Portal";
						portal.transform.position = new Vector3(100f, 0f, 0f);
						BoxCollider trigger = portal.AddComponent<BoxCollider>();
						trigger.isTrigger = true;
						trigger.size = new Vector3(6f, 4f, 6f);
					}
				}
			});
		}
	}
}
