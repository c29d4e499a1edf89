using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules of play that need level content (enemies, maidens, kits, stations), which lives in the
// stage prefabs the project does not hold: each test builds the few pieces a rule needs and runs
// the scripts' own code on them, frame by frame.
public class PlayRuleTests : InProcess
{
	// A shot on a part scores the kill by part (head x8, both arms x4, body with an arm gone x2)
	// times the combo, which ends 2 s after the last kill; a shot kill gives energy by part.
	[Fact]
	public void KillScoresByPartTimesTheComboAndGivesEnergy()
	{
		StationHandler station = null;
		EnemyHandler zombie = null;
		Load(() =>
		{
			Add<ScoreHandler>("score");
			Add<SightHandler>("sight");
			station = Add<StationHandler>("station");
			zombie = Enemy(Host.NewPlaceholder("zombie"), EnemyHandler.ZOMBIE);
		});
		Armed(9);
		PlayerHandler.energyChargeFactor = 0.5f;
		Frames(1);
		Spawn(zombie, station, 5);
		Shoot(Part(zombie, BodyPartHandler.HEAD_PART));
		Assert.Equal(15 * 8, ScoreHandler.currentScore);
		Assert.Equal(0.15f, PlayerHandler.energyCharge, 3);
		Spawn(zombie, station, 5);
		Shoot(Part(zombie, BodyPartHandler.ARM_DX_PART));
		Shoot(Part(zombie, BodyPartHandler.ARM_SX_PART));
		Assert.Equal(120 + 15 * 4 * 2, ScoreHandler.currentScore);
		Assert.Equal(0.24f, PlayerHandler.energyCharge, 3);
		Frames(45);
		Assert.Equal(2, ScoreHandler.currentHitComboCount);
		Frames(10);
		Assert.Equal(0, ScoreHandler.currentHitComboCount);
		Assert.Equal(2, ScoreHandler.maxHitComboCount);

		Spawn(zombie, station, 5);
		Shoot(Part(zombie, BodyPartHandler.ARM_DX_PART));
		Shoot(Part(zombie, BodyPartHandler.BODY_PART));
		Shoot(Part(zombie, BodyPartHandler.BODY_PART));
		Assert.Equal(240 + 15 * 2, ScoreHandler.currentScore);
		Assert.Equal(0.3f, PlayerHandler.energyCharge, 3);
		Spawn(zombie, station, 5);
		for (int i = 0; i < 3; i++) Shoot(Part(zombie, BodyPartHandler.BODY_PART));
		Assert.Equal(270 + 15 * 2, ScoreHandler.currentScore);
		Assert.Equal(4, ScoreHandler.enemiesKilledCount);
	}

	// Energy past 1.25 is held there and offers one power at random; its button uses the power and
	// empties the energy.
	[Fact]
	public void EnergyPastFullOffersAPowerThatItsButtonUses()
	{
		LoopHandler loop = PlayStage(1);
		// The scene holds the power button hidden until the energy is full; a blank one is shown.
		loop.buttonPowerUpRenderer.gameObject.SetActive(false);
		Func<int> offered = () => new[] { LoopHandler.needPow01, LoopHandler.needPow02, LoopHandler.needPow03, LoopHandler.needPow04 }.Count(b => b);
		PlayerHandler.energyCharge = 1.25f;
		Frames(1);
		Assert.False(loop.buttonPowerUpRenderer.gameObject.activeSelf);
		PlayerHandler.energyCharge = 1.3f;
		Frames(1);
		Assert.Equal(1.25f, PlayerHandler.energyCharge);
		Assert.True(loop.buttonPowerUpRenderer.gameObject.activeSelf);
		Assert.Equal(1, offered());
		Assert.Matches("text textPower: > (Heaven Light|Time Freeze|Hell Blast|Holy Arrows)\n", printed.ToString());
		Tap("buttonPowerUpRenderer");
		Assert.Equal(0, PlayerHandler.energyCharge);
		Assert.Equal(0, offered());
		Assert.False(loop.buttonPowerUpRenderer.gameObject.activeSelf);
	}

