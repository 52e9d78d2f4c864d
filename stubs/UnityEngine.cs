// Stand-in for the Unity engine: what src/ calls, and the engine's scene, frame, coroutine and message work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public GameObject parent;
		public Transform transform;
		public List<Component> components = new();
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

		public GameObject(string name, GameObject parent = null)
		{
			this.name = name;
			this.parent = parent;
			transform = AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SendMessage(string methodName, object value) => components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call(methodName, value));

		public static GameObject Find(string name) => SceneManager.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

		/// <summary>
		/// A tag that no object has gives null here, and so does a tag that was never defined,
		/// which Unity answers by throwing.
		/// </summary>
		public static GameObject FindWithTag(string tag) => SceneManager.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => SceneManager.Step(routine);

		public static void print(object message) => Debug.Log(message);

		internal void Call(string message, params object[] args)
		{
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => this * (1 / magnitude);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public class Transform : Component
	{
		public Vector3 position, right = Vector3.right, up = Vector3.up, forward = new Vector3(0, 0, 1);

		public void LookAt(Transform target)
		{
			forward = (target.position - position).normalized;
			right = Vector3.Cross(Vector3.up, forward).normalized;
			up = Vector3.Cross(forward, right);
		}

		public void Translate(Vector3 translation) => position += right * translation.x + up * translation.y + forward * translation.z;
	}

	public class Collider : Component { }
	public class Canvas : Behaviour { }
	public class Material : Object { }
	public class Sprite : Object { }

	public static class Time
	{
		public static float timeScale = 1, deltaTime;
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Random
	{
		static System.Random random = new();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, int> values;
		static Dictionary<string, int> Values => values ??= File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new();

		public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

		/// <summary>
		/// Each SetInt rewrites the whole file at once, while Unity keeps values in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static bool hasQuit;
		public static int loadedLevel => SceneManager.GetActiveScene().buildIndex;

		public static void LoadLevel(int index) => SceneManager.LoadScene(index);
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
		/// <summary>
		/// Quit only sets hasQuit, which Program's input loop checks, whereas Unity shuts the
		/// player down.
		/// </summary>
		public static void Quit() => hasQuit = true;
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public Action onClick;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public record struct Scene(string name, int buildIndex);

	public static class SceneManager
	{
		public static List<(string name, Action build)> buildSettings = new();
		public static List<GameObject> objects = new();
		static Dictionary<IEnumerator, float> routines = new();
		static Scene active;

		public static Scene GetActiveScene() => active;

		public static void LoadScene(int sceneBuildIndex)
		{
			// Loads at once, building the scene and running Awake and Start before returning,
			// unlike Unity, which finishes the load on the next frame.
			if (sceneBuildIndex < 0 || sceneBuildIndex >= buildSettings.Count)
			{
				Debug.Log("Scene " + sceneBuildIndex + " is not in the build settings");
				return;
			}
			objects = new();
			routines.Clear();
			RenderSettings.skybox = null;
			active = new Scene(buildSettings[sceneBuildIndex].name, sceneBuildIndex);
			buildSettings[sceneBuildIndex].build();
			Wake();
		}

		public static void Frame()
		{
			Wake();
			// Every frame counts as a sixtieth of a second times timeScale, unlike Unity, which
			// measures real frame time.
			Time.deltaTime = Time.timeScale / 60;
			Behaviours().Where(b => b.enabled).ToList().ForEach(b => b.Call("Update"));
			foreach (IEnumerator routine in routines.Keys.ToList())
			{
				if (routines.ContainsKey(routine) && (routines[routine] -= Time.deltaTime) <= 0)
				{
					Step(routine);
				}
			}
		}

		internal static void Step(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				routines[routine] = (routine.Current as WaitForSeconds)?.seconds ?? 0;
			}
			else
			{
				routines.Remove(routine);
			}
		}

		static void Wake()
		{
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour behaviour in live.Where(b => !b.awoken))
			{
				behaviour.awoken = true;
				behaviour.Call("Awake");
			}
			foreach (MonoBehaviour behaviour in live.Where(b => b.enabled && !b.started))
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
		}

		static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
	}
}
