using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part of the level: the objects that the scripts find by name and tag, with their
/// components, and a blank placeholder for each clip, texture and style.
/// </summary>
public static class Level
{
	public static void Build ()
	{
		GameObject player = Make ("Player", null, new Vector3 (0, 1, 0), typeof (PlayerHealth), typeof (Collider));
		GameObject capsule = Make ("Capsule", player, new Vector3 (), typeof (EnemySight), typeof (MeshRenderer));
		Make ("Arrow", capsule, new Vector3 (0, 2, 0));
		GameObject items = Make ("ItemCollider", player, new Vector3 (), typeof (Collider));
		items.GetComponent<Collider> ().isTrigger = true;
		player.transform.localScale = capsule.transform.localScale = items.transform.localScale = new Vector3 (1, 2, 1);
		GameObject camera = Make ("Main Camera", player, new Vector3 (0, 0.6f, 0), typeof (Camera), typeof (AudioSource), typeof (Animation), typeof (Shake), typeof (TakeDamage), typeof (EndFade), typeof (Death));
		camera.tag = "MainCamera";
		Make ("Scare", camera, new Vector3 (), typeof (RandomScare), typeof (AudioSource));
		Make ("Candle", camera, new Vector3 (0.3f, -0.3f, 0.5f), typeof (Candle));

		GameObject group = Make ("Ghost Group", null, new Vector3 (), typeof (SpawnTimer));
		GameObject ghost = Make ("Ghost Capsule", group, new Vector3 (0, 1, 60), typeof (EnemySpawn), typeof (AIFollow), typeof (MeshRenderer), typeof (AudioSource));
		ghost.transform.localScale = new Vector3 (1, 2, 1);
		ghost.GetComponent<AIFollow> ().target = capsule.transform;
		Make ("Ghost", ghost, new Vector3 (), typeof (GhostAI), typeof (AudioSource));
		Make ("Ghost Camera", ghost, new Vector3 (0, 0.6f, 0), typeof (Camera));
		Make ("ZombieLOD1", ghost, new Vector3 (), typeof (Animation), typeof (AudioSource));
		Make ("skeletonNormal", ghost, new Vector3 ());

		Make ("Light", null, new Vector3 (0, 3, 0));
		Make ("Spawn Hall", null, new Vector3 (0, 1, 100)).transform.rotation = Quaternion.Euler (0, 180, 0);
		Make ("Spawn Door", null, new Vector3 (100, 1, 0)).transform.rotation = Quaternion.Euler (0, 270, 0);
		GameObject.Find ("Spawn Hall").tag = GameObject.Find ("Spawn Door").tag = "EnemySpawn";
		GameObject door = Make ("Door", null, new Vector3 (50, 1, 0), typeof (DoorSound), typeof (Animation), typeof (AudioSource));
		Make ("Main Door", door, new Vector3 (), typeof (Collider)).transform.localScale = new Vector3 (0.5f, 3, 3);
		GameObject exit = Make ("stepladder-fbx", null, new Vector3 (-20, 1, 0), typeof (EndGame), typeof (Collider));
		exit.GetComponent<Collider> ().isTrigger = true;
		exit.transform.localScale = new Vector3 (2, 2, 2);
		Make ("Notes", null, new Vector3 (0, 1.5f, 3), typeof (Notes), typeof (TextMesh), typeof (MeshRenderer), typeof (AudioSource));

		GameObject gameOver = Make ("Game Over", null, new Vector3 ());
		Make ("Text", gameOver, new Vector3 (), typeof (Text));
		Make ("Text", Make ("Retry", gameOver, new Vector3 ()), new Vector3 (), typeof (Text));
		Make ("Quit", gameOver, new Vector3 ());
		foreach (Transform child in gameOver.transform)
			child.gameObject.SetActive (false);

		GameObject scare = Make ("spawnScare", null, new Vector3 (0, 1, 4), typeof (Animation), typeof (ParticleSystem), typeof (MeshRenderer));
		Make ("Scare Girl", scare, new Vector3 (), typeof (SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer> ().enabled = false;
		GameObject level = Make ("Level", null, new Vector3 (), typeof (Hell));
		level.tag = "Level";
		level.GetComponent<Hell> ().hellLook = Make ("Hell Look", level, new Vector3 ());
		level.GetComponent<Hell> ().hellLook.SetActive (false);
		Make ("Girl Shock", null, new Vector3 (50, 1, 50), typeof (AudioSource));
		Make ("The Painting", null, new Vector3 (52, 2, 50));
		Make ("Teleport Point", null, new Vector3 (50, 1, 40));
		Make ("Fog", null, new Vector3 (0, 1, 20), typeof (Fog), typeof (ParticleSystem), typeof (MeshRenderer)).transform.localScale = new Vector3 (4, 4, 4);
		Make ("Dead Body", null, new Vector3 (-10, 0, 10), typeof (DeadBody), typeof (AudioSource));
		Make ("Garbage Collector", null, new Vector3 (), typeof (GarbageCollectManager));
		GameObject map = Make ("Map Camera", null, new Vector3 (0, 50, 0), typeof (MapCam), typeof (Camera));
		map.transform.rotation = Quaternion.Euler (90, 0, 0);
		map.GetComponent<Camera> ().enabled = false;

		Item ("Gold", "Gold", new Vector3 (5, 1, -5));
		Item ("Spare Candle", "Candle", new Vector3 (-5, 1, -5));
		Item ("Page 1", "Note", new Vector3 (10, 1, -10));
		Item ("Page 2", "Note", new Vector3 (-10, 1, -10));
		Item ("Artifact", "Artifact", new Vector3 (0, 1, -20));
	}

	static void Item (string name, string tag, Vector3 at)
	{
		GameObject item = Make (name, null, at, typeof (Pickup), typeof (Collider));
		item.tag = tag;
		item.GetComponent<Collider> ().isTrigger = true;
	}

	static GameObject Make (string name, GameObject parent, Vector3 at, params Type[] parts)
	{
		GameObject made = new GameObject (name);
		made.transform.parent = parent?.transform;
		made.transform.localPosition = at;
		foreach (Type part in parts) {
			object component = typeof (GameObject).GetMethod ("AddComponent").MakeGenericMethod (part).Invoke (made, null);
			foreach (FieldInfo field in component is MonoBehaviour ? part.GetFields (BindingFlags.Instance | BindingFlags.Public) : new FieldInfo[0]) {
				if (field.FieldType == typeof (AudioClip))
					field.SetValue (component, new AudioClip { name = field.Name });
				if (field.FieldType == typeof (AudioClip[]))
					field.SetValue (component, new [] { new AudioClip { name = field.Name } });
				if (field.FieldType == typeof (Texture2D))
					field.SetValue (component, new Texture2D { name = field.Name });
				if (field.FieldType == typeof (GUIStyle))
					field.SetValue (component, new GUIStyle { name = field.Name });
			}
		}
		return made;
	}
}
