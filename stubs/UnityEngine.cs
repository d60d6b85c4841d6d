// Stand-in for the game engine (UnityEngine, not rebuilt): objects, components and services with just the members the scripts call, run by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.objects.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) => activeSelf = value;

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour) {
				foreach (FieldInfo field in typeof (T).GetFields (BindingFlags.Instance | BindingFlags.Public)) {
					Type type = field.FieldType;
					if (field.GetValue (component) != null)
						continue;
					if (type.IsArray)
						field.SetValue (component, Array.CreateInstance (type.GetElementType (), 0));
					else if (type.IsGenericType && type.GetGenericTypeDefinition () == typeof (List<>))
						field.SetValue (component, Activator.CreateInstance (type));
				}
			}
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T GetComponentInChildren<T> () => GetComponent<T> () is T own ? own : transform.children.Select (child => child.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (found => found != null);

		public static GameObject Find (string name) => Host.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag (tag).FirstOrDefault ();
		public static GameObject[] FindGameObjectsWithTag (string tag) => Host.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public Component GetComponent (Type type) => gameObject.components.FirstOrDefault (type.IsInstanceOfType);
		public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) => Host.Begin (routine);
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler (value); }

		public Transform FindChild (string name) => children.FirstOrDefault (child => child.name == name);

		public IEnumerator GetEnumerator () => children.ToList ().GetEnumerator ();
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Bounds bounds => new Bounds (transform.position, transform.localScale);
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material ();
		public Bounds bounds => new Bounds (transform.position, transform.localScale);
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Texture2D : Object
	{
	}

	public class GUIStyle
	{
		public string name;
	}

	public class AudioClip : Object
	{
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public float aspect => (float)Screen.width / Screen.height;

		public static Camera main => Host.All<Camera> ().FirstOrDefault (camera => camera.enabled && camera.tag == "MainCamera");
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			Console.WriteLine ("sound: " + name);
		}

		public void Stop () => isPlaying = false;

		public void PlayOneShot (AudioClip clip, float volumeScale) => Console.WriteLine ("sound: " + clip.name);

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) => Console.WriteLine ("sound: " + clip.name);
	}

	public static class AudioListener
	{
		static float level = 1;

		public static float volume { get => level; set => level = Math.Clamp (value, 0, 1); }
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		public string playing { get; private set; }

		public AnimationState this [string name] => states.TryGetValue (name, out AnimationState state) ? state : states [name] = new AnimationState ();

		public void Play (string animation) => playing = animation;
		public void CrossFade (string animation, float fadeLength) => playing = animation;
		public bool IsPlaying (string name) => playing == name;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
		public static int frameCount;
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Input
	{
		public static bool GetKey (string name) => Host.keys.Contains (name);
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;

		public static bool Button (Rect position, string text, GUIStyle style)
		{
			Host.drawn.Add ("[" + text + "]");
			if (Host.click != text)
				return false;
			Host.click = null;
			return true;
		}

		public static void Box (Rect position, string text, GUIStyle style) => Host.drawn.Add (text.Replace ("\n", " / "));

		public static void DrawTexture (Rect position, Texture2D image)
		{
			if (color.a > 0)
				Host.drawn.Add (image.name + " " + color.a.ToString ("0.00"));
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) => ints.TryGetValue (key, out int value) ? value : 0;
		public static void SetInt (string key, int value) => ints [key] = value;
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel (int index) => Host.levelAsked = index;
		public static void LoadLevel (string name) => Host.levelAsked = name;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		public static void DrawLine (Vector3 start, Vector3 end, Color color)
		{
		}
	}

	public static class Physics
	{
		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = Mathf.Infinity };
			Vector3 direction = end - start;
			foreach (Collider collider in Host.All<Collider> ()) {
				Bounds box = collider.bounds;
				if (!collider.enabled || collider.isTrigger || box.Contains (start))
					continue;
				float enter = 0, leave = 1;
				for (int i = 0; i < 3; i++) {
					if (direction [i] == 0) {
						if (start [i] < box.min [i] || start [i] > box.max [i])
							leave = -1;
						continue;
					}
					float a = (box.min [i] - start [i]) / direction [i], b = (box.max [i] - start [i]) / direction [i];
					enter = Math.Max (enter, Math.Min (a, b));
					leave = Math.Min (leave, Math.Max (a, b));
				}
				if (enter <= leave && enter * direction.magnitude < hitInfo.distance) {
					hitInfo.collider = collider;
					hitInfo.distance = enter * direction.magnitude;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public static class GeometryUtility
	{
		public static Plane[] CalculateFrustumPlanes (Camera camera)
		{
			Transform view = camera.transform;
			Vector3 at = view.position, forward = view.rotation * new Vector3 (0, 0, 1), up = view.rotation * new Vector3 (0, 1, 0), right = view.rotation * new Vector3 (1, 0, 0);
			float vertical = camera.fieldOfView / 2 * Mathf.Deg2Rad, horizontal = MathF.Atan (MathF.Tan (vertical) * camera.aspect);
			return new [] {
				new Plane (right * MathF.Cos (horizontal) + forward * MathF.Sin (horizontal), at),
				new Plane (-right * MathF.Cos (horizontal) + forward * MathF.Sin (horizontal), at),
				new Plane (up * MathF.Cos (vertical) + forward * MathF.Sin (vertical), at),
				new Plane (-up * MathF.Cos (vertical) + forward * MathF.Sin (vertical), at),
				new Plane (forward, at + forward * camera.nearClipPlane),
				new Plane (-forward, at + forward * camera.farClipPlane)
			};
		}

		public static bool TestPlanesAABB (Plane[] planes, Bounds bounds) => planes.All (plane => plane.GetDistanceToPoint (bounds.center) + Math.Abs (plane.normal.x) * bounds.extents.x + Math.Abs (plane.normal.y) * bounds.extents.y + Math.Abs (plane.normal.z) * bounds.extents.z >= 0);
	}
}
