using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Endless part of scene 1 and of the GamePlay prefab, set once the prefab is filled. In the
/// prefab: a pick for each level name that EndlessLevelConfs looks up, the one reward list, and
/// the extras that a level may bring. On the canvas: the swap and upgrade panels and the card
/// buttons of the level reward, the locked button that opens the Endless options, and the quick
/// start's list and its three item slots, which sit in the info that shows once one is bought.
/// </summary>
public static partial class GameScenes
{
	static void EndlessScene(UICanvas canvas, GameObject gamePlay)
	{
		EndlessLevelModeCtrl endless = gamePlay.GetComponent<EndlessLevelModeCtrl>();
		Transform confs = gamePlay.GetComponentInChildren<EndlessLevelConfs>(true).transform;
		// the picks: the one enemy, and a copy of it under each name that a wave card asks the
		// next level's pick for
		EnemyTypeList types = gamePlay.GetComponentInChildren<EnemyTypeList>(true);
		var pool = new List<ArcadeLevelPickConf.EnemyPickRow> { new ArcadeLevelPickConf.EnemyPickRow { EnemyWrap = types.EnemyTypes[0].EnemyWrap } };
		var typeRows = new List<EnemyTypeList.EnemyRuntimeData>(types.EnemyTypes);
		foreach (string name in new[] { "Enemy005_wrap_FastFish", "Enemy006_wrap_JumpWolf", "Enemy007_wrap_JumpPink",
			"Enemy010_wrap_FlameSkull", "Enemy011_wrap_Worm", "Enemy012_wrap_WormBig", "Enemy014_wrap_UndergroundBug",
			"Enemy015_wrap_UndergroundBugBig", "Enemy016_wrap_CrawlingHairBall", "Enemy024_wrap_Snake", "Enemy027_wrap_Gorilla",
			"Enemy028_wrap_Spore", "Enemy029_wrap_BubbleSuperBig", "Enemy032_wrap_BigGhost", "Enemy037_wrap_Zombie" })
		{
			EnemyWrapBase copy = Enemy();
			copy.name = name;
			pool.Add(new ArcadeLevelPickConf.EnemyPickRow { EnemyWrap = copy });
			typeRows.Add(new EnemyTypeList.EnemyRuntimeData { EnemyWrap = copy });
		}
		types.EnemyTypes = typeRows.ToArray();
		Transform picks = Node("EndlessArcadePickConf", confs, Vector3.zero);
		foreach (string level in new[] { "Level_1", "Level_2", "Level_3", "Level_Mid", "Level_High" })
		{
			ArcadeLevelPickConf pick = Child<ArcadeLevelPickConf>(picks.gameObject);
			pick.name = level;
			pick.EnemyPool = pool.ToArray();
			pick.GuessDPS = 50f;
		}
		// the reward list, the same as an Arcade level's
		ArcadeLevelRewardConf reward = RewardConf(Node("ArcadeLevelRewardConf", confs, Vector3.zero), "Level_Reg");

		// the extras, with the animations that their code plays (no frames), and their smoke
		NotCalculateThingsCtrl things = endless.NotCalculateThingCtrl;
		Extra<WallPusher>(ref things.WallPusherTpl);
		Extra<ProtectBar>(ref things.ProtectBarTpl);
		Extra<EnemyMandra>(ref things.MandraTpl, "Move");
		foreach (EnemyMotherAndChildren mother in new[] { (EnemyMotherAndChildren)Extra<EnemySnake>(ref things.BonusSnakeTpl, "Attack", "Move"),
			(EnemyMotherAndChildren)Extra<EnemyChest>(ref things.ChestTpl, "Attack", "Move") })
		{
			Empty(ref mother.TheWrap);
			Empty(ref mother.SourceWrap);
		}
		Sekiro sekiro = (Sekiro)Extra<Sekiro>(ref things.SekiroTpl, "Idle", "JumpStart", "JumpEnd", "Dart", "NearAttackStart",
			"NearAttackDoEnd", "DashStart", "DashAttacking", "PaperStart", "PaperAttacking", "PaperEnd", "FakeDeath");
		Extra<Enemy>(ref sekiro.DartTpl);
		Extra<SekiroPaperMan>(ref sekiro.PaperManTpl, "HStyle", "VStyle");
		GamePlayObjMgr objMgr = gamePlay.GetComponentInChildren<GamePlayObjMgr>(true);
		foreach (string smoke in new[] { "SekiroSmoke", "SekiroWoodSmoke", "StoneSmoke" })
		{
			Pool<SimpleParticleItem>(objMgr, "ParticleEnemyThingPools", smoke);
		}
		Pool<SpriteRenderer>(objMgr, "FXEnemyThingsPools", "SekiroWei");
		Pool<SpriteRenderer>(objMgr, "FXEnemyThingsPools", "SekiroFs");
		// what is set at run time stays empty, what shows at run time waits hidden
		Empty(ref endless.CurrentLevelCtrl);
		things.ChestItemEffect.gameObject.SetActive(false);
		things.PortalRuntime.gameObject.SetActive(false);
		things.DefenseGun.SetActive(false);

		// the level reward's swap and upgrade panels hand back to it; three face-down fate cards to tap
		UIPanelEndlessLevelComplete complete = canvas.PanelEndlessLevelComplete;
		complete.PanelChooseItemGunSwitch.IsUseForEndless = true;
		complete.PanelChooseItemSkillSwitch.IsUseForEndless = true;
		complete.PanelChooseItemGunUpgrade.IsUseForEndless = true;
		Transform cards = complete.CardCtrl.ChooseArea.transform;
		complete.CardCtrl.CardButtons = new[] { Item<Button>(cards, "Card0"), Item<Button>(cards, "Card1"), Item<Button>(cards, "Card2") };
		// the mode choice's Endless button, locked until a Normal run is passed or after 30 plays
		Button open = Item<Button>(canvas.PanelGuardSubMode.ModeSelect.transform, "BtnEndless");
		open.onClick.AddListener(canvas.PanelGuardSubMode.ShowEndlessMode);
		open.gameObject.AddComponent<EndlessLockCtrl>().Btn = open;
		// the quick start rolls from the same guns and skills
		EndlessQuickStartCtrl quick = canvas.PanelGuardSubMode.EndlessModeCtrl.QuickStartCtrl;
		quick.RewardConf.Guns = reward.Guns;
		quick.RewardConf.Skills = reward.Skills;
		foreach (UIItem item in new[] { quick.GunItem, quick.Skill0Item, quick.Skill1Item })
		{
			item.transform.SetParent(quick.GOQuickInfo.transform, false);
			Engine.Fill(item.gameObject);
		}
	}