	// Hell blast kills the enemies it reaches in front of the player; holy arrows take the place of
	// three shots (no ammo spent) and kill the enemy they hit. Power kills give no energy.
	[Fact]
	public void HellBlastAndHolyArrowsKillWithoutEnergy()
	{
		StationHandler station = null;
		EnemyHandler zombie = null;
		Load(() =>
		{
			Add<ScoreHandler>("score");
			GameObject arrow = Prefab(Bin, "HolyArrow");
			arrow.layer = StageHandler.EXPLOSION;
			Host.AddComponent<CapsuleCollider>(arrow).isTrigger = true;
			Host.AddComponent<HolyArrowHandler>(arrow.transform.Find("Arrow").gameObject);
			Add<SightHandler>("sight").holyArrowPrefab = arrow.transform;
			Add<PlayerHandler>("player");
			GameObject blast = Host.NewPlaceholder("FxHellBlast");
			blast.layer = StageHandler.EXPLOSION;
			Host.AddComponent<BoxCollider>(blast).isTrigger = true;
			station = Add<StationHandler>("station");
			zombie = Enemy(Host.NewPlaceholder("zombie"), EnemyHandler.ZOMBIE);
		});
		Armed(7);
		Frames(1);
		PlayerHandler.state = PlayerHandler.LIVE;
		Spawn(zombie, station, 2);
		Use(ref LoopHandler.needPow03);
		Frames(5);
		Assert.True(zombie.isFree);
		Assert.Equal(15, ScoreHandler.currentScore);
		Frames(60);

		Use(ref LoopHandler.needPow04);
		for (int shot = 0; shot < 3; shot++)
		{
			Spawn(zombie, station, 5);
			PlayerHandler.executeShootAction = true;
			Frames(20);
			Assert.True(zombie.isFree);
		}
		Assert.Equal(15 + 15 * (1 + 2 + 3), ScoreHandler.currentScore);
		Assert.Equal(0, PlayerHandler.energyCharge);
		Assert.Equal(7, PlayerHandler.primaryCurrentShots);
		Assert.False(PlayerHandler.holyArrowActive);
		// An arrow flies 10 units: an enemy 13 units off is out of its reach.
		Use(ref LoopHandler.needPow04);
		Spawn(zombie, station, 13);
		PlayerHandler.executeShootAction = true;
		Frames(40);
		Assert.False(zombie.isFree);
	}

	// Time freeze halves the enemies' speed for a while; heaven light heals the player 1 hp every
	// 6 s, three times.
	[Fact]
	public void TimeFreezeSlowsEnemiesAndHeavenLightHeals()
	{
		EnemyPoolManager pool = null;
		StationHandler station = null;
		Load(() =>
		{
			Add<PlayerHandler>("player");
			pool = Pool(Add<EnemyPoolManager>("pool"));
			station = Station(Host.NewPlaceholder("station"), Generator(new Vector3(0, 0, 12), 1, Host.NewObject("node").transform));
		});
		pool.Init();
		LoopHandler.statUpgradeState[0] = 2;
		Frames(1);
		Assert.Equal(5, PlayerHandler.maxHp);
		station.Init();
		Frames(60);
		Transform zombie = Released(pool)[0].transform;
		float z = zombie.position.z;
		Frames(15);
		Assert.Equal(1f, z - zombie.position.z, 2);
		Use(ref LoopHandler.needPow02);
		PlayerHandler.hp = 1;
		Use(ref LoopHandler.needPow01);
		z = zombie.position.z;
		Frames(15);
		Assert.Equal(0.5f, z - zombie.position.z, 2);
		Frames(170);
		Assert.Equal(2, PlayerHandler.hp);
		Assert.False(PlayerHandler.timeFreezeActive);
		z = zombie.position.z;
		Frames(15);
		Assert.Equal(1f, z - zombie.position.z, 2);
		Frames(180 * 3);
		Assert.Equal(4, PlayerHandler.hp);
	}

