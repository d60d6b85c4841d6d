using UnityEngine;

public class DoorSound : MonoBehaviour
{
	public bool doorOpen;

	void Update ()
	{
		if (doorOpen == false && GetComponent<Animation> ().IsPlaying ("OpenDoor")) {
			doorOpen = true;
			GetComponent<AudioSource> ().Play ();
		}
	}
}