	static ArcadeLevelRewardConf.ItemRewardConf[] Rewards(params string[] names)
	{
		return Array.ConvertAll(names, n => new ArcadeLevelRewardConf.ItemRewardConf { ItemClassName = n, RandomWeight = 1000 });
	}

	/// <summary>An extra in place of the template's placeholder: a wrap that is turned at random,
	/// its body T six units out walking in.</summary>
	static Enemy Extra<T>(ref EnemyWrapBase template, params string[] animations) where T : Enemy
	{
		Empty(ref template);
		GameObject wrap = Engine.NewPrefab(typeof(T).Name + "_wrap");
		template = wrap.AddComponent<EnemyWrapBase>();
		var body = new GameObject(typeof(T).Name, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Movement), typeof(LinarMovement), typeof(T));
		body.transform.SetParent(wrap.transform, false);
		body.transform.localPosition = new Vector3(0f, 6f, 0f);
		body.GetComponent<Movement>().Direction = new Vector2(0f, -1f);
		body.GetComponent<Movement>().VelocityValue = 1f;
		body.GetComponent<LinarMovement>().Mov = body.GetComponent<Movement>();
		template.TheEnemy = body.GetComponent<T>();
		Engine.Fill(wrap);
		Empty(ref template.EXOne);
		template.TheEnemy.SAnimator.AnimDefList = Array.ConvertAll(animations, a => new Simple2DAnimation { Name = a });
		return template.TheEnemy;
	}
}
