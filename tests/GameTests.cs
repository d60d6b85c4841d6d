/*
 * Drives the Cellar level through whole nights in fixed 0.05-second steps and checks its behaviour
 * through scene objects, PlayerPrefs and static flags. Each test first calls Start, which resets
 * the shared state, builds the level and finds the player. Run, Spawn and Goto then move time and
 * the player, and Get and the Ghost and Health properties read results back. The helpers share the
 * static player field, so each test depends on Start having run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Static and shared by every test, and set again by each Start call.
	/// </summary>
	static GameObject player;

	/// <summary>
	/// Static counters and flags outlive a single test, so they are zeroed here before the level is
	/// built. Random is seeded with 1 so spawn timing and random picks repeat from run to run. The
	/// single step at the end runs the level once before any assertion.
	/// </summary>
	static void Start (int night)
	{
		PlayerPrefs.SetInt ("Nights", night);
		PlayerPrefs.SetInt ("deaths", 0);
		Pickup.goldFound = Pickup.candlesFound = Pickup.notesFound = Pickup.artifactsFound = 0;
		RandomScare.inProgress = MapCam.theMap = false;
		Time.timeScale = AudioListener.volume = 1;
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Finished;
		UnityEngine.Random.InitState (1);
		Application.loadedLevelName = "Cellar";
		Host.Clear ();
		Level.Build ();
		player = GameObject.Find ("Player");
		Run (0.05f);
	}

	/// <summary>
	/// Rounds the duration to a whole number of 0.05-second steps, so 0.1 gives 2 steps, 8.1 gives
	/// 162 and 0.02 gives 0.
	/// </summary>
	static void Run (float seconds)
	{
		for (int i = 0; i < Math.Round (seconds / 0.05f); i++)
			Host.Step (0.05f);
	}

	static void Goto (string name) => player.transform.position = GameObject.Find (name).transform.position;

	/// <summary>
	/// Returns the component from the first host object with that name. First throws if no object
	/// has that name.
	/// </summary>
	static T Get<T> (string name) => Host.objects.First (o => o.name == name).GetComponent<T> ();

	static PlayerHealth Health => player.GetComponent<PlayerHealth> ();

	static GameObject Ghost => GameObject.Find ("Ghost Capsule");

	/// <summary>
	/// Keeps clicking "BLOW OUT" for up to 3000 steps (150 seconds) and stops once a "Ghost
	/// Capsule" exists. If none appears, Ghost stays null and the caller's next assertion fails.
	/// </summary>
	static void Spawn ()
	{
		Host.click = "BLOW OUT";
		for (int i = 0; i < 3000 && Ghost == null; i++)
			Run (0.05f);
	}

	[Fact]
	public void LevelStartsOnTheStoredNight ()
	{
		Start (3);
		Assert.Equal ("NIGHT 3", Get<TextMesh> ("Notes").text);
		Assert.Contains (Get<Notes> ("Notes").noteList, note => note.StartsWith ("Day 15..."));
		Assert.DoesNotContain (Get<Notes> ("Notes").noteList, note => note.StartsWith ("Day 1..."));
	}

	[Fact]
	public void PageCountsAndQueuesADiaryNote ()
	{
		Start (1);
		// Copies the pool before the pickup, because the shown note is then taken out of the live
		// list.
		List<string> pool = Get<Notes> ("Notes").noteList.ToList ();
		Goto ("Page 1");
		Run (0.1f);
		Assert.Equal (1, Pickup.notesFound);
		Assert.Null (GameObject.Find ("Page 1"));
		Assert.Equal ("NIGHT 1", Get<TextMesh> ("Notes").text);
		Run (7);
		Assert.Contains (Get<TextMesh> ("Notes").text, pool);
		Assert.DoesNotContain (Get<TextMesh> ("Notes").text, Get<Notes> ("Notes").noteList);
		// With the pool empty, the next page falls back to "just a blank page".
		Get<Notes> ("Notes").noteList.Clear ();
		Goto ("Page 2");
		Run (0.1f);
		Assert.Equal ("just a blank page", Get<TextMesh> ("Notes").text);
	}

	[Fact]
	public void GhostSpawnsInTheDarkAndLeavesWhenItsTimeIsUp ()
	{
		Start (1);
		// Without a "BLOW OUT" click, 125 seconds pass with no ghost.
		player.transform.position = new Vector3 (10, 1, 0);
		Run (125);
		Assert.Null (Ghost);
		Spawn ();
		Assert.Equal (GameObject.Find ("Spawn Door").transform.position, Ghost.transform.position);
		// Freezes the ghost so that only its lifetime ends it: it is still there after 55 seconds
		// and gone after 90.
		Ghost.GetComponent<AIFollow> ().canMove = false;
		Get<GhostAI> ("Ghost").randomMoveSelected = true;
		Run (55);
		Assert.NotNull (Ghost);
		Run (35);
		Assert.Null (Ghost);
		Assert.False (SpawnTimer.ghostActive);
	}

	[Fact]
	public void GhostSeesChasesRagesAndAttacks ()
	{
		Start (4);
		Spawn ();
		Run (5);
		Assert.True (Get<AudioSource> ("ZombieLOD1").isPlaying);
		Assert.Equal (2, Ghost.GetComponent<AIFollow> ().speed);
		Assert.True (Vector3.Distance (Ghost.transform.position, player.transform.position) < 99);
		// Steps up to 100 seconds until rageTrigger is set. At that moment rage must sit in 20 to
		// 20.1, and one step later the speed doubles from 2 to 4.
		for (int i = 0; i < 2000 && !Get<GhostAI> ("Ghost").rageTrigger; i++)
			Run (0.05f);
		Assert.InRange (Get<GhostAI> ("Ghost").rage, 20, 20.1f);
		Run (0.05f);
		Assert.Equal (4, Ghost.GetComponent<AIFollow> ().speed);
		Assert.Equal ("RunninInPlace", Get<Animation> ("ZombieLOD1").playing);
		Assert.False (Health.dead);
		Run (20);
		Assert.True (Health.dead);
		Assert.Contains (Get<Animation> ("ZombieLOD1").playing, new [] { "attack", "headbutt" });
	}

	[Fact]
	public void GhostGivesUpOutOfSight ()
	{
		Start (1);
		Spawn ();
		Run (5);
		Assert.True (Get<AudioSource> ("ZombieLOD1").isPlaying);
		Vector3 door = GameObject.Find ("Door").transform.position;
		// Puts the player 2 units past the door, on the line from the ghost through the door, so
		// the door stands between them. The chase sound stops between 9 and 11 seconds later.
		player.transform.position = door + (door - Ghost.transform.position).normalized * 2;
		Run (9);
		Assert.True (Get<AudioSource> ("ZombieLOD1").isPlaying);
		Run (2);
		Assert.False (Get<AudioSource> ("ZombieLOD1").isPlaying);
		Assert.False (Ghost.GetComponent<AIFollow> ().canMove);
		Run (10);
		Assert.Equal (0, Get<GhostAI> ("Ghost").volTimer);
		Assert.True (Get<SpawnTimer> ("Ghost Group").ghostTimer >= Get<SpawnTimer> ("Ghost Group").ghostRandom);
	}

	[Fact]
	public void PassiveGhostOpensAClosedDoorOnce ()
	{
		Start (1);
		// The player is kept far off so the ghost wanders with canMove forced on and reaches the
		// closed door.
		player.transform.position = new Vector3 (10, 1, 0);
		Spawn ();
		Ghost.GetComponent<AIFollow> ().canMove = true;
		Get<GhostAI> ("Ghost").randomMoveSelected = true;
		Run (30);
		Assert.True (Get<DoorSound> ("Door").doorOpen);
		Assert.True (Get<AudioSource> ("Door").isPlaying);
		Assert.True (Ghost.transform.position.x < 49);
	}

	[Fact]
	public void HitCostsHealthThenCoolsDownAndRegenerates ()
	{
		Start (1);
		// Trace: 100 minus 40 gives 60. A second hit at once is ignored. After 3 seconds a 10 hit
		// gives 50, which holds through 9.9 more seconds and is back to 100 within 3 more.
		Health.Attack (40);
		Run (0.05f);
		Assert.Equal (60, Health.health);
		Assert.Contains (Host.drawn, drawn => drawn.StartsWith ("flash"));
		Health.Attack (40);
		Assert.Equal (60, Health.health);
		Run (3);
		Health.Attack (10);
		Assert.Equal (50, Health.health);
		Run (9.9f);
		Assert.Equal (50, Health.health);
		Run (3);
		Assert.Equal (100, Health.health);
	}

	[Fact]
	public void DeathResetsTheNightAndShowsGameOverOnceTheAudioHasFaded ()
	{
		Start (3);
		// Death drops Nights back to 1 and counts one death right away. The Retry button appears
		// only between 9 and 11 seconds later.
		Health.Attack (100);
		Assert.True (Health.dead);
		Assert.Equal (1, PlayerPrefs.GetInt ("Nights"));
		Assert.Equal (1, PlayerPrefs.GetInt ("deaths"));
		Run (9);
		Assert.Null (GameObject.Find ("Retry"));
		Assert.Contains ("black 0.90", Host.drawn);
		Run (2);
		Assert.False (Camera.main.GetComponent<Death> ().enabled);
		Assert.Equal ("Retry Night 3\n(Watch Video Ad)", GameObject.Find ("Retry").GetComponentInChildren<Text> ().text);
		Assert.NotNull (GameObject.Find ("Quit"));
		// A second fatal hit while dead counts no death and leaves the retry label unchanged.
		Health.Attack (100);
		Run (0.05f);
		Assert.Equal (1, PlayerPrefs.GetInt ("deaths"));
		Assert.Equal ("Retry Night 3\n(Watch Video Ad)", GameObject.Find ("Retry").GetComponentInChildren<Text> ().text);
	}

	[Fact]
	public void RetryRestoresTheNightOnlyAfterAWatchedVideoAndQuitGoesToTheMenu ()
	{
		Start (3);
		Health.Attack (100);
		// A skipped ad leaves Nights at 1 and asks for no level. Only a finished ad restores night
		// 3 and reloads "Cellar".
		Advertisement.result = ShowResult.Skipped;
		Health.retryNight ();
		Assert.Null (Host.levelAsked);
		Assert.Equal (1, PlayerPrefs.GetInt ("Nights"));
		Advertisement.result = ShowResult.Finished;
		Health.retryNight ();
		Assert.Equal (3, PlayerPrefs.GetInt ("Nights"));
		Assert.Equal ("Cellar", Host.levelAsked);
		Health.quitGame ();
		Assert.Equal (0, Host.levelAsked);
	}

	[Fact]
	public void NoAdReadyHidesRetryAndRetryOnlyLogs ()
	{
		Start (2);
		Advertisement.ready = false;
		Health.Attack (100);
		Run (11);
		Assert.Null (GameObject.Find ("Retry"));
		Assert.NotNull (GameObject.Find ("Quit"));
		// Captures Console output by swapping Console.Out for a StringWriter and restoring it
		// straight after the call.
		TextWriter output = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		Health.retryNight ();
		Console.SetOut (output);
		Assert.Contains ("AD NOT READY", log.ToString ());
		Assert.Null (Host.levelAsked);
	}

	[Fact]
	public void ScareFiresAfterAMinuteWithTheCandleLitAndHellComesAndGoes ()
	{
		Start (5);
		// Forces scare 6 so the scare is known. It must start between 59.9 and 60.1 seconds.
		Get<RandomScare> ("Scare").scareList = new List<int> { 6 };
		Run (59.9f);
		Assert.False (RandomScare.inProgress);
		Run (0.2f);
		Assert.True (RandomScare.inProgress);
		// A farClipPlane of 0.02 marks the scare blackout, the same value the fog test sets by
		// hand.
		Assert.Equal (0.02f, Camera.main.farClipPlane);
		Run (5.1f);
		Assert.NotNull (GameObject.Find ("Hell Look"));
		Assert.True (Get<ParticleSystem> ("spawnScare").isPlaying);
		Run (4.4f);
		Assert.Null (GameObject.Find ("Hell Look"));
		Run (2);
		Assert.False (RandomScare.inProgress);
	}

	[Fact]
	public void MapOpensWithItsKeyFreezingTimeAndClosesWithItsButton ()
	{
		Start (1);
		Host.keys.Add ("m");
		Run (0.05f);
		Assert.True (Get<Camera> ("Map Camera").enabled);
		// While the map is open Time.time does not move over 20 steps. The CLOSE click brings
		// timeScale back to 1.
		float time = Time.time;
		Run (1);
		Assert.Equal (time, Time.time);
		Host.click = "CLOSE";
		Run (0.05f);
		Assert.False (Get<Camera> ("Map Camera").enabled);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void CandleBurnsDownAndOnlyAFoundCandleLightsItAgain ()
	{
		Start (1);
		Candle candle = Get<Candle> ("Candle");
		// With a 10-second candle, candleEnding is set by 8.1 seconds and the candle is out by
		// 10.1.
		candle.burnLeft = candle.burnTime = 10;
		Run (8.1f);
		Assert.True (Candle.candleEnding);
		Run (2);
		Assert.False (Candle.candleToggle);
		Host.click = "LIGHT CANDLE";
		Run (0.05f);
		Assert.False (Candle.candleToggle);
		Goto ("Spare Candle");
		Run (0.05f);
		Host.click = "LIGHT CANDLE";
		Run (0.1f);
		Assert.True (Candle.candleToggle);
		Assert.False (Candle.candleEnding);
		// Lighting uses up the found spare candle, so the count goes from 1 back to 0.
		Assert.Equal (0, Pickup.candlesFound);
	}

	[Fact]
	public void ExitWarnsWhileLockedAndLeadsToTheEndingOnceTheArtifactIsFound ()
	{
		Start (1);
		Goto ("stepladder-fbx");
		Run (0.05f);
		Assert.Contains ("You cannot leave without the Artifact", Get<Notes> ("Notes").foundNotes);
		Assert.False (Get<EndGame> ("stepladder-fbx").EndStatus);
		Goto ("Artifact");
		Run (0.1f);
		Assert.Contains ("Artifact Found / Find The Exit", Host.drawn);
		Goto ("stepladder-fbx");
		// The ending level 2 is asked for between 4.9 and 5.1 seconds on the exit, after a black
		// fade has started.
		Run (4.9f);
		Assert.Null (Host.levelAsked);
		Assert.Contains (Host.drawn, drawn => drawn.StartsWith ("black"));
		Run (0.2f);
		Assert.Equal (2, Host.levelAsked);
	}

	[Fact]
	public void CameraShakesFogPlaysInViewAndTheDeadBodyBuzzes ()
	{
		Start (1);
		Assert.True (Get<AudioSource> ("Dead Body").isPlaying);
		Assert.True (Get<ParticleSystem> ("Fog").isPlaying);
		Camera.main.GetComponent<Shake> ().shake = 1;
		// Setting the blackout clip plane by hand stops the fog playing.
		Camera.main.farClipPlane = 0.02f;
		Run (0.05f);
		Assert.False (Get<ParticleSystem> ("Fog").isPlaying);
		Assert.NotEqual (new Vector3 (0, 0.6f, 0), Camera.main.transform.localPosition);
		Assert.False (Camera.main.GetComponent<Animation> ().enabled);
		Run (1);
		Assert.Equal (new Vector3 (0, 0.6f, 0), Camera.main.transform.localPosition);
		Assert.True (Camera.main.GetComponent<Animation> ().enabled);
	}

	/// <summary>
	/// Each row gives a night's rage timer, the range its ghost lifetime is drawn from, and its
	/// exact scare list.
	/// </summary>
	[Theory]
	[InlineData (1, 90f, 90f, 120f, new [] { 1 })]
	[InlineData (5, 20f, 40f, 60f, new [] { 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 })]
	[InlineData (9, 20f, 30f, 40f, new [] { 1, 2, 3, 4 })]
	public void NightTables (int night, float rageTimer, float minLife, float maxLife, int[] scares)
	{
		Start (night);
		Assert.Equal (rageTimer, Get<GhostAI> ("Ghost").rageTimer);
		Assert.InRange (Get<SpawnTimer> ("Ghost Group").ghostRandom, minLife, maxLife);
		Assert.Equal (scares, Get<RandomScare> ("Scare").scareList);
	}

	[Fact]
	public void SpawnPointIsTheNearestFarEnoughOneOrElseTheLastOne ()
	{
		Start (1);
		EnemySpawn spawn = Get<EnemySpawn> ("Ghost Capsule");
		player.transform.position = new Vector3 (0, 1, 95);
		spawn.RespawnIt ();
		Assert.Equal ("Spawn Door", spawn.closestSpawn.name);
		// When the only candidate left is Spawn Hall, closestSpawn stays Spawn Door and the
		// capsule is placed at Spawn Door.
		spawn.respawnPoints = new [] { GameObject.Find ("Spawn Hall") };
		spawn.RespawnIt ();
		Assert.Equal ("Spawn Door", spawn.closestSpawn.name);
		Assert.Equal (GameObject.Find ("Spawn Door").transform.position, spawn.transform.position);
	}
}
