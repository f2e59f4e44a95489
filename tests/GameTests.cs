// One test for each thing the game does, on the example's scene laid out afresh and driven
// through the engine stand-in's frames. The engine's state is static, so the tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so each test lays out a fresh scene, and Lay
	/// resets the engine's static state first.
	/// </summary>
	readonly Example s = Example.Lay();
	readonly StringWriter log = new StringWriter();

	/// <summary>
	/// Console output, including the stub's Debug.Log and Debug.LogError, is caught in log so that
	/// tests can search it for messages.
	/// </summary>
	public GameTests() => Console.SetOut(log);

	static void Run(float seconds, params string[] input) {
		// Runs 0.1 s frames until the given time has passed. The 0.05 margin keeps rounding in the
		// summed fixedTime from adding or dropping a frame; for example, Run(0.3f) from t = 0 sets
		// end to 0.25 and runs three frames.
		for (float end = Time.fixedTime + seconds - 0.05f; Time.fixedTime < end;) Engine.Frame(0.1f, input);
	}

	static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

	/// <summary>
	/// A bare tagged body with no scripts, so it moves only by its velocity and takes part in the
	/// stub's one-unit collisions.
	/// </summary>
	static Rigidbody Put(string tag, Vector3 position) {
		Rigidbody body = new GameObject(tag).AddComponent<Rigidbody>();
		body.gameObject.tag = tag;
		body.transform.position = position;
		return body;
	}

	[Fact]
	public void SpaceFiresAShellThatLivesForItsLifetime() {
		// An inactive object is sent no Update, so the monster neither moves nor spawns during
		// this test.
		s.monster.gameObject.active = false;
		Run(0.1f, "space");
		// GetKeyDown holds only in the first of the two frames with space held, so one shell is
		// expected.
		Run(0.1f, "space");
		GameObject shell = Assert.Single(Tagged("bullet"));
		Assert.NotSame(s.bullet.bulletModel.gameObject, shell);
		Assert.Equal(new Vector3(10, 0, 0).ToString(), shell.GetComponent<Rigidbody>().velocity.ToString());
		// The shell is fired at t = 0.1, is still present at t = 5.1 and is gone by t = 5.3.
		Run(4.9f);
		Assert.Same(shell, Assert.Single(Tagged("bullet")));
		Run(0.2f);
		Assert.True(shell == null);
	}

	[Fact]
	public void ButtonsSwitchViewsAndFireFromTheCannonView() {
		// The stub's GUI.Button answers from the frame's input, so a button's text acts as a click
		// on it.
		Run(0.1f, "Fire");
		Assert.True(s.cameras.overheadCamera.enabled && !s.cameras.firstPersonCamera.enabled);
		Assert.Empty(Tagged("bullet"));
		Run(0.1f, "Canon View");
		Assert.True(s.cameras.firstPersonCamera.enabled && !s.cameras.overheadCamera.enabled);
		Run(0.1f, "Fire");
		Assert.Single(Tagged("bullet"));
		Run(0.1f, "News View");
		Assert.Equal(0, s.cameras.currentCamera);
		Assert.True(s.cameras.overheadCamera.enabled);
	}

	[Fact]
	public void WithoutAButtonTextureNoButtonIsDrawn() {
		s.cameras.btnTexture = null;
		Run(0.1f, "Canon View");
		Assert.Equal(0, s.cameras.currentCamera);
		Assert.Contains("Please assign a texture on the inspector", log.ToString());
	}

	[Fact]
	public void KeysTurnTiltAndZoomTheCannon() {
		Run(0.1f, "left");
		// The base starts at 90 degrees from Lay, so one 0.1 s frame of left turns it to 86.
		Assert.Equal(86, s.canon.rotHor.rotation.eulerAngles.y, 3);
		Run(0.1f, "up");
		Assert.Equal(4, s.canon.rotVert.rotation.eulerAngles.z, 3);
		Run(0.2f, "w");
		Assert.Equal(20, s.canon.canonCam.fieldOfView);
		Run(0.1f, "s");
		Assert.Equal(60, s.canon.canonCam.fieldOfView);
	}

	[Fact]
	public void AMissingTurnOrTiltIsLoggedAtStart() {
		s.canon.rotHor = s.canon.rotVert = null;
		Run(0.1f);
		Assert.Contains("rotHor is not assigned for Canon Controller!", log.ToString());
		Assert.Contains("rotVert is not assigned for Canon Controller!", log.ToString());
	}

	[Fact]
	public void TheMonsterDivesPastTheAttackPointSpawnsAndRisesAgain() {
		Run(9.9f);
		// At speed 2, the 99 frames of 9.9 s carry the monster from x = 40 to 20.2, just short of
		// the attack point at x = 20.
		Assert.Equal(new Vector3(20.2f, 0, 0).ToString(), s.monster.transform.position.ToString());
		Run(1.5f);
		Assert.True(s.monster.transform.position.y <= -5);
		Assert.Single(Tagged("damage"));
		Run(8);
		Assert.True(s.monster.transform.position.x < 10 && s.monster.transform.position.y >= 0);
		// Splitting the log on the logged target name gives a count that must not grow over the
		// next ten seconds.
		int spawned = log.ToString().Split("city weak point\n").Length;
		Run(10);
		Assert.Equal(spawned, log.ToString().Split("city weak point\n").Length);
	}

	[Fact]
	public void ShellsOnTheWeakPointFlashItAndKillTheMonsterBelowZero() {
		s.monster.health = 1;
		Put("damage", s.monster.transform.position);
		Run(0.1f, "space");
		Assert.Equal(1, s.monster.health);
		Run(3.3f);
		Assert.Equal(0, s.monster.health);
		Assert.Equal(Color.red, s.monster.weakpointMaterial.color);
		Assert.Empty(Tagged("bullet"));
		Run(0.3f);
		Assert.Equal(Color.black, s.monster.weakpointMaterial.color);
		Assert.True(s.monster.gameObject.active);
		Run(0.1f, "space");
		Run(3.3f);
		Assert.False(s.monster.gameObject.active);
		foreach (ParticleSystem effect in new[] { s.monster.dieEffect, s.monster.explodeEffect })
			Assert.True(effect.isPlaying && effect.gameObject.active && effect.transform.parent == null);
	}

	[Fact]
	public void ASpawnedMinionRunsForTheSpawnersTargetUntilItsLifetimeEnds() {
		// At speed 1, a target 1000 units away along -z can't be reached in the time run, so only
		// the minion's lifetime removes it.
		s.spawner.target = new GameObject("far").transform;
		s.spawner.target.position = new Vector3(0, 0, -1000);
		Run(11);
		Assert.Contains("far", log.ToString());
		Homie minion = Assert.Single(Tagged("damage")).GetComponent<Homie>();
		Assert.Same(s.spawner.target, minion.target);
		float z = minion.transform.position.z;
		Run(19);
		Assert.True(minion && minion.transform.position.z < z - 10);
		Run(1);
		Assert.True(minion == null);
	}

	[Fact]
	public void AMinionWithoutATargetChasesTheGlobalTargetOrStaysStill() {
		Homie chaser = Put("damage", new Vector3(-5, 0, 10)).gameObject.AddComponent<Homie>();
		Run(0.1f);
		Assert.Same(s.cityWeakPoint.transform, chaser.target);
		// One 0.1 s frame moves the chaser 0.2 toward the weak point at (-5, 0, 0).
		Assert.Equal(9.8f, chaser.transform.position.z, 3);
		// FindGameObjectsWithTag skips inactive objects, so the weak point is no longer found as a
		// global target.
		s.cityWeakPoint.gameObject.active = false;
		Homie idle = Put("damage", new Vector3(-5, 0, 10)).gameObject.AddComponent<Homie>();
		Run(0.1f);
		Assert.Null(idle.target);
		Assert.Equal(10, idle.transform.position.z);
	}

	[Fact]
	public void AShellAndAMinionDestroyEachOther() {
		Homie minion = Put("damage", new Vector3(5, 0, 0)).gameObject.AddComponent<Homie>();
		// Targeting itself keeps the minion at x = 5, in the path of a shell fired along +x.
		minion.target = minion.transform;
		Run(0.6f, "space");
		Assert.True(minion == null);
		Assert.Empty(Tagged("bullet"));
		Assert.Equal(3, s.monster.health);
	}

	[Fact]
	public void AMinionReachingTheCitysWeakPointBlowsItUpOnce() {
		Run(27);
		Assert.False(s.cityWeakPoint.gameObject.active);
		Assert.Empty(Tagged("damage"));
		Assert.True(s.city.explodeEffect.isPlaying && s.city.explodeEffect.transform.parent == null);
		// The inactive weak point is left out of the stub's collision checks, so this body
		// survives.
		Rigidbody second = Put("damage", s.cityWeakPoint.transform.position);
		Run(0.1f);
		Assert.True(second);
		// Splitting on the message gives one more piece than it has occurrences, so 2 means it was
		// logged exactly once.
		Assert.Equal(2, log.ToString().Split("the city took damage").Length);
	}
}