	// A zombie that reaches the player strikes it; at hp 0 the game is over, and the continue (a
	// video watched) revives the player once: the next death ends the stage.
	[Fact]
	public void EnemyReachingThePlayerKillsItAndTheContinueRevivesItOnce()
	{
		PlayStage(1);
		Until(() => PlayerHandler.hp < 3);
		Assert.Equal(2, PlayerHandler.hp);
		Assert.True(PlayerHandler.isHit);
		Assert.Equal(LoopHandler.PLAY_STATE, LoopHandler.loopMainState);
		Until(() => LoopHandler.loopMainState != LoopHandler.PLAY_STATE);
		Assert.Equal(PlayerHandler.DEAD, PlayerHandler.state);
		Wait(1);
		Assert.Contains("text textGameOver: Continue?", printed.ToString());
		Tap("buttonSaveMeRenderer");
		Assert.Equal(PlayerHandler.LIVE, PlayerHandler.state);
		Assert.Equal(1, PlayerHandler.hp);
		Assert.True(PlayerHandler.isInvincible);
		Wait(3);
		Assert.Equal(LoopHandler.PLAY_STATE, LoopHandler.loopMainState);
		Assert.Equal(1, PlayerHandler.hp);
		Until(() => LoopHandler.loopMainState != LoopHandler.PLAY_STATE);
		Wait(1);
		Assert.EndsWith("text textGameOver: You are dead!\n", printed.ToString());
	}

	// A shot maiden costs 1000 points but never takes the score below 0; a maiden still there when
	// her station ends is saved for 500.
	[Fact]
	public void ShotMaidenCostsUpTo1000AndASavedOneGives500()
	{
		EnemyPoolManager pool = null;
		StationHandler station = null;
		Load(() =>
		{
			Add<ScoreHandler>("score");
			Add<SightHandler>("sight");
			pool = Pool(Add<EnemyPoolManager>("pool"));
			station = Station(Host.NewPlaceholder("station"), Generator(new Vector3(0, 0, 6), 1, Host.NewObject("node").transform));
			for (int i = 0; i < 3; i++) Marker(station, StageHandler.MAIDEN, new Vector3(3 * i, 0, 5));
		});
		pool.Init();
		Armed(7);
		Frames(1);
		station.AwakeMaidens();
		station.Init();
		ScoreHandler.ComputeScore(1500, false, Vector3.zero);
		Frames(2);
		MaidenHandler[] maidens = Maidens(pool);
		Assert.Equal(3, maidens.Length);
		Shoot(maidens[0]);
		Assert.Equal(500, ScoreHandler.currentScore);
		Shoot(maidens[1]);
		Assert.Equal(0, ScoreHandler.currentScore);
		Assert.Single(Maidens(pool));
		Frames(30);
		Shoot(Part(Released(pool)[0], BodyPartHandler.HEAD_PART));
		Assert.Equal(StationHandler.END, station.stationState);
		Assert.Equal(15 * 8 + 500, ScoreHandler.currentScore);
		Assert.Equal(1, ScoreHandler.savedGirlsCount);
	}

