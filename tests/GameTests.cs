/*
 * Opens GameScene before each test and drives its scripts through Engine.Run and SendMessage,
 * checking positions, rotations, health, animations and active objects against expected timings.
 * Near and Same compare within tolerances because motion advances in whole frames of Engine.Step.
 * Touch imitates a trigger contact by sending OnTriggerEnter with the other object's collider.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest {
	public GameTests () {
		Open("GameScene");
	}

	static Player Player => Find("Player").GetComponent<Player>();

	static void Near (Vector3 expected, GameObject obj, float within = 0.5f) {
		Assert.InRange(Vector3.Distance(expected, obj.transform.position), 0, within);
	}

	static void Same (Quaternion expected, Quaternion actual) {
		// q and -q are the same rotation, so Same compares the absolute dot product, which is 1
		// for equal rotations, within 1e-4.
		Assert.InRange(Math.Abs(expected.x * actual.x + expected.y * actual.y + expected.z * actual.z + expected.w * actual.w), 0.9999f, 1.0001f);
	}

	static void Touch (string obj, string other) {
		Find(obj).SendMessage("OnTriggerEnter", Find(other).GetComponent<Collider>());
	}

	[Fact]
	public void MissionTextTypesALetterATenthThenHidesFiveSecondsAfter () {
		const string statement = "Destroy the enemy base";
		// After 1.08 s the first 9 letters are expected; after 2.38 s the whole statement; the
		// text is still shown at 7.18 s and hidden by 7.48 s.
		Engine.Run(1.08f);
		Assert.Equal(statement.Substring(0, 9), Find("MissionText").GetComponent<Text>().text);
		Engine.Run(1.3f);
		Assert.Equal(statement, Find("MissionText").GetComponent<Text>().text);
		Engine.Run(4.8f);
		Assert.True(On("MissionText"));
		Engine.Run(0.3f);
		Assert.False(On("MissionText"));
	}

	[Fact]
	public void PlayerHitLowersHealthByOneLessAndSetsTheBar () {
		// The int passes through SendMessage and Call unchanged. A hit of 41 removes 40, so health
		// 100 becomes 60, and the bar's x scale becomes 60 over a maxHealth of 100, which is 0.6.
		Find("Player").SendMessage("PlayerHealthDamage", 41);
		Assert.Equal(60, Player.currentHealth, 3);
		Assert.Equal(0.6f, Find("HealthBar").transform.localScale.x, 3);
	}

	[Fact]
	public void HitOfOneDoesNothing_LoseDialogOnlyAtZeroOrBelow () {
		Player.PlayerHealthDamage(1);
		Assert.Equal(100, Player.currentHealth);
		// A hit of 100 removes 99, leaving 1, which is not at or below zero. From 1, a hit of 2
		// removes 1, reaching 0, which shows the dialog.
		Player.PlayerHealthDamage(100);
		Assert.False(On("LoseDialog"));
		Player.currentHealth = 1;
		Player.PlayerHealthDamage(2);
		Assert.True(On("LoseDialog"));
	}

	[Fact]
	public void ZombieWalksToThePlayerStopsAndAttacksTenSecondsLater () {
		var zombie = Find("Zombie");
		// The agent's speed of 2 moves the zombie from z 8 to about 6 in one second; it should
		// halt within its 1.5 stopping distance of the player after about 3.25 s.
		Engine.Run(1);
		Assert.Equal("walk", zombie.GetComponent<Animation>().playing);
		Assert.InRange(zombie.transform.position.z, 5.5f, 7.5f);
		Engine.Run(4);
		var stop = zombie.transform.position;
		Assert.InRange(Vector3.Distance(stop, Find("Player").transform.position), 0, 1.5f);
		// The first hit is expected between 13 s and 14 s and the second 10.5 s later, each hit
		// taking 2; throughout, the zombie must stay exactly where it stopped.
		Engine.Run(8);
		Assert.Equal(100, Player.currentHealth);
		Engine.Run(1);
		Assert.Equal("attack", zombie.GetComponent<Animation>().playing);
		Assert.Equal(98, Player.currentHealth, 3);
		Assert.Equal(stop.ToString(), zombie.transform.position.ToString());
		Engine.Run(10.5f);
		Assert.Equal(96, Player.currentHealth, 3);
		// Once the player moves to z -5, the zombie is expected to chase again and pass z 0 within
		// a second.
		Find("Player").transform.position = new Vector3(0, 0, -5);
		Engine.Run(1);
		Assert.InRange(zombie.transform.position.z, -2.5f, 0);
	}

	[Fact]
	public void SoldierWalksItsWaypointsPausingAndLoops () {
		var soldier = Find("Soldier");
		Engine.Run(1.5f);
		Near(new Vector3(5, 0, 3), soldier);
		Assert.Equal("walk", soldier.GetComponent<Animation>().playing);
		Engine.Run(2);
		Near(new Vector3(8, 0, 3), soldier);
		// Facing from the first point toward the second means facing along +x, which is about 90
		// degrees of yaw.
		Assert.InRange(soldier.transform.rotation.eulerAngles.y, 80, 90.5f);
		Engine.Run(1.5f);
		Near(new Vector3(5, 0, 3), soldier);
	}

	[Fact]
	public void SoldierTouchingADeadBodyLosesAndStops_DestroyRemovesIt () {
		Touch("Soldier", "DeadBody");
		// The position is captured as text because Vector3 has no equality operator here.
		var at = Find("Soldier").transform.position.ToString();
		Engine.Run(1);
		Assert.True(On("LoseDialog"));
		Assert.Null(Find("Soldier").GetComponent<Animation>().playing);
		Assert.Equal(at, Find("Soldier").transform.position.ToString());
		Touch("Soldier", "Destroyer");
		Assert.False(On("Soldier"));
	}

	[Fact]
	public void RunnerPatrolsUntilItTouchesADeadBody () {
		var runner = Find("Runner");
		Engine.Run(0.5f);
		Near(new Vector3(-5, 0, 3), runner);
		Assert.Equal("run", runner.GetComponent<Animation>().playing);
		Touch("Runner", "DeadBody");
		var at = runner.transform.position.ToString();
		Engine.Run(1);
		Assert.True(On("LoseDialog"));
		Assert.Null(runner.GetComponent<Animation>().playing);
		Assert.Equal(at, runner.transform.position.ToString());
	}

	[Fact]
	public void HelicopterFliesItsRouteAtItsHeightAndWithoutLoopStaysAtTheEnd () {
		var helicopter = Find("Helicopter");
		// The helicopter starts 5 units from its first point at the same height, and with loop off
		// it must not move again after reaching the second point.
		Engine.Run(1.8f);
		Near(new Vector3(0, 10, 0), helicopter);
		Engine.Run(3);
		Near(new Vector3(4, 10, 0), helicopter);
		var end = helicopter.transform.position.ToString();
		Engine.Run(3);
		Assert.Equal(end, helicopter.transform.position.ToString());
	}

	[Fact]
	public void BarrelStandsAboveZeroAndExplodesAtZero () {
		Find("Barrel").SendMessage("BarrelDamage", 9);
		Assert.True(On("Barrel"));
		Assert.False(On("Explosion"));
		Find("Barrel").SendMessage("BarrelDamage", 1);
		Assert.False(On("Barrel"));
		// A tolerance of 0 means the explosion must sit exactly on the barrel's position.
		Near(new Vector3(-3, 0, 4), Find("Explosion"), 0);
		// Two clips give two PlayOneShot lines, and two objects named One shot audio, because
		// PlayClipAtPoint leaves each object it creates in the scene.
		Assert.Equal(2, output.ToString().Split('\n').Count(l => l.StartsWith("PlayOneShot ")));
		Assert.Equal(2, Engine.Scene.Count(g => g.name == "One shot audio"));
	}

	[Fact]
	public void PropsTurnAtTheirRates () {
		// 0.98 s runs 49 frames; the expected angles come from each prop's rate over that run, and
		// SmallRotor's -1000 degrees wraps to the same rotation as -280.
		Engine.Run(1 - Engine.Step);
		Same(Quaternion.Euler(new Vector3(0, 90, 0)), Find("Fan").transform.rotation);
		Same(Quaternion.Euler(new Vector3(0, 0, -50)), Find("InnerRing").transform.rotation);
		Same(Quaternion.Euler(new Vector3(0, 0, 100)), Find("OuterRing").transform.rotation);
		Same(Quaternion.Euler(new Vector3(-1000, 0, 0)), Find("SmallRotor").transform.rotation);
	}
}
