/*
 * Each frame plays the particle system while its renderer is inside the main camera's frustum, and
 * stops it otherwise.
 */
using UnityEngine;

public class Fog : MonoBehaviour
{
	void Update ()
	{
		if (!transform.GetComponent<ParticleSystem>().GetComponent<Renderer>().IsVisibleFrom(Camera.main)) {
			transform.GetComponent<ParticleSystem>().Stop();
		}
		else {
			transform.GetComponent<ParticleSystem>().Play();
		}
	}
	
}
