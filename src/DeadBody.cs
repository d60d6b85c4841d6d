/*
 * Gives the body a random yaw when it starts, then replays its sound every 24 to 28 seconds
 * forever.
 */
using UnityEngine;
using System.Collections;

public class DeadBody : MonoBehaviour {

	void Start () {
		transform.rotation = Quaternion.Euler (0, Random.Range (0, 360), 0);
		StartCoroutine(Fly());
	}
	
	IEnumerator Fly ()
	{
		while (true) {
			GetComponent<AudioSource> ().Play ();
			yield return new WaitForSeconds (Random.Range (24f, 28f));
		}
	}
}