	// A vampire that reaches a maiden turns her: she is lost (-1000) and a female vampire takes her
	// place, to run on along the vampire's path.
	[Fact]
	public void VampireReachingAMaidenTurnsHer()
	{
		EnemyPoolManager pool = null;
		StationHandler station = null;
		Load(() =>
		{
			Add<ScoreHandler>("score");
			pool = Pool(Add<EnemyPoolManager>("pool"));
			Transform node = Host.NewObject("node").transform;
			node.position = new Vector3(0, 0, 5);
			EnemyGenerator generator = Generator(new Vector3(0, 0, 11), 0, node);
			generator.enemyVampireCount = 1;
			station = Station(Host.NewPlaceholder("station"), generator);
			Marker(station, StageHandler.MAIDEN, node.position);
		});
		pool.Init();
		Armed(7);
		Frames(1);
		station.AwakeMaidens();
		station.Init();
		ScoreHandler.ComputeScore(1500, false, Vector3.zero);
		MaidenHandler maiden = Maidens(pool)[0];
		Until(() => maiden.isFree);
		Assert.Equal(500, ScoreHandler.currentScore);
		Assert.Equal(2, Released(pool).Length);
		EnemyHandler turned = Released(pool).Single(e => e.enemySubType == EnemyHandler.VAMPIRE_F);
		Assert.Equal(new Vector3(0, 0, 5), turned.transform.position);
	}

	// A kit shot gives its bonus: health (never past full), money, energy or score.
	[Fact]
	public void ShotKitsGiveHealthMoneyEnergyAndScore()
	{
		StationHandler station = null;
		int[] types = { BonusHandler.KIT_HEALTH, BonusHandler.KIT_HEALTH, BonusHandler.KIT_MONEY, BonusHandler.KIT_POWERS, BonusHandler.KIT_SCORE };
		BonusHandler[] kits = new BonusHandler[types.Length];
		Load(() =>
		{
			Add<ScoreHandler>("score");
			Add<SightHandler>("sight");
			Add<PlayerHandler>("player");
			station = Add<StationHandler>("station");
			for (int i = 0; i < kits.Length; i++)
			{
				Transform holder = station.transform.Find("kit" + i);
				holder.position = new Vector3(3 * i, 0, 5);
				kits[i] = Host.AddComponent<BonusHandler>(Target(holder, StageHandler.KIT));
				kits[i].bonusType = types[i];
			}
			// A part of a kit on the kit layer, with no bonus of its own.
			GameObject part = Host.NewObject("part");
			part.layer = StageHandler.KIT;
			part.transform.parent = kits[0].transform;
		});
		Armed(7);
		Frames(1);
		PlayerHandler.state = PlayerHandler.LIVE;
		PlayerHandler.hp = 2;
		station.AwakeKits();
		Frames(40);
		Shoot(kits[0]);
		Assert.Equal(3, PlayerHandler.hp);
		Shoot(kits[1]);
		Assert.Equal(3, PlayerHandler.hp);
		Shoot(kits[2]);
		Assert.Equal(10, ScoreHandler.bonusCoinsEarned);
		Assert.Contains("text textCoins: +10 $", printed.ToString());
		Shoot(kits[3]);
		Assert.Equal(0.1f, PlayerHandler.energyCharge, 3);
		Shoot(kits[4]);
		Assert.Equal(50, ScoreHandler.currentScore);
		Assert.Equal(50, ScoreHandler.bonusScoreObtained);
		Assert.All(kits, kit => Assert.True(kit.isFree));
	}

	// A station's generators run in turn: a static one sets its enemies on its markers, then a
	// dynamic one releases its own a second apart; the station ends once all of them are dead.
	[Fact]
	public void GeneratorsReleaseTheirEnemiesAndTheStationEndsWhenAllAreDead()
	{
		EnemyPoolManager pool = null;
		StationHandler station = null;
		EnemyGenerator dynamic = null;
		Load(() =>
		{
			pool = Pool(Add<EnemyPoolManager>("pool"));
			Transform node = Host.NewObject("node").transform;
			EnemyGenerator placed = Generator(new Vector3(0, 0, 6), 0, node);
			placed.genType = EnemyGenerator.STATIC;
			Marker(placed, StageHandler.ZOMBIE, new Vector3(2, 0, 6));
			dynamic = Generator(new Vector3(0, 0, 6), 1, node);
			station = Station(Host.NewPlaceholder("station"), placed, dynamic);
		});
		pool.Init();
		PlayerHandler.shootDamage = 1;
		Frames(1);
		station.AwakeStaticEnemyGen();
		station.Init();
		Frames(2);
		Assert.Equal(StationHandler.LIVE, station.stationState);
		Assert.Equal(new Vector3(2, 0, 6), Released(pool).Single().transform.position);
		Frames(60);
		Assert.Single(Released(pool));
		Assert.Equal(EnemyGenerator.NONE, dynamic.genState);
		Part(Released(pool)[0], BodyPartHandler.HEAD_PART).SetBodyPartHit();
		Frames(20);
		Assert.Empty(Released(pool));
		Frames(30);
		Assert.Single(Released(pool));
		Assert.Equal(StationHandler.LIVE, station.stationState);
		Part(Released(pool)[0], BodyPartHandler.HEAD_PART).SetBodyPartHit();
		Frames(10);
		Assert.Equal(StationHandler.END, station.stationState);
	}

