using UnityEngine;

public class Hell : MonoBehaviour
{
	public GameObject hellLook;

	public void hellModeOn ()
	{
		hellLook.SetActive (true);
	}

	public void hellModeOff ()
	{
		hellLook.SetActive (false);
	}
}
