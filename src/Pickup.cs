using UnityEngine;

public class Pickup : MonoBehaviour
{
	public static int goldFound;
	public static int candlesFound;
	public static int notesFound;
	public static int artifactsFound;

	/// <summary>
	/// Counts the item by its tag when the player's item collider reaches it; a page adds a diary
	/// note and the artifact unlocks the exit.
	/// </summary>
	void OnTriggerEnter (Collider item)
	{
		if (item.name == "ItemCollider") {
			Notes notes = GameObject.Find ("Notes").GetComponent<Notes> ();
			if (tag == "Gold") {
				goldFound += 1;
			}
			if (tag == "Candle") {
				candlesFound += 1;
			}
			if (tag == "Note") {
				notesFound += 1;
				notes.GenerateNote ();
			}
			if (tag == "Artifact") {
				artifactsFound += 1;
				GameObject.Find ("stepladder-fbx").GetComponent<EndGame> ().locked = false;
			}
			AudioSource.PlayClipAtPoint (notes.pickupSound, transform.position);
			gameObject.SetActive (false);
		}
	}
}
