/*
 * Runs one-off scares during a night. Start fills scareList with scare ids chosen by the saved
 * night count and starts ScareTimer. Every minute ScareTimer may pick a random id and start its
 * coroutine, marking that kind complete so each kind runs at most once per scene load. Each scare
 * blacks out the view by pulling the main camera's far clip plane to 0.02, mutes the camera's
 * audio and plays its effect, then restores a far plane of 30 and unmutes. The static inProgress
 * flag is held for the whole scare, and ScareTimer, MapCam and PlayerHealth's GUI all check it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class RandomScare : MonoBehaviour
{

	public AudioClip scare;
	public AudioClip breathing;

	public AudioClip blow;
	public AudioClip creepy;
	public AudioClip doorOpen;
	public AudioClip scaryFootsteps;
	public AudioClip burning;

	
	protected GameObject spawnScare;
	protected GameObject thePlayer;
	protected GameObject theLevel;
	protected GameObject GirlShock;
	protected GameObject thePainting;

	protected int attackDamage;
	
	protected bool triggerScare;
	
	/// <summary>
	/// There is one flag per scare kind; once a flag is set, a later pick of that kind starts
	/// nothing.
	/// </summary>
	protected bool scareComplete;
	protected bool candleBlowComplete;
	protected bool creepySoundComplete;
	protected bool footstepsComplete;
	protected bool hellComplete;
	protected bool teleportComplete;
	
	
	protected Vector3 originalPosition;
	
	public static bool inProgress = false;
	
	protected GameObject Teleport;
	protected GameObject PlayerCapsule;
	/// <summary>
	/// Ids 1 to 5 map to candle blow, creepy sound, footsteps, jump scare and teleport; every id of
	/// 6 or more maps to the hell scare.
	/// </summary>
	public List<int> scareList = new List<int>();
	
	public int scareChoice;
	public float dist;
	public float distPainting;
	
	// Use this for initialization
	void Start ()
	{
		spawnScare = GameObject.Find ("spawnScare");
		thePlayer = GameObject.Find ("Capsule");
		theLevel = GameObject.FindGameObjectWithTag("Level");
		GirlShock = GameObject.Find ("Girl Shock");
		thePainting = GameObject.Find ("The Painting");
		StartCoroutine (ScareTimer ());
		// The loops use exclusive upper bounds: night 1 gives {1}, night 2 gives {1..4}, night 3
		// {1..5}, night 4 {1..6}, night 5 {4..14}, and night 6 or later {1..4}.
		if (PlayerPrefs.GetInt ("Nights") == 1) {
			for (int i = 1; i < 2; i++) {
				scareList.Add (i);
			}
		}
		if (PlayerPrefs.GetInt ("Nights") == 2) {
			for (int i = 1; i < 5; i++) {
				scareList.Add (i);
			}
		}
		if (PlayerPrefs.GetInt ("Nights") == 3) {
			for (int i = 1; i < 6; i++) {
				scareList.Add (i);
			}
		}
		if (PlayerPrefs.GetInt ("Nights") == 4) {
			for (int i = 1; i < 7; i++) {
				scareList.Add (i);
			}
		}
		if (PlayerPrefs.GetInt ("Nights") == 5) {
			// Night 5 holds eleven ids, of which 6 to 14 all lead to the hell scare, so only the
			// first of those to be picked actually runs it.
			for (int i = 4; i < 15; i++) {
				scareList.Add (i);
			}
		}
		if (PlayerPrefs.GetInt ("Nights") == 6) {
			for (int i = 1; i < 5; i++) {
				scareList.Add (i);
			}
		}
		if (PlayerPrefs.GetInt ("Nights") >= 7) {
			for (int i = 1; i < 5; i++) {
				scareList.Add (i);
			}
		}
		Teleport = GameObject.Find ("Teleport Point");
		PlayerCapsule = GameObject.Find ("Capsule");
	}
	
	IEnumerator ScareTimer ()
	{
		while (true) {
			yield return new WaitForSeconds (60);
			triggerScare = true;
			// All conditions are rechecked each minute; if any check fails, the loop waits another
			// 60 seconds.
			if (scareList.Count > 0 && SpawnTimer.ghostActive == false && Candle.candleToggle == true && Candle.candleEnding == false && triggerScare == true && inProgress == false) {
				int scarePos = Random.Range (0, scareList.Count);
				scareChoice = scareList [scarePos];
				triggerScare = false;
				if (scareChoice == 1 && candleBlowComplete == false) {
					// A list entry is removed only when its scare starts, so an id whose kind has
					// already run stays in the list.
					scareList.RemoveAt (scarePos);
					candleBlowComplete = true;
					StartCoroutine (CandleBlowOut ());
				}
				if (scareChoice == 2 && creepySoundComplete == false) {
					scareList.RemoveAt (scarePos);
					creepySoundComplete = true;
					StartCoroutine (creepySound ());
				}
				if (scareChoice == 3 && footstepsComplete == false) {
					scareList.RemoveAt (scarePos);
					footstepsComplete = true;
					StartCoroutine (footsteps ());
				}
				if (scareChoice == 4 && scareComplete == false) {
					scareList.RemoveAt (scarePos);
					scareComplete = true;
					StartCoroutine (JumpScare ());
				}
				if (scareChoice == 5 && teleportComplete == false) {
					scareList.RemoveAt (scarePos);
					teleportComplete = true;
					StartCoroutine (teleport ());
				}
				if (scareChoice >= 6 && hellComplete == false) {
					scareList.RemoveAt (scarePos);
					hellComplete = true;
					StartCoroutine (hellScare ());
				}
				// After any pick the loop waits 120 more seconds, so picks are at least three
				// minutes apart.
				yield return new WaitForSeconds (120);
			}
		}
	}
	
	IEnumerator JumpScare ()
	{
		inProgress = true;
		// A far clip plane of 0.02 means almost nothing is rendered, which blacks out the view
		// while the audio plays.
		Camera.main.farClipPlane = 0.02f;
		GetComponent<AudioSource> ().PlayOneShot (blow, 1f);
		Camera.main.GetComponent<AudioSource> ().mute = true;
		yield return new WaitForSeconds (5);
		Camera.main.farClipPlane = 30f;
		spawnScare.GetComponentInChildren<SkinnedMeshRenderer> ().enabled = true;
		spawnScare.transform.GetComponent<Animation> ().Play ("walking2InPlace");
		Camera.main.GetComponent<Shake> ().shake = 0.5f;
		Camera.main.GetComponent<AudioSource> ().mute = false;
		GetComponent<AudioSource> ().PlayOneShot (scare, 1f);
		GetComponent<AudioSource> ().PlayOneShot (breathing, 1f);
		// PlayerHealth sits on the capsule's parent, and Attack still respects its three-second
		// hit cooldown.
		thePlayer.transform.parent.GetComponent<PlayerHealth> ().Attack (attackDamage);
		yield return new WaitForSeconds (0.5f);
		spawnScare.GetComponentInChildren<SkinnedMeshRenderer> ().enabled = false;
		inProgress = false;
	}
	
	IEnumerator CandleBlowOut ()
	{
		inProgress = true;
		Camera.main.farClipPlane = 0.02f;
		GetComponent<AudioSource> ().PlayOneShot (blow, 1f);
		Camera.main.GetComponent<AudioSource> ().mute = true;
		yield return new WaitForSeconds (5);
		Camera.main.farClipPlane = 30f;
		Camera.main.GetComponent<AudioSource> ().mute = false;
		GetComponent<AudioSource> ().PlayOneShot (breathing, 1f);
		inProgress = false;
	}

	/// <summary>
	/// The blackout lasts 2 + 6 = 8 seconds, with the creepy clip starting two seconds in.
	/// </summary>
	IEnumerator creepySound ()
	{
		inProgress = true;
		Camera.main.farClipPlane = 0.02f;
		GetComponent<AudioSource> ().PlayOneShot (blow, 1f);
		Camera.main.GetComponent<AudioSource> ().mute = true;
		yield return new WaitForSeconds (2);
		GetComponent<AudioSource> ().PlayOneShot (creepy, 1f);
		yield return new WaitForSeconds (6);
		Camera.main.farClipPlane = 30f;
		Camera.main.GetComponent<AudioSource> ().mute = false;
		GetComponent<AudioSource> ().PlayOneShot (breathing, 1f);
		inProgress = false;
	}

	/// <summary>
	/// The blackout lasts 2 + 5 + 3.8 = 10.8 seconds, with the door and footsteps sounds spaced
	/// inside it.
	/// </summary>
	IEnumerator footsteps ()
	{
		inProgress = true;
		Camera.main.farClipPlane = 0.02f;
		GetComponent<AudioSource> ().PlayOneShot (blow, 1f);
		Camera.main.GetComponent<AudioSource> ().mute = true;
		yield return new WaitForSeconds (2);
		GetComponent<AudioSource> ().PlayOneShot (doorOpen, 1f);
		yield return new WaitForSeconds (5);
		GetComponent<AudioSource> ().PlayOneShot (scaryFootsteps, 1f);
		yield return new WaitForSeconds (3.8f);
		Camera.main.farClipPlane = 30f;
		Camera.main.GetComponent<AudioSource> ().mute = false;
		GetComponent<AudioSource> ().PlayOneShot (breathing, 1f);
		inProgress = false;
	}

	IEnumerator teleport ()
	{
		inProgress = true;
		// The rig two levels up is what gets moved, so its position is saved first and restored
		// when the scare ends.
		originalPosition = transform.parent.parent.position;
		Camera.main.farClipPlane = 0.02f;
		GetComponent<AudioSource> ().PlayOneShot (blow, 1f);
		Camera.main.GetComponent<AudioSource> ().mute = true;
		yield return new WaitForSeconds (2);
		PlayerCapsule.transform.FindChild ("Arrow").transform.gameObject.SetActive (false);
		transform.parent.parent.position = Teleport.transform.position;
		
		GirlShock.GetComponent<AudioSource> ().Play ();
		GirlShock.GetComponent<AudioSource> ().volume = 1f;
		Camera.main.farClipPlane = 30f;
		// Polls every frame until the player capsule is within 6 units of GirlShock. Until then
		// inProgress stays true and the camera's own audio stays muted, with no timeout.
		while (true) {
			dist = Vector3.Distance (GirlShock.transform.position, thePlayer.transform.position);
			
			distPainting = Vector3.Distance (GirlShock.transform.position, thePainting.transform.position);
			if (dist < 6) {
				GirlShock.GetComponent<AudioSource> ().Stop ();
				GirlShock.GetComponent<AudioSource> ().volume = 0f;
				Camera.main.farClipPlane = 0.02f;
				yield return new WaitForSeconds (2);
				PlayerCapsule.transform.FindChild ("Arrow").transform.gameObject.SetActive (true);
				transform.parent.parent.position = originalPosition;
				Camera.main.farClipPlane = 30f;
				Camera.main.GetComponent<AudioSource> ().mute = false;
				GetComponent<AudioSource> ().PlayOneShot (breathing, 1f);
				inProgress = false;
				yield break;
			}
			yield return null;
		}
	}
	
	IEnumerator hellScare ()
	{
		inProgress = true;
		Camera.main.farClipPlane = 0.02f;
		GetComponent<AudioSource> ().PlayOneShot (blow, 1f);
		Camera.main.GetComponent<AudioSource> ().mute = true;
		yield return new WaitForSeconds (5);
		Camera.main.farClipPlane = 30f;
		// Hell mode covers the 4.4 seconds between the two blackouts, so the whole scare lasts 5 +
		// 4.4 + 2 = 11.4 seconds.
		theLevel.GetComponent<Hell>().hellModeOn();
		spawnScare.GetComponent<ParticleSystem> ().Play ();
		Camera.main.GetComponent<Shake> ().shake = 0.5f;
		Camera.main.GetComponent<AudioSource> ().mute = false;
		GetComponent<AudioSource> ().PlayOneShot (burning, 1f);
		thePlayer.transform.parent.GetComponent<PlayerHealth> ().Attack (attackDamage);
		yield return new WaitForSeconds (4.4f);
		Camera.main.farClipPlane = 0.02f;
		Camera.main.GetComponent<AudioSource> ().mute = true;
		theLevel.GetComponent<Hell>().hellModeOff();
		spawnScare.GetComponent<ParticleSystem> ().Stop ();
		// The particle renderer is disabled as well as the emission being stopped, so particles
		// already emitted are no longer drawn.
		spawnScare.GetComponent<ParticleSystem> ().GetComponent<Renderer> ().enabled = false;
		yield return new WaitForSeconds (2);
		Camera.main.farClipPlane = 30f;
		GetComponent<AudioSource> ().PlayOneShot (breathing, 1f);
		Camera.main.GetComponent<AudioSource> ().mute = false;
		inProgress = false;
	}
}
