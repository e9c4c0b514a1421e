// The start's part for moving, fighting and portals (see ../shared/DESIGN.md, "The start"): what the heroes' and the monsters'
// models hold (the animator states that the code names, with their behaviours, tags and animation events; a monster's collider,
// tag and layer), the bodies a tap in the world finds (the NPCs, the heroes' model the statues keep, the mine's craters), the
// portals of the town and the regions as the code reads them, the UI scene's field panels and joystick, and the cursed dock's NPC
// and monsters.
using UnityEngine;

public static partial class Program
{
	const float AttackLength = 0.6f;
	const float SkillLength = 1f;

	/// <summary>The models of the heroes and of the game data's monsters (loaded by then), declared before they are first loaded.</summary>
	static void RegisterModels()
	{
		foreach (DefaultCharacter character in Config.instance.DefaultCharacterList)
		{
			int nCharacterId = character.CharacterId;
			string sController = "Animation/" + nCharacterId + "/HeroController_Default";
			EngineHost.RegisterAsset(sController, asset => DeclareHeroStates((RuntimeAnimatorController)asset, nCharacterId));
			// 자기 영웅의 모델과 다른 영웅들의 모델, 둘 다 트리거에 닿는 몸; PlayerControl 은 자기 영웅의 것만 (the hero's own model and the other heroes', bodies that reach triggers; only the own one runs a PlayerControl)
			// 다른 영웅의 모델은 맵 물체 층에: 코드는 영웅에게 층을 주고, 그것으로 만든 동상은 이 층을 지닌다 (the other heroes' model is on the map objects' layer: the code gives a hero its own layer, the statues made of it keep this one)
			foreach (string sModel in new[] { "Avatar/Player0" + nCharacterId, "Avatar/Player1" + nCharacterId })
			{
				EngineHost.RegisterAsset(sModel, asset =>
				{
					GameObject model = (GameObject)asset;
					model.AddComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(sController);
					model.AddComponent<CapsuleCollider>();
					model.AddComponent<Rigidbody>().useGravity = false;
					if (sModel.StartsWith("Avatar/Player0"))
						model.AddComponent<PlayerControl>();
					else
						model.layer = LayerMask.NameToLayer("MapObject");
					model.AddComponent<CPlayerObject>();
				});
			}
		}
		RuntimeAnimatorController monsterController = MonsterStates();
		foreach (Monster monster in Config.instance.MonsterList)
		{
			EngineHost.RegisterAsset("mon_" + monster.MonsterCharacterId.ToString("000#"), asset =>
			{
				GameObject model = (GameObject)asset;
				model.tag = "Mob";
				model.layer = LayerMask.NameToLayer("Mob");
				model.AddComponent<CapsuleCollider>();
				model.AddComponent<Animator>().runtimeAnimatorController = monsterController;
				model.AddComponent<MonsterModel>();
			});
		}
		// NPC 들과 광산의 구덩이: 누르면 닿는 몸 (the NPCs and the mine's craters: bodies a tap reaches, on the layers and with the tag it asks)
		foreach (Continent continent in Config.instance.ContinentList)
		{
			foreach (Npc npc in continent.NpcList)
			{
				// 같은 이름의 대화 그림은 그대로 (the talk picture of that name is left as it is)
				EngineHost.RegisterAsset("npc_" + npc.NpcId.ToString("000#"), asset =>
				{
					GameObject model = asset as GameObject;
					if (model == null)
						return;
					model.tag = "Npc";
					model.layer = LayerMask.NameToLayer("Npc");
					model.AddComponent<CapsuleCollider>();
					model.AddComponent<NPCControl>();
				});
			}
		}
		foreach (GouthanMineMineralArrange arrange in Config.instance.GouthanMine.GouthanMineMineralArrangeList)
		{
			EngineHost.RegisterAsset("MapObject/Crater_" + arrange.MineralId.ToString("D4"), asset =>
			{
				((GameObject)asset).layer = LayerMask.NameToLayer("MapObject");
				((GameObject)asset).AddComponent<BoxCollider>();
			});
		}
	}

