// The host's part: the game's scenes, built in code from its real classes. Scene files are not
// part of the scripts; art is a blank placeholder named for what it shows.
using System.Collections.Generic;
using EleckTek;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public const string Level = "Level";

	/// <summary>The panels and popups of the loaded scene.</summary>
	public static readonly List<GameObject> Panels = new List<GameObject>();

	public static void Register()
	{
		Engine.AddScene("Splash", Splash);
		Engine.AddScene("Menu", Menu);
		Engine.AddScene(Level, BuildLevel);
	}

	static GameObject Make(string name, string tag = "Untagged", Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var made = new GameObject(name) { tag = tag };
		made.transform.SetParent(parent);
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	static GameObject Prefab(string name, string tag = "Untagged")
	{
		var prefab = Engine.Prefab(name);
		prefab.tag = tag;
		return prefab;
	}

	static GameObject Panel(string name)
	{
		var panel = Make(name);
		panel.SetActive(false);
		Panels.Add(panel);
		return panel;
	}

	static Text Label(string name) => Make(name).AddComponent<Text>();

	static Image Icon(string name)
	{
		var icon = Make(name);
		icon.AddComponent<CanvasRenderer>();
		return icon.AddComponent<Image>();
	}

	static Sprite Art(string name) => new Sprite { name = name };

	static void Splash()
	{
		var splash = Make("Splash").AddComponent<SplashScene>();
		splash.DelaySeconds = 2;
		splash.SceneName = "Menu";
	}

	static void Menu()
	{
		Panels.Clear();
		var menu = Make("MenuController");
		menu.AddComponent<AudioSource>();
		var music = Make("MenuMusic");
		music.AddComponent<AudioSource>();
		var controller = menu.AddComponent<MenuSceneController>();
		controller.Music = music;
		controller.AboutUs = Panel("AboutUs");
		controller.Option = Panel("Option");
		controller.Helper = Panel("Helper");
		controller.SoundImg = Icon("SoundButton");
		controller.MusicImg = Icon("MusicButton");
		(controller.SoundOn, controller.SoundOff) = (Art("SoundOn"), Art("SoundOff"));
		(controller.MusisOn, controller.MusicOff) = (Art("MusicOn"), Art("MusicOff"));
		controller.SensitivitySlider = Make("Sensitivity", parent: controller.Option.transform).AddComponent<Slider>();
		controller.SensitivitySlider.onValueChanged += value => controller.AdjustSensitivity();
		controller.HighestScore = Label("BestLevel");

		var loading = menu.AddComponent<LoadingSceneController>();
		loading.LevelLoader = Level;
		loading.BackgroundLoader = Panel("LoadingBackground");
		loading.PopupNewGame = Panel("PopupNewGame");
		loading.PopupOldGame = Panel("PopupOldGame");
		menu.AddComponent<ResetLevelData>().LoadingScene = loading;
		menu.AddComponent<AdsStarter>();
		menu.AddComponent<HideNavigationBar>();
	}

	static void BuildLevel()
	{
		Panels.Clear();
		var control = Make("GameController", "GameController");
		control.AddComponent<AudioSource>();
		var pause = control.AddComponent<PauseController>();
		var game = control.AddComponent<GameSceneControl>();
		var sounds = control.AddComponent<GamePlaySceneController>();
		control.AddComponent<BuyMenu>();

		// HUD
		game.TimerText = Label("Timer");
		game.LevelIndexText = Label("Level");
		game.MissionText = Label("Mission");
		game.AmmoType = Label("Ammo");
		game.WeaponType = Label("Weapon");
		game.Health = Label("Health");
		game.TankQuestText = Label("TankQuest");
		game.AirplaneQuestText = Label("AirplaneQuest");
		game.AnotherQuestText = Label("AnotherQuest");
		game.ForegroundSprite = Make("HealthBar").transform;
		game.ForegroundTime = Make("TimeBar").transform;
		game.UIGameOverPanel = Panel("GameOverPanel");
		game.GameWiner = Panel("GameWinPanel");
		game.GameStart = Make("GameStart");
		game.ShieldButton = Icon("ShieldButton").gameObject;
		game.ShieldButton.GetComponent<Image>().enabled = false;
		game.ShieldButton.AddComponent<Button>().enabled = false;
		sounds.OptionGP = Panel("OptionGP");
		sounds.SoundImg = Icon("SoundButton");
		sounds.MusicImg = Icon("MusicButton");
		(sounds.SoundOn, sounds.SoundOff) = (Art("SoundOn"), Art("SoundOff"));
		(sounds.MusisOn, sounds.MusicOff) = (Art("MusicOn"), Art("MusicOff"));
		(sounds.Music, sounds.MusicPanelWin, sounds.MusicPanelLose) = (Make("Music"), Make("MusicWin"), Make("MusicLose"));
		var sensitivity = Make("Sensitivity", parent: sounds.OptionGP.transform).AddComponent<Slider>();

		// The player's tank, its turret with the camera, and its spawn points
		var player = Make("Player", "Player", x: 60, z: -60);
		game.Player = player;
		player.AddComponent<CharacterController>().radius = 3;
		sounds.TankEngineSound = Make("TankEngine", parent: player.transform);
		sounds.TankEngineSound.AddComponent<AudioSource>();
		var turret = Make("Turret", parent: player.transform, y: 2);
		var look = turret.AddComponent<MouseLook>();
		look.SensitiveSlider = sensitivity;
		sensitivity.onValueChanged += look.AdjustSensitivityX;
		Make("MainCamera", "MainCamera", turret.transform, 0, 5, -15).AddComponent<Camera>();
		var weapons = player.AddComponent<WeaponController>();
		var rocket = Make("Rocket", parent: turret.transform).AddComponent<WeaponLauncher>();
		rocket.Ammo = 20;
		weapons.WeaponLists = new[] { rocket, Make("Gatling-gun", parent: turret.transform).AddComponent<WeaponLauncher>() };
		weapons.CurrentCrossHair = Make("CrossHair");
		weapons.TargetLockedCrosshair = Make("TargetLockedCrossHair");
		var driving = player.AddComponent<PlayerController>();
		player.AddComponent<DamageManager>();
		player.AddComponent<HealthBar>().ForegroundSprite = Make("PlayerHealthBar", parent: player.transform, y: 6).transform;
		var hitEffect = player.AddComponent<ShowHitEffect>();
		hitEffect.Effect = Icon("HitEffect");
		(hitEffect.NormalDamageEffect, hitEffect.HugeDamageEffect) = (Art("NormalDamage"), Art("HugeDamage"));
		player.AddComponent<RandomSpawnOnStart>();
		Make("SpawnPoint", "PlayerSpawned");
		Make("SpawnPoint", "PlayerSpawned", x: -40, z: -40);

		// Enemy tanks and airplanes, with their spawners
		var wreck = Prefab("TankWreck");
		var explosion = Make("Explosion", parent: wreck.transform);
		explosion.AddComponent<AudioSource>();
		explosion.AddComponent<ExplosionController>();
		explosion.AddComponent<DestroyByTime>().DelayTime = 3;
		var tank = Prefab("EnemyTank", "EnemyLand");
		tank.AddComponent<Collider>().radius = 3;
		tank.AddComponent<Renderer>();
		tank.AddComponent<CullObject>();
		tank.AddComponent<NavMeshAgent>().speed = 10;
		tank.AddComponent<Rigidbody>();
		tank.AddComponent<AILook>();
		tank.AddComponent<AIEnemyLand>();
		tank.AddComponent<DamageManager>();
		tank.AddComponent<Rewards>().TankDead = new[] { wreck };
		var radarIcon = new Texture { name = "EnemyIcon" };
		tank.AddComponent<EnemyMap>().icon = radarIcon;
		var tankBar = Make("EnemyHealthBar", parent: tank.transform, y: 4).AddComponent<EnemyHealthBar>();
		tankBar.RadarObject = tank.transform;
		tankBar.HealthFront = Make("EnemyHealthFront", parent: tankBar.transform).transform;
		var plane = Prefab("Airplane", "EnemyFly");
		plane.AddComponent<NavMeshAgent>().speed = 30;
		plane.AddComponent<Patrol>();
		plane.AddComponent<DamageManager>();
		plane.AddComponent<EnemyMap>().icon = radarIcon;
		var landSpawner = Prefab("LandSpawner");
		landSpawner.AddComponent<Renderer>();
		var land = landSpawner.AddComponent<Spawner>();
		(land.ObjectSpawn, land.SpawnCooldown, land.PowerLevel) = (tank, 5, 1);
		var flySpawner = Prefab("FlySpawner").AddComponent<Spawner>();
		(flySpawner.ObjectSpawn, flySpawner.SpawnCooldown, flySpawner.PowerLevel) = (plane, 5, 2);
		var spawners = Make("SpawnerSystem").AddComponent<SpawnerSystem>();
		game.enemySpawn = spawners;
		spawners.LandSpawners = new[] { landSpawner };
		spawners.FlySpawners = new[] { flySpawner.gameObject };
		spawners.LandStartPositions = new[] { Make("LandStart", x: 200, z: 200).transform, Make("LandStart", x: -200, z: 250).transform };
		spawners.FlyStartPositions = new[] { Make("FlyStart", y: 80, z: 500).transform };
		Make("Destination", "Destination", x: 300, y: 80, z: 300);
		Make("Destination", "Destination", x: -300, y: 80, z: 300);
		Make("Destination", "Destination", y: 80, z: -300);

		// Bonus pickups dropped around the player
		var popup = Prefab("BonusPopup");
		popup.AddComponent<TextMesh>();
		popup.AddComponent<DestroyByTime>().DelayTime = 2;
		var supply = Make("BonusSupply").AddComponent<BonusSupply>();
		supply.supply = new[] { Bonus("BonusHP", 20, popup), Bonus("BonusTime", 30, popup), Bonus("BonusAmmo", 10, popup), Bonus("BonusShield", 0, popup) };
		(supply.Radius, supply.MaxCount, supply.DelaySpawn, supply.TimeStep) = (30, 4, 3, 2);

		// Mini-map, a tree that falls when crashed into, and the map's boundary
		var map = Make("MiniMap", "MiniMap").AddComponent<MiniMap>();
		(map.MiniMapGui, map.PlayerIcon, map.EnemyIcon) = (new GUIStyle(), new GUIStyle(), new GUIStyle());
		var fallingTree = Prefab("FallingTree");
		fallingTree.AddComponent<FallingTree>();
		var tree = Make("Tree", x: 3, z: 40);
		tree.AddComponent<Collider>().radius = 2;
		tree.AddComponent<DestroyOnCrash>().Effect = fallingTree;
		var boundary = Make("Boundary", x: 1100);
		boundary.AddComponent<Collider>().radius = 100;
		boundary.AddComponent<DestroyAll>();

		pause.PausedBehaviours = new Behaviour[] { driving, look };
	}

	static GameObject Bonus(string tag, int amount, GameObject popup)
	{
		var bonus = Prefab(tag, tag);
		var collider = bonus.AddComponent<Collider>();
		(collider.radius, collider.isTrigger) = (2, true);
		var item = bonus.AddComponent<BonusItem>();
		(item.Bonus, item.Effect) = (amount, popup);
		return bonus;
	}
}
