// Stand-in for the part of the Unity engine that runs scripts: the scene's objects, the frames
// with Start and Update, invokes, coroutines and scene loads. The host calls Boot and Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Pending
		{
			public MonoBehaviour owner;
			public string methodName;
			public IEnumerator routine;
			public double due;
			public float repeatRate;
			public long order;
		}

		public const float frameTime = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Pending> pending = new List<Pending>();
		static Action<int> buildScene;
		// Scaled seconds, the time that invokes and waits count.
		static double clock;
		static long armed;

		// Starts the player afresh, with empty prefs, and registers the host's scene builder.
		public static void Boot(Action<int> sceneBuilder)
		{
			buildScene = sceneBuilder;
			PlayerPrefs.prefs.Clear();
			Input.acceleration = default;
			Input.held = null;
			AudioListener.volume = 1;
			Time.timeScale = 1;
			Time.unscaledTime = 0;
			clock = 0;
			Load(0);
		}

		// One frame; events are what the engine's physics and UI deliver before Update.
		public static void Frame(Action events)
		{
			Time.deltaTime = frameTime * Time.timeScale;
			Time.unscaledTime += frameTime;
			clock += (double)frameTime * Time.timeScale;
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			events?.Invoke();
			foreach (MonoBehaviour behaviour in Behaviours())
				Call(behaviour, "Update");
			// A tolerance far below one frame absorbs rounding, so a call falls due in its own frame.
			for (Pending next; (next = pending.Where(p => p.due <= clock + 0.001).OrderBy(p => p.due).ThenBy(p => p.order).FirstOrDefault()) != null; )
			{
				if (next.repeatRate > 0)
					next.due += next.repeatRate;
				else
					pending.Remove(next);
				if (next.routine != null)
					Step(next.owner, next.routine);
				else
					Call(next.owner, next.methodName);
			}
			if (Application.levelToLoad is int level)
				Load(level);
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		}

		static void Load(int level)
		{
			objects.ToList().ForEach(Object.Destroy);
			pending.Clear();
			Application.levelToLoad = null;
			Application.loadedLevel = level;
			buildScene(level);
		}

		internal static void Call(MonoBehaviour behaviour, string methodName, object value = null)
		{
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		internal static void Add(MonoBehaviour owner, string methodName, IEnumerator routine, float delay, float repeatRate)
		{
			pending.Add(new Pending { owner = owner, methodName = methodName, routine = routine, due = clock + delay, repeatRate = repeatRate, order = armed++ });
		}

		internal static void Cancel(MonoBehaviour owner, string methodName)
		{
			pending.RemoveAll(p => p.owner == owner && p.methodName == methodName);
		}

		// Runs a coroutine to its next yield and waits the seconds it asks for.
		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				Add(owner, null, routine, (routine.Current as WaitForSeconds)?.seconds ?? 0, 0);
		}
	}
}