	/// <summary>
	/// A hero's states: dead and riding while their bools hold, the four attacks (attack1–4 lead to attack0–3) and the five
	/// skills, each sending its hit event halfway, running, and idle. The skill state of trigger n sends the id of the
	/// character's skill that fires it (HeroSkillId mod 5, 0 read as 5).
	/// </summary>
	static void DeclareHeroStates(RuntimeAnimatorController controller, int nCharacterId)
	{
		controller.AddState("dead", "Dead", "dead", AnimatorControllerParameterType.Bool, 0f);
		controller.AddState("ride", "Ride", "ride", AnimatorControllerParameterType.Bool, 0f, typeof(CVehicleState));
		for (int i = 0; i < 4; i++)
		{
			controller.AddState("attack" + i, "attack", "attack" + (i + 1), AnimatorControllerParameterType.Trigger, AttackLength, typeof(CAttackState))
				.events.Add(new AnimationEvent { time = AttackLength / 2, functionName = "AttackEvent", intParameter = i });
		}
		for (int n = 1; n <= 5; n++)
		{
			AnimatorState skill = controller.AddState("skill" + n, "attack", "skill" + n, AnimatorControllerParameterType.Trigger, SkillLength, typeof(CSkillState));
			foreach (HeroSkill heroSkill in Config.instance.HeroSkillList)
				if (heroSkill.HeroId == nCharacterId && (heroSkill.HeroSkillId + 4) % 5 + 1 == n)
					skill.events.Add(new AnimationEvent { time = SkillLength / 2, functionName = "SkillEvent", intParameter = heroSkill.HeroSkillId });
		}
		controller.AddState("run", "Move", "run", AnimatorControllerParameterType.Bool, 0f);
		controller.AddState("idle", "Idle", null, 0, 0f);
	}

	/// <summary>A monster's states: dead for good, its attack and its skill, each sending its hit event halfway, running, and idle.</summary>
	static RuntimeAnimatorController MonsterStates()
	{
		RuntimeAnimatorController controller = new RuntimeAnimatorController();
		controller.AddState("dead", "Dead", "dead", AnimatorControllerParameterType.Trigger, 0f);
		controller.AddState("attack", "attack", "attack1", AnimatorControllerParameterType.Trigger, 1f, typeof(CMonsterAttackState))
			.events.Add(new AnimationEvent { time = 0.5f, functionName = "AttackEvent" });
		controller.AddState("skill", "attack", "skill1", AnimatorControllerParameterType.Trigger, SkillLength, typeof(CMonsterSkillState))
			.events.Add(new AnimationEvent { time = SkillLength / 2, functionName = "SkillEffectEvent" });
		controller.AddState("run", "Move", "run", AnimatorControllerParameterType.Bool, 0f);
		controller.AddState("idle", "Idle", null, 0, 0f);
		return controller;
	}

	/// <summary>
	/// A field scene's portals: triggers tagged "Portal", named "Portal:id" as the code parses them, each facing the field's middle, 3 units
	/// behind its start position, as the code puts an arriving hero (InGameController.LookupsAndUsers.cs:319-322): a hero there stands outside it. The
	/// stand-in's boxes don't turn, and the data's portals stand on the diagonals: the trigger is narrow across x, so the start position,
	/// 2.1 units off on each axis, is outside it, and long along z, so a walk from the middle that isn't aimed straight at it enters it.
	/// </summary>
	static void AddPortals(string sSceneName)
	{
		int nContinentId = sSceneName == "Town" ? 0 : int.Parse(sSceneName.Split('_')[1]);
		foreach (Portal portal in Config.instance.ContinentList.Find(a => a.ContinentId == nContinentId).PortalList)
		{
			GameObject go = new GameObject("Portal:" + portal.PotalId);
			go.tag = "Portal";
			go.transform.forward = new Vector3(-portal.StartXPosition, 0f, -portal.StartZPosition);
			go.transform.position = new Vector3(portal.StartXPosition, portal.StartYPosition, portal.StartZPosition) - go.transform.forward * 3f;
			BoxCollider trigger = go.AddComponent<BoxCollider>();
			trigger.isTrigger = true;
			trigger.size = new Vector3(2f, 4f, 8f);
		}
	}

	/// <summary>
	/// The UI scene's field controls as it holds them: the skill swap and buff panels and the menu activation alert hidden until
	/// the code opens them, and the joystick's background, a quarter of whose width is the stick's reach.
	/// </summary>
	static void DeclareFieldPanels()
	{
		Transform canvas = GameObject.Find("Canvas").transform;
		foreach (string sPanel in new[] { "PanelSkill", "PanelBuff" })
			canvas.Find(sPanel).gameObject.SetActive(false);
		GameObject.Find("PanelMenuActivation").transform.Find("MenuActivationAlert").gameObject.SetActive(false);
		((RectTransform)canvas.Find("JoystickImg")).sizeDelta = new Vector2(280f, 280f);
	}

	/// <summary>The cursed dock: its view, and the NPC that its monsters chase.</summary>
	static void RegisterCursedDock()
	{
		DeclareMapImage("CursedDock");
		EngineHost.RegisterScene("CursedDock", () =>
		{
			new GameObject("CursedDock").AddComponent<CursedDockView>();
			new GameObject("CursedDockNpc").AddComponent<CCursedDockNpcControl>();
		});
	}
}

/// <summary>A monster model's script, as the scene it is made in has it: the cursed dock's monsters chase its NPC, the others are the field's.</summary>
sealed class MonsterModel : MonoBehaviour
{
	void Awake()
	{
		gameObject.AddComponent(FindObjectOfType<CursedDockView>() != null ? typeof(CCursedDockMonsterObject) : typeof(CMonsterObject));
	}
}
