using UnityEngine;

public class Candle : MonoBehaviour
{
	public static bool candleToggle;
	public static bool candleEnding;
	public float burnTime = 600;
	public float burnLeft;
	public GUIStyle candleOn;
	public GUIStyle candleOff;

	void Start ()
	{
		burnLeft = burnTime;
		candleToggle = true;
		candleEnding = false;
	}

	/// <summary>
	/// A lit candle burns down; the last fifth of its time is its ending.
	/// </summary>
	void Update ()
	{
		if (candleToggle) {
			burnLeft -= Time.deltaTime;
			candleEnding = burnLeft < burnTime / 5;
			if (burnLeft <= 0) {
				candleToggle = false;
			}
		}
	}

	/// <summary>
	/// A burnt down candle lights again only with a found candle, which gives a fresh burn time.
	/// </summary>
	void OnGUI ()
	{
		if (RandomScare.inProgress == false && GameObject.Find ("Player").GetComponent<PlayerHealth> ().dead == false) {
			if (candleToggle) {
				if (GUI.Button (new Rect (Screen.width - 200, 0, 100, 100), "BLOW OUT", candleOn) || Input.GetKey ("c")) {
					candleToggle = false;
				}
			} else if (GUI.Button (new Rect (Screen.width - 200, 0, 100, 100), "LIGHT CANDLE", candleOff) || Input.GetKey ("c")) {
				if (burnLeft <= 0 && Pickup.candlesFound > 0) {
					Pickup.candlesFound -= 1;
					burnLeft = burnTime;
				}
				candleToggle = burnLeft > 0;
			}
		}
	}
}