	// The score gives 1 to 3 stars by the stage's thresholds (none when the player died); saving
	// keeps the best stars, adds the coins and unlocks the next stage once the stars suffice.
	[Fact]
	public void SavedStageKeepsItsBestStarsAddsCoinsAndUnlocksTheNext()
	{
		StageHandler stage = null;
		Load(() => stage = Add<StageHandler>("stage"));
		// A fresh save: stage 1 open, the others locked.
		for (int i = 1; i < LoopHandler.stagesUnlockedState.Length; i++) LoopHandler.stagesUnlockedState[i] = -1;
		StageHandler.currentStage = 1;
		PlayerHandler.bonusMoneyFactor = 0.5f;
		ScoreHandler.bonusCoinsEarned = 10;
		ScoreHandler.currentScore = 450;
		stage.SaveData();
		Assert.Equal(3, ScoreHandler.starsCollectedCount);
		Assert.Equal(10 + 4 + 2, LoopHandler.availableCoins);
		Assert.Equal(16, PlayerPrefs.GetInt("availableCoins", -9));
		Assert.Equal(3, PlayerPrefs.GetInt("stage0State", -9));
		Assert.Equal(0, PlayerPrefs.GetInt("stage1State", -9));

		StageHandler.currentStage = 2;
		StageHandler.starsNeededForNextStage = 5;
		ScoreHandler.bonusCoinsEarned = 0;
		ScoreHandler.currentScore = 399;
		stage.SaveData();
		Assert.Equal(1, ScoreHandler.starsCollectedCount);
		Assert.Equal(-1, LoopHandler.stagesUnlockedState[2]);
		ScoreHandler.currentScore = 400;
		PlayerHandler.state = PlayerHandler.DEAD;
		stage.SaveData();
		Assert.Equal(0, ScoreHandler.starsCollectedCount);
		Assert.Equal(1, PlayerPrefs.GetInt("stage1State", -9));
		Assert.Equal(-1, LoopHandler.stagesUnlockedState[2]);
		PlayerHandler.state = PlayerHandler.LIVE;
		stage.SaveData();
		Assert.Equal(2, ScoreHandler.starsCollectedCount);
		Assert.Equal(0, PlayerPrefs.GetInt("stage2State", -9));
	}

	// The camera turns toward each station on the way there; it comes to one it already faces
	// with nothing to turn.
	[Fact]
	public void PlayerWalksToAStationAlreadyInView()
	{
		PlayerHandler player = null;
		StationHandler station = null;
		Load(() =>
		{
			player = Add<PlayerHandler>("player");
			station = Station(Host.NewPlaceholder("station"));
		});
		Frames(1);
		station.transform.position = new Vector3(0, 0, 5);
		player.SetNextStation(station, false);
		PlayerHandler.state = PlayerHandler.LIVE;
		PlayerHandler.subState = PlayerHandler.MOVE;
		Frames(5);
		Assert.Equal(0.15f * PlayerHandler.CAMERA_ROT_SPEED, PlayerHandler.cameraRotSpeed);
		Frames(150);
		Assert.Equal(station.transform.position, PlayerHandler.cameraTransform.position);
	}

