/*
 * Draws a map toggle that enables this camera and pauses time by setting timeScale to 0, and
 * undoes both on close; the toggle is hidden during a scare or after death.
 */
using UnityEngine;

public class MapCam : MonoBehaviour {

	/// <summary>
	/// Static so PlayerHealth can hide its artifact banner while the map is open.
	/// </summary>
	public static bool theMap;
	public GUIStyle mapOff;
	public GUIStyle mapOn;
	public AudioClip mapSound;

	void OnGUI() {
		if (RandomScare.inProgress == false && GameObject.Find ("Player").GetComponent<PlayerHealth> ().dead == false) {
			if (theMap == false) {
				if (GUI.Button (new Rect (Screen.width - 100, 0, 100, 100), "VIEW MAP", mapOff) || Input.GetKey ("m")) {
					GetComponent<Camera> ().enabled = true;
					AudioSource.PlayClipAtPoint (mapSound, Camera.main.transform.position);
					Time.timeScale = 0;
					theMap = true;
				}
			} else {
				if (GUI.Button (new Rect (Screen.width - 100, 0, 100, 100), "CLOSE", mapOn) || Input.GetKey ("space")) {
					GetComponent<Camera> ().enabled = false;
					Time.timeScale = 1;
					theMap = false;
				}
			}
		}
	}
}
