/*
 * Tracks the player's health and death. Attack applies damage behind a cooldown. Update
 * regenerates health, fades global audio in while the player is alive and out after death, and at
 * silence fills the Game Over panel and shows an interstitial once. retryNight restores the saved
 * night only after a rewarded video finishes.
 */
using UnityEngine;
using ChartboostSDK;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class PlayerHealth : MonoBehaviour
{

	public int health = 100;
	public AudioClip pain;
	public AudioClip death;
	
	/// <summary>
	/// Hit cooldown: Attack sets it to 3 and ignores further damage until it drops below 0.
	/// </summary>
	protected float timer = 0;
	
	public int damage;
	
	protected GameObject theCamera;
	protected GameObject theGhost;
	protected GameObject theExit;
	TakeDamage TakeDamagejs;
	public bool dead;
	public GUIStyle goldBar;
	
	/// <summary>
	/// Regeneration delay: Attack sets it to 10, so healing waits ten seconds after each hit.
	/// </summary>
	public float healthTimer;
	public Texture2D danger;
	public float alpha;
	public int deathCount;
	
	protected int tempNight;
	protected bool advertReady;

	protected bool showOnce;
	
	void Start ()
	{
		theCamera = GameObject.Find ("Main Camera");
		theGhost = GameObject.Find ("Ghost");
		theExit = GameObject.Find ("stepladder-fbx");
		deathCount = PlayerPrefs.GetInt ("deaths");
	}


	void Update()
	{
		// Adding deltaTime raises the volume from 0 to 1 in about a second. The end sequence is
		// excluded so that EndGame's fade is not undone.
		if (AudioListener.volume < 1 && dead == false && theExit.GetComponent<EndGame>().EndStatus == false) {
			AudioListener.volume += Time.deltaTime;
		}
		else if (dead == false && theExit.GetComponent<EndGame>().EndStatus == false)
		{
			AudioListener.volume = 1;
		}

		timer -= Time.deltaTime;
		if (dead == true) {
			// Dividing by 10 gives a ten-second fade from full volume to the Game Over screen.
			AudioListener.volume -= Time.deltaTime / 10;
		}
		if (Advertisement.IsReady ("rewardedVideo")) {
			advertReady = true;
		}
		if (dead == true && AudioListener.volume <= 0) {
			if (showOnce == false) {
				// showOnce limits the interstitial to once per scene load, because this block runs
				// on every frame while the player is dead and the volume is silent.
				showOnce = true;
				Chartboost.showInterstitial (CBLocation.GameOver);
			}
			foreach (Transform child in GameObject.Find("Game Over").transform)
			{
				// The Retry button is hidden only when no rewarded video is ready, so the player cannot
				// pick a retry that cannot play.
				if (Advertisement.IsReady("rewardedVideo")) {
					child.gameObject.SetActive(true);
				}
				else if (child.name == "Retry") {
					child.gameObject.SetActive(false);
				}
				else {
					child.gameObject.SetActive(true);
				}
			}
			Camera.main.GetComponent<Death>().enabled = false;
			if (advertReady == true) {
				GameObject.Find("Game Over").transform.FindChild("Text").GetComponent<Text>().text = "You Have Died\nDo You Want To Retry Night "+ tempNight + "?";
				GameObject.Find ("Game Over").transform.FindChild ("Retry").transform.FindChild ("Text").GetComponent<Text> ().text = "Retry Night " + tempNight + "\n(Watch Video Ad)";
			}
			else {
				GameObject.Find("Game Over").transform.FindChild("Text").GetComponent<Text>().text = "You Have Died";
			}
		}
		if (healthTimer > 0)
			healthTimer -= Time.deltaTime;
		
		if (health < 100 && !dead && healthTimer <= 0) {
			// Regeneration adds one point per frame rather than per second, so recovery is fast
			// once the delay ends.
			health += 1;
		}
	}

	public void retryNight() {
		if (Advertisement.IsReady("rewardedVideo")) {
			Advertisement.Show ("rewardedVideo", new ShowOptions {
				resultCallback = result => {
					// A skipped or failed video leaves the stored night at 1.
					if (result == ShowResult.Finished) {
						PlayerPrefs.SetInt ("Nights", tempNight);
						ReturnToMenu();
					}
				}
			});
		}
		else {
			Debug.Log ("AD NOT READY - OFFLINE?");
		}
	}

	public void quitGame() {
		QuitToMenu ();
	}
	
	public void Attack (int damage)
	{
		
		if (timer < 0 && !dead) {
			health -= damage;
			theCamera.GetComponent<Shake> ().shake = 0.5f;
			if (health > 0 && !dead) {
				theCamera.GetComponent<TakeDamage> ().fadeIn ();
				AudioSource.PlayClipAtPoint (pain, Camera.main.transform.position);
				timer = 3f;
				healthTimer = 10;
			}
			else if (health <= 0) {
				dead = true;
				// tempNight keeps the night for the retry offer. Storing 1 sends the next run back
				// to night 1 unless a retry restores tempNight.
				tempNight = PlayerPrefs.GetInt("Nights");
				PlayerPrefs.SetInt("Nights", 1);
				health = 0;
				deathCount += 1;
				PlayerPrefs.SetInt("deaths", deathCount);
				theCamera.GetComponent<TakeDamage> ().fadeIn ();
				theCamera.GetComponent<Death>().fadeOut();
				AudioSource.PlayClipAtPoint (death, Camera.main.transform.position);
			}
		}
	}
	
	void OnGUI()
	{
		if (RandomScare.inProgress == false && dead == false) {
			if (MapCam.theMap == false && Pickup.artifactsFound > 0)
				GUI.Box (new Rect (Screen.width / 2 - 50, 20, 100, 70), "Artifact Found\nFind The Exit", goldBar);

			Color resetA = GUI.color;
			if (health < 100) {
				// Overlay opacity grows as health falls: 50 health gives 2/5 = 0.4, 20 gives 1,
				// and at 100 the overlay is hidden.
				resetA.a = 2 / (health / 10f);
			}
			else {
				resetA.a = 0;
			}
			GUI.color = resetA;
			GUI.depth = -500;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), danger);
		}
	}

	void ReturnToMenu() {
		Pickup.goldFound = 0;
		Pickup.candlesFound = 0;
		Pickup.notesFound = 0;
		Pickup.artifactsFound = 0;
		// Static Pickup counters survive scene loads, so they are zeroed before the current scene
		// is reloaded.
		Application.LoadLevel (Application.loadedLevelName);
	}

	void QuitToMenu() {
		Pickup.goldFound = 0;
		Pickup.candlesFound = 0;
		Pickup.notesFound = 0;
		Pickup.artifactsFound = 0;
		Application.LoadLevel (0);
	}
}