	// A brick stays in play until the player touches it; the touch frees it the next frame.
	[Fact]
	public void BrickStaysUntilThePlayerTouchesIt()
	{
		ElementHandler brick = null;
		Load(() => brick = Add<ElementHandler>("brick"));
		Frames(1);
		brick.InitElement(Vector3.zero, Vector3.zero);
		Frames(10);
		Assert.Equal(ElementHandler.LIVE, brick.state);
		brick.OnTriggerEnter(Target(brick.transform, StageHandler.PLAYER).collider);
		Frames(2);
		Assert.True(brick.isFree);
	}

	// A body that leaves the view is destroyed with the blood pool it left on the floor.
	[Fact]
	public void BodyLeavingTheViewTakesItsBloodPool()
	{
		RagdollHandler body = null;
		Load(() => body = Add<RagdollHandler>("body"));
		Frames(1);
		body.OnTriggerEnter(Target(body.transform, StageHandler.PLANE).collider);
		Frames(2);
		GameObject pool = Host.FindObject("fxBloodPoolPrefab(Clone)");
		Assert.NotNull(pool);
		body.toDestroy = true;
		Frames(1);
		Assert.True(pool == null);
	}

	// With no dpi reported, the sight's size comes from the screen width: an eighth of it on a
	// phone, up to 150 px.
	[Fact]
	public void SightOnAScreenWithNoDpiIsSizedByItsWidth()
	{
		SightHandler sight = null;
		Load(() => sight = Add<SightHandler>("sight"));
		LoopHandler.xWidth = 1000;
		Frames(1);
		Assert.Equal(125, sight.GetComponent<GUITexture>().pixelInset.width);
	}

	// An outdoor stage at sunset or at night is lit by its own light, not the day light.
	[Fact]
	public void OutdoorStageIsLitByTheLightOfItsTime()
	{
		StageHandler stage = null;
		Load(() => stage = Add<StageHandler>("stage"));
		Frames(1);
		// The scene holds the lights off until a stage is set up.
		foreach (GameObject light in new[] { stage.dayLight, stage.sunsetLight, stage.nightLight }) light.SetActive(false);
		Host.AddComponent<EnvHandler>((GameObject)Resources.Load("Stages/Stage-01")).envTime = StageHandler.ENV_SUNSET;
		Host.AddComponent<EnvHandler>((GameObject)Resources.Load("Stages/Stage-02")).envTime = StageHandler.ENV_NIGHT;
		stage.CreateStage(1);
		Assert.True(stage.sunsetLight.activeSelf);
		stage.CreateStage(2);
		Assert.True(stage.nightLight.activeSelf);
		Assert.False(stage.dayLight.activeSelf);
	}

	// ---- Shared helpers: the level content the rules need.

	// The loaded prefab the tests' own prefabs hang under.
	const string Bin = "Stages/Stage-20-Dungeon";

	public override void Dispose()
	{
		string output = printed.ToString();
		base.Dispose();
		Assert.DoesNotContain("exception ", output);
	}

	// A child of a loaded prefab: out of the scene, as a prefab is.
	static GameObject Prefab(string prefab, string name)
	{
		return ((GameObject)Resources.Load(prefab)).transform.Find(name).gameObject;
	}

	// A collider on the layer under the parent, for a shot or a touch to hit (not a blank object,
	// which would answer SightHandler's look for a body part with a blank one).
	static GameObject Target(Transform parent, int layer)
	{
		GameObject target = Host.NewObject("target");
		target.layer = layer;
		Host.AddComponent<BoxCollider>(target);
		target.transform.parent = parent;
		target.transform.localPosition = Vector3.zero;
		return target;
	}

