// Stand-in for a community fade script (Fade, EaseType): moves a material's alpha along an ease over time.
using System;
using System.Collections;
using UnityEngine;

public enum EaseType
{
	easeInSine
}

public class Fade
{
	public static Fade use = new Fade ();

	public IEnumerator Alpha (Material material, float start, float end, float time, EaseType easeType)
	{
		for (float t = 0; t < time; t += Time.deltaTime) {
			material.color.a = start + (end - start) * (1 - MathF.Cos (t / time * MathF.PI / 2));
			yield return null;
		}
		material.color.a = end;
	}
}
