using UnityEngine;

public class Death : EndFade
{
	void Awake ()
	{
		fadeTime = 10;
	}
}
