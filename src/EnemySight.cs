/*
 * Each frame sets visible to whether this mesh's bounds lie inside the ghost camera's frustum;
 * while that camera is absent, visible keeps its last value.
 */
using UnityEngine;

public class EnemySight : MonoBehaviour
{
	protected GameObject Ghost;
	public bool visible;
	
	void Awake ()
	{
		Ghost = GameObject.Find ("Ghost Camera");
	}

	void Update ()
	{
		if (GameObject.Find ("Ghost Camera") != null) {
			if (GetComponent<MeshRenderer> ().IsVisibleFrom (Ghost.GetComponent<Camera> ())) {
				visible = true;
			} else {
				visible = false;
			}
		}
	}
}
