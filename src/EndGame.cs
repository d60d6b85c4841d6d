/*
 * Ends the run when a collider named ItemCollider enters this trigger while the exit is unlocked.
 * It starts the camera fade, then Update drains global volume and loads scene 2 once the volume
 * reaches silence.
 */
using UnityEngine;

public class EndGame : MonoBehaviour
{
	
	public bool EndStatus;
	public bool locked = true;

	protected GameObject notes;

	// Use this for initialization
	void Start ()
	{
		notes = GameObject.Find ("Notes");
	}
	
	void Update ()
	{
		if (EndStatus) {
			// Dividing by 5 takes the volume from 1 to 0 in about five seconds.
			AudioListener.volume -= Time.deltaTime / 5;
		}
		if (EndStatus && AudioListener.volume <= 0) {
			this.TheEnd ();
		}
	}
	
	void OnTriggerEnter (Collider item)
	{
		if (item.GetComponent<Collider> ().name == "ItemCollider" && EndStatus == false && !locked) {
			EndStatus = true;
			Camera.main.GetComponent<EndFade> ().fadeOut ();
		}
		else {
			notes.GetComponent<Notes> ().foundNotes.Add ("You cannot leave without the Artifact");
		}
	}
	
	
	void TheEnd ()
	{
		Application.LoadLevel (2);
		
	}
}
