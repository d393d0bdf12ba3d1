/*
 * Tests the player tank in the level scene: driving, turning and turret aim under the saved
 * sensitivity, spawn placement, bonus supply drops and pickups, damage feedback, and enemy health
 * and death.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
	/// <summary>
	/// Looked up by tag on each use, so each use reaches the player of the scene loaded last.
	/// </summary>
	static GameObject Player => GameObject.FindGameObjectWithTag("Player");

	[Fact]
	public void TankDrivesAndTurnsAndTheTurretLooksWithTheSavedSensitivity()
	{
		PlayerPrefs.SetFloat("SensitiveValue", 0.25f);
		Load(Scenes.Level);
		Run("frames 1");
		var start = Player.transform.position;
		Run("axis VerticalMove 1", "frames 50", "axis VerticalMove 0");
		// Full forward input for 50 frames (1 s) moves the tank 10 units, and full turn input
		// turns it 30 degrees in the same time.
		Assert.Equal(10f, Vector3.Distance(start, Player.transform.position), 1);
		Run("axis HorizontalMove 1", "frames 50", "axis HorizontalMove 0");
		Assert.Equal(30f, Player.transform.rotation.eulerAngles.y, 1);
		var turret = Find<MouseLook>().transform;
		Run("axis HorizontalRotate 1", "axis VerticalRotate 1", "frames 20", "axis HorizontalRotate 0", "axis VerticalRotate 0");
		// After 20 frames at sensitivity 0.25, the turret yaws to 5, and localEulerAngles wraps a
		// pitch of -20 into 340. Comparing through ToString rounds to two decimals, which absorbs
		// float error.
		Assert.Equal(new Vector3(340, 5, 0).ToString(), turret.localEulerAngles.ToString());
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("SensitiveValue"));
	}

	[Fact]
	public void PlayerStartsOnOneOfTheSpawnPoints()
	{
		Load(Scenes.Level);
		Run("frames 1");
		Assert.Contains(Tagged("PlayerSpawned"), p => p.transform.position.ToString() == Player.transform.position.ToString());
	}

	[Fact]
	public void BonusSupplyDropsItsItemsAroundThePlayerOneByOne()
	{
		Load(Scenes.Level);
		// Nothing is picked up here: the items are dropped where no collider reaches.
		Player.GetComponent<CharacterController>().radius = 0;
		foreach (var bonus in Find<BonusSupply>().supply)
			bonus.GetComponent<Collider>().radius = 0;
		var tags = new[] { "BonusHP", "BonusTime", "BonusAmmo", "BonusShield" };
		int Dropped() => tags.Sum(t => Tagged(t).Length);
		// The first drop lands between 140 and 160 frames and the fourth by frame 560, each within
		// 43 units of the player.
		Run("frames 140");
		Assert.Equal(0, Dropped());
		Run("frames 20");
		Assert.Equal(1, Dropped());
		Run("frames 400");
		Assert.Equal(4, Dropped());
		foreach (var item in tags.SelectMany(Tagged))
			Assert.InRange(Vector3.Distance(item.transform.position, Player.transform.position), 0, 43);
	}

	[Fact]
	public void PickupsGiveCappedHpAndTimeAmmoAndTheShieldButtonWithPopupAndSound()
	{
		Load(Scenes.Level);
		Run("frames 1");
		var supply = Find<BonusSupply>().supply;
		var body = Player.GetComponent<DamageManager>();
		var game = Find<GameSceneControl>();
		// HP 90 + 20 caps at 100. On the timer, 40 s used minus 30 leaves 10 s used.
		body.HP = 90;
		game.TimerCondition = game.MaxTimerCondition - 40;
		foreach (var bonus in supply)
			Object.Instantiate(bonus, Player.transform.position, Quaternion.identity);
		Run("frames 1");
		Assert.Equal(100, body.HP);
		Assert.Equal(game.MaxTimerCondition - 10, game.TimerCondition, 1);
		Assert.Equal(new[] { 30, 10 }, Player.GetComponentsInChildren<WeaponLauncher>().Select(w => w.Ammo));
		var shield = GameObject.Find("ShieldButton");
		Assert.True(shield.GetComponent<Button>().enabled && shield.GetComponent<Image>().enabled);
		Assert.Equal(new[] { "+ 20 HP", "+ 30 s", "+ 10 Ammo", "Energy Shield" }, Player.GetComponentsInChildren<TextMesh>().Select(t => t.text));
		Assert.Contains("PickItem", AudioController.Playing);
		Assert.Empty(Tagged("BonusHP"));

		// Both values cap again: 95 + 20 gives 100, and 10 s used minus 30 gives a full timer, not
		// more.
		body.HP = 95;
		Object.Instantiate(supply[0], Player.transform.position, Quaternion.identity);
		Object.Instantiate(supply[1], Player.transform.position, Quaternion.identity);
		Run("frames 1");
		Assert.Equal(100, body.HP);
		Assert.Equal(game.MaxTimerCondition, game.TimerCondition, 1);
	}

	[Fact]
	public void HitsLowerHpShowTheFadingOverlayAndTheHealthBars()
	{
		Load(Scenes.Level);
		// A hit of 40 leaves 60 HP, which scales both health bars to 0.6 of full and shows
		// NormalDamage.
		Run("frames 1", "hit Player 40", "frames 1");
		var hit = Find<ShowHitEffect>();
		var overlay = hit.Effect.GetComponent<CanvasRenderer>();
		Assert.Equal(60, Player.GetComponent<DamageManager>().HP);
		Assert.Equal("NormalDamage", hit.Effect.sprite.name);
		Assert.True(overlay.GetAlpha() > 0.9f);
		Assert.Equal("60", Find<GameSceneControl>().Health.text);
		Assert.Equal(0.6f, Player.GetComponent<HealthBar>().ForegroundSprite.localScale.x, 3);
		Assert.Equal(0.6f, Find<GameSceneControl>().ForegroundSprite.localScale.x, 3);
		// A further 41 leaves 19 HP and shows HugeDamage, and the overlay has faded to 0 within
		// 160 frames.
		Run("hit Player 41", "frames 160");
		Assert.Equal("HugeDamage", hit.Effect.sprite.name);
		Assert.Equal(0f, overlay.GetAlpha());
		// Once HP drops below 0, the display shows 0 and an empty bar, yet the Player object
		// remains.
		Run("hit Player 100", "frames 1");
		Assert.Equal("0", Find<GameSceneControl>().Health.text);
		Assert.Equal(0f, Find<GameSceneControl>().ForegroundSprite.localScale.x);
		Assert.NotNull(Player);
	}

	[Fact]
	public void EnemyHealthBarDropsAndADeadEnemyIsCountedAndLeavesItsWreck()
	{
		Load(Scenes.Level);
		FramesUntil(() => Tagged("EnemyLand").Any(), 300);
		var tank = Tagged("EnemyLand")[0];
		var front = tank.GetComponentsInChildren<EnemyHealthBar>()[0].HealthFront;
		Run("hit EnemyLand 25", "frames 1");
		// 25 damage leaves 0.75 of the bar, so the tank starts at 100 HP.
		Assert.Equal(0.75f, front.localScale.x, 3);
		tank.GetComponent<Rewards>().DropRate = 100;
		// 25 + 75 already reaches 100, so with the extra hit a Score1 of 1 means the tank is
		// counted once.
		Run("hit EnemyLand 75", "hit EnemyLand 75", "frames 1");
		Assert.False(tank);
		Assert.Equal(1, Find<EleckTek.BuyMenu>().Score1);
		Assert.NotNull(GameObject.Find("TankWreck"));
	}
}
