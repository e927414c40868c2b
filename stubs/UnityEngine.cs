// Stand-in for the Unity engine's scripting API (namespace UnityEngine): only the members that
// gameplan.cs and the example host call. Engine.cs runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		/// <summary>
		/// Destruction here is immediate, so the object leaves the scene at once and tests as false
		/// at once; Unity delays the actual destruction until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				gameObject.components.ForEach(component => component.destroyed = true);
				Engine.objects.Remove(gameObject);
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
		}

		// As in Unity, a destroyed object counts as false.
		public static implicit operator bool(Object exists)
		{
			return exists != null && !exists.destroyed;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag;
		public bool activeSelf { get; private set; } = true;

		public GameObject()
		{
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// A name that no behaviour implements does nothing here, while Unity's SendMessage by
		/// default logs an error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(behaviour, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.Add(this, methodName, null, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.Add(this, methodName, null, time, repeatRate);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.Cancel(this, methodName);
		}

		/// <summary>
		/// The coroutine runs to its first yield at once, as in Unity, but nothing is returned,
		/// while Unity returns a Coroutine.
		/// </summary>
		public void StartCoroutine(System.Collections.IEnumerator routine)
		{
			Engine.Step(this, routine);
		}

		// The player log is standard error.
		public static void print(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Collider : Component
	{
	}

	public class Animator : Component
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			return bools.GetValueOrDefault(name);
		}
	}

	public class Animation : Component
	{
		public string clip;

		public void Play(string animation)
		{
			clip = animation;
		}
	}

	public class AudioSource : Component
	{
		public int plays;

		public void Play()
		{
			plays++;
		}
	}

	public class Light : Component
	{
		public float intensity;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public struct Color
	{
		public float r, g, b;
		public static Color red => new Color { r = 1 };
		public static Color blue => new Color { b = 1 };
	}

	public struct Vector3
	{
		public float z;
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		public static Vector3 acceleration;
		public static KeyCode? held;

		// The host holds a key for one frame only, so the key went down in any frame it is held.
		public static bool GetKeyDown(KeyCode key)
		{
			return held == key;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float unscaledTime;
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> prefs = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return prefs.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}

		// Prefs live in memory for the run: there is nothing to write.
		public static void Save()
		{
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		internal static int? levelToLoad;

		// As in Unity, the load happens at the end of the frame.
		public static void LoadLevel(int index)
		{
			levelToLoad = index;
		}
	}
}
