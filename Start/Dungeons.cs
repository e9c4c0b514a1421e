// The start's part for the second half of the dungeons (see ../shared/DESIGN.md, "The start"): the effects and drop models the
// code plays from its pools, the result's reward cards, and the secret chamber floors' scenes, each holding the view of its kind
// and its portals.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Program
{
	/// <summary>
	/// What the effects' bundles and the drop models' folder hold that the code plays from its pool: the intro pools them whole, by
	/// their assets' names. A skill's own debuff effect ("mflyff_debuff_1_Skill01") is not held: the code falls back to the plain one.
	/// </summary>
	static void DeclareDungeonEffects()
	{
		List<string> effects = new List<string>
		{
			// hits, level up, flight, revival, mining
			"mflyff_PlayerHitDefault", "mflyff_SkillHitDefault", "mflyff_PlayerHit_mon0086", "mflyff_PlayerHit_mon0105",
			"mflyff_levelUP", "Fly_cast01", "Fly_cast02", "mflyff_UpperFX", "mflyff_buff_rivive01", "mflyff_buff_rivive02",
			"Collector_cast01", "Collector_cast02",
			// abnormal states: slow, stun, knock back, suppress, attract
			"mflyff_debuff_1", "mflyff_debuff_4", "mflyff_debuff_5", "mflyff_debuff_6", "mflyff_debuff_7"
		};
		// the weapon enchant glows of levels 11, 13 and 15 (12 and 14 play 11 and 13)
		foreach (string sType in new[] { "swd", "axi", "bow", "shield" })
		{
			foreach (int nLevel in new[] { 11, 13, 15 })
				effects.Add("wfx_" + sType + "_" + nLevel);
		}
		EngineHost.RegisterAsset("effect_common", bundle =>
		{
			foreach (string sEffect in effects)
				((AssetBundle)bundle).LoadAsset<GameObject>(sEffect);
		});
		// 영웅마다의 효과 번들 (effect_영웅): 무기 둘 각각의 타격 효과, 그 영웅의 스킬마다의 타격 효과 (each hero's effects bundle: the hit effect of either weapon index, and of each of the hero's skills)
		for (int nCharacterId = 1; nCharacterId <= 3; nCharacterId++)
		{
			int nHeroId = nCharacterId;
			EngineHost.RegisterAsset("effect_" + nCharacterId, bundle =>
			{
				foreach (int nWeapon in new[] { 0, 1 })
					((AssetBundle)bundle).LoadAsset<GameObject>("effect_" + nWeapon + "_attackHit");
				// 자료의 영웅마다 다섯 스킬: 영웅 1 은 1-5, 2 는 6-10, 3 은 11-15 (the data's five skills a hero, numbered on: the bundle loads before the game data)
				for (int nSkillId = nHeroId * 5 - 4; nSkillId <= nHeroId * 5; nSkillId++)
					((AssetBundle)bundle).LoadAsset<GameObject>(string.Format("effect_skill{0:D2}_hit", nSkillId));
			});
		}
		// 떨어진 골드의 모델은 ItemObject 를 가진다; 그것이 흩어 놓는 조각들 (the gold drop's model holds an ItemObject; the pieces it scatters)
		EngineHost.RegisterAsset("DropItem/Item_3_00", model => ((GameObject)model).AddComponent<ItemObject>());
		EngineHost.RegisterAsset("DropItem", folder =>
		{
			Resources.Load<GameObject>("DropItem/Item_3_00");
			Resources.Load<GameObject>("DropItem/Item_3_001");
		});
	}

	/// <summary>A dungeon's result: its four reward cards show their closed face until one is opened.</summary>
	static void DeclareRewardCards()
	{
		EngineHost.RegisterAsset("NewDisplayDungeonWin", prefab =>
		{
			for (int i = 0; i < 4; i++)
				((GameObject)prefab).transform.Find("PopupBackground/Toggles/Toggle" + i + "/Toggle/ImageOpen").gameObject.SetActive(false);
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
			DeclareMapImage(floor.SceneName);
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
