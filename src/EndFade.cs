using UnityEngine;

public class EndFade : MonoBehaviour
{
	public Texture2D black;
	public float fadeTime = 5;
	protected float alpha;
	protected bool fading;

	/// <summary>
	/// Fades the screen to black over fadeTime seconds.
	/// </summary>
	public void fadeOut ()
	{
		fading = true;
	}

	void Update ()
	{
		if (fading && alpha < 1) {
			alpha += Time.deltaTime / fadeTime;
		}
	}

	void OnGUI ()
	{
		Color fade = GUI.color;
		fade.a = alpha;
		GUI.color = fade;
		GUI.depth = -1000;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), black);
	}
}
