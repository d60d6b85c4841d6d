using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part, running frames of the level and taking the player's input as
/// typed commands, one a line.
/// </summary>
public static class Program
{
	const float frame = 0.05f;

	static void Main (string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.SetInt ("Nights", args.Length > 0 ? int.Parse (args [0]) : 1);
		UnityEngine.Random.InitState (1);
		Application.loadedLevelName = "Cellar";
		Load ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Do (line.Trim ().Split (' ', 2));
			Console.WriteLine (State ());
		}
	}

	static void Load ()
	{
		Host.Clear ();
		Level.Build ();
		Console.WriteLine ("level " + Application.loadedLevelName + ", night " + PlayerPrefs.GetInt ("Nights"));
		Host.Step (frame);
	}

	static void Do (string[] command)
	{
		GameObject player = GameObject.Find ("Player");
		string argument = command.Length > 1 ? command [1] : "";
		string[] at = argument.Split (' ');
		if (command [0] == "wait" && float.TryParse (argument, out float seconds)) {
			for (int i = 0; i < Math.Round (seconds / frame) && Host.levelAsked == null; i++)
				Host.Step (frame);
		} else if (command [0] == "key" && argument != "") {
			Host.keys.Add (argument);
			Host.Step (frame);
		} else if (command [0] == "click" && argument != "") {
			Host.click = argument;
			Host.Step (frame);
		} else if (command [0] == "move" && at.Length == 3 && float.TryParse (at [0], out float x) && float.TryParse (at [1], out float y) && float.TryParse (at [2], out float z)) {
			player.transform.position = new Vector3 (x, y, z);
		} else if (command [0] == "goto" && GameObject.Find (argument) != null) {
			player.transform.position = GameObject.Find (argument).transform.position;
		} else if (command [0] == "press" && (argument == "Retry" || argument == "Quit") && GameObject.Find (argument) != null) {
			if (argument == "Retry")
				player.GetComponent<PlayerHealth> ().retryNight ();
			else
				player.GetComponent<PlayerHealth> ().quitGame ();
		} else {
			Console.WriteLine ("commands: wait S | key K | click LABEL | move X Y Z | goto NAME | press Retry | press Quit");
		}
		if (Host.levelAsked != null && Host.levelAsked.Equals (Application.loadedLevelName)) {
			Load ();
		} else if (Host.levelAsked != null) {
			Console.WriteLine ("level " + Host.levelAsked + " asked for (" + (Host.levelAsked.Equals (0) ? "the menu" : "the ending") + "), which is not part of this code");
			Environment.Exit (0);
		}
	}

	static string State ()
	{
		PlayerHealth health = GameObject.Find ("Player").GetComponent<PlayerHealth> ();
		GameObject ghost = GameObject.Find ("Ghost Capsule");
		GameObject notes = GameObject.Find ("Notes");
		List<string> screen = new List<string> (Host.drawn);
		foreach (Transform child in GameObject.Find ("Game Over").transform)
			if (child.gameObject.activeSelf)
				screen.Add ("<" + (child.GetComponentInChildren<Text> ()?.text ?? child.name).Replace ("\n", " / ") + ">");
		if (GameObject.Find ("Hell Look") != null)
			screen.Add ("HELL");
		float shake = Camera.main.GetComponent<Shake> ().shake;
		return string.Join (" | ",
			"t " + Time.time.ToString ("0.00"),
			"night " + PlayerPrefs.GetInt ("Nights"),
			"player " + health.transform.position,
			"health " + health.health + (health.dead ? " dead" : ""),
			"candle " + (Candle.candleToggle ? "lit" : "out") + (Candle.candleEnding ? " ending" : ""),
			"ghost " + (ghost == null ? "none" : ghost.transform.position + " " + Vector3.Distance (ghost.transform.position, GameObject.Find ("Capsule").transform.position).ToString ("0.0") + " away, " + GameObject.Find ("ZombieLOD1").GetComponent<Animation> ().playing),
			"note \"" + notes.GetComponent<TextMesh> ().text?.Replace ("\n", " / ") + "\" " + notes.GetComponent<Renderer> ().material.color.a.ToString ("0.00"),
			"screen " + string.Join (" ", screen) + (shake > 0 ? " shake " + shake.ToString ("0.00") : ""),
			"particles " + string.Join (" ", Host.All<ParticleSystem> ().Where (p => p.isPlaying).Select (p => p.name)),
			"volume " + AudioListener.volume.ToString ("0.00"),
			"timeScale " + Time.timeScale);
	}
}