	// An enemy of this type on the object, with its collider and a kinematic body, and its head,
	// body and arms as colliders on the ENEMY layer, 2 units apart.
	static EnemyHandler Enemy(GameObject o, int type)
	{
		EnemyHandler enemy = Host.AddComponent<EnemyHandler>(o);
		enemy.enemyType = type;
		enemy.rootCollider = Host.AddComponent<BoxCollider>(o);
		Host.AddComponent<Rigidbody>(o).isKinematic = true;
		for (int part = 0; part < 4; part++)
		{
			Transform t = o.transform.Find("part" + part);
			t.gameObject.layer = StageHandler.ENEMY;
			t.localPosition = new Vector3(2 * part, 0, 0);
			Host.AddComponent<BoxCollider>(t.gameObject);
			BodyPartHandler handler = Host.AddComponent<BodyPartHandler>(t.gameObject);
			handler.bodyPartType = part;
			handler.enemyScript = enemy;
		}
		return enemy;
	}

	// The pool's zombies, male and female vampires (and maidens) from prefabs made here: in the
	// scene when the pool is filled before they start, else out of it (and no maidens).
	static EnemyPoolManager Pool(EnemyPoolManager pool, bool inScene = true)
	{
		Func<string, GameObject> make = name => inScene ? Host.NewPlaceholder(name) : Prefab(Bin, name);
		pool.enemyZombie01Prefab = pool.enemyZombie02Prefab = pool.enemyZombie03Prefab = pool.enemyZombie04Prefab = Enemy(make("Zombie"), EnemyHandler.ZOMBIE).transform;
		pool.enemyVampireMale01Prefab = pool.enemyVampireMale02Prefab = pool.enemyVampireMale03Prefab = Enemy(make("VampireM"), EnemyHandler.VAMPIRE).transform;
		pool.enemyVampireFem01Prefab = pool.enemyVampireFem02Prefab = pool.enemyVampireFem03Prefab = Enemy(make("VampireF"), EnemyHandler.VAMPIRE).transform;
		if (!inScene) return pool;
		GameObject maiden = make("Maiden");
		maiden.layer = StageHandler.MAIDEN_RANGE;
		Host.AddComponent<BoxCollider>(maiden).isTrigger = true;
		Host.AddComponent<MaidenHandler>(maiden);
		Target(maiden.transform, StageHandler.MAIDEN_TARGET);
		pool.maidenPrefab = maiden.transform;
		return pool;
	}

	static StationHandler Station(GameObject o, params EnemyGenerator[] generators)
	{
		StationHandler station = Host.AddComponent<StationHandler>(o);
		station.enemyGenList = generators;
		return station;
	}

	// A dynamic generator here releasing zombies a second apart, that walk to the node.
	static EnemyGenerator Generator(Vector3 at, int zombies, Transform node, GameObject o = null)
	{
		EnemyGenerator generator = Host.AddComponent<EnemyGenerator>(o ?? Host.NewPlaceholder("generator"));
		generator.transform.position = at;
		generator.enemyZombieCount = zombies;
		generator.enemyStartState = EnemyHandler.WALK;
		generator.enemyBaseSpeed = 2f;
		generator.pathNodeList = new[] { node };
		generator.doorToOpen = null;
		return generator;
	}

	// A spot the stage marks under a station or a generator, by name: a maiden's or an enemy's.
	static void Marker(Component parent, string name, Vector3 at)
	{
		Transform marker = parent.transform.Find(name + at);
		marker.name = name;
		marker.position = at;
	}

