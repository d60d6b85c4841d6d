using UnityEngine;

public class TakeDamage : MonoBehaviour
{
	public Texture2D flash;
	protected float alpha;

	/// <summary>
	/// Flashes the screen red, fading away over two seconds.
	/// </summary>
	public void fadeIn ()
	{
		alpha = 1;
	}

	void Update ()
	{
		if (alpha > 0) {
			alpha -= Time.deltaTime / 2;
		}
	}

	void OnGUI ()
	{
		Color red = Color.red;
		red.a = alpha;
		GUI.color = red;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), flash);
	}
}