	// The game from the start into stage 1, whose prefab gets two stations: an empty start and, 2
	// units on, one whose generator 6 units further releases zombies that walk to the player. Tips
	// are off. Returns once the player has reached the second station.
	LoopHandler PlayStage(int zombies)
	{
		PlayerPrefs.SetInt("howToOn", 0);
		LoopHandler loop = LoadGame();
		Pool(loop.stageScript.enemyPoolScript, false);
		GameObject player = Prefab(Bin, "Player");
		player.layer = StageHandler.PLAYER;
		Host.AddComponent<BoxCollider>(player).isTrigger = true;
		loop.stageScript.playerPrefab = player.transform;
		loop.stageScript.sightPrefab = Host.AddComponent<SightHandler>(Prefab(Bin, "Sight")).transform;
		GameObject start = Prefab("Stages/Stage-01", "Station0"), next = Prefab("Stages/Stage-01", "Station1");
		start.transform.position = new Vector3(0, 0, 10);
		next.transform.position = new Vector3(0, 0, 12);
		Station(start);
		EnemyGenerator generator = Generator(new Vector3(0, 0, 18), zombies, next.transform, next.transform.Find("Generator").gameObject);
		Station(next, generator).stationID = 1;
		PlayStageOne();
		// A blank stage root answers EnvHandler's light check with a blank light, so the stand-in
		// turns it off with all in it; the real stage stays on.
		Until(() => Host.FindObject("Stage-01(Clone)") != null);
		foreach (Component t in Host.FindObject("Stage-01(Clone)").transform.GetComponentsInChildren(typeof(Transform), true)) t.gameObject.SetActive(true);
		Until(() => StageHandler.stageState == StageHandler.UPDATING && PlayerHandler.subState == PlayerHandler.NONE);
		return loop;
	}

	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 900 && !done(); i++) Frames(1);
	}

	static MaidenHandler[] Maidens(EnemyPoolManager pool)
	{
		return pool.GetComponentsInChildren(typeof(MaidenHandler), true).Cast<MaidenHandler>().Where(m => !m.isFree).ToArray();
	}

	// The pool's enemies out in play.
	static EnemyHandler[] Released(EnemyPoolManager pool)
	{
		return pool.GetComponentsInChildren(typeof(EnemyHandler), true).Cast<EnemyHandler>().Where(e => !e.isFree).ToArray();
	}

	static BodyPartHandler Part(EnemyHandler enemy, int part)
	{
		return enemy.GetComponentsInChildren(typeof(BodyPartHandler), true).Cast<BodyPartHandler>().First(p => p.bodyPartType == part);
	}

	// Takes the enemy out of the pool this far in front of the camera, bound for a node beyond; it
	// waits (BORN, and can be shot) until its station is live.
	static void Spawn(EnemyHandler enemy, StationHandler station, float z)
	{
		Transform node = Host.NewObject("node").transform;
		node.position = new Vector3(0, 0, 10);
		enemy.InitElement(new Vector3(0, 0, z), Vector3.zero, EnemyHandler.WALK, 1f, 0, new[] { node }, station, false);
	}

	// The player is alive with the first pistol and this many shots, the loop in play and tips off.
	static void Armed(int shots)
	{
		LoopHandler.xWidth = 1280;
		LoopHandler.yHeight = 720;
		LoopHandler.loopMainState = LoopHandler.PLAY_STATE;
		LoopHandler.loopSubState = LoopHandler.UPDATE_STATE;
		LoopHandler.enableHowToPlay = 0;
		PlayerHandler.state = PlayerHandler.LIVE;
		PlayerHandler.gunEnabled = PlayerHandler.primaryEnabled = true;
		PlayerHandler.primaryCurrentShots = PlayerHandler.maxShots = shots;
		PlayerHandler.shootSpeedTTL = 0.3f;
		PlayerHandler.shootDamage = 1;
	}

	// Moves the camera 5 units in front of the target, fires once, and waits for the next shot.
	static void Shoot(Component target)
	{
		Camera.main.transform.parent.position = target.transform.position - new Vector3(0, 0, 5);
		PlayerHandler.executeShootAction = true;
		Frames(12);
	}

	// The player uses the power the flag asks for.
	static void Use(ref bool power)
	{
		power = true;
		PlayerHandler.executePowUpAction = true;
		Frames(1);
	}
}
