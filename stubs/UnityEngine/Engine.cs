// Stand-in for the game engine's player loop (UnityEngine): lifecycle messages found by reflection,
// coroutines and their yields, the fixed-step frame, time, and scene loading. The player drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		readonly List<Coroutine> waiters = new List<Coroutine>();
		internal bool done, atEndOfFrame;
		internal int frame;
		internal float until = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			root = routine;
			stack.Push(routine);
		}

		internal void Stop()
		{
			done = true;
			Engine.coroutines.Remove(this);
		}

		/// <summary>Runs the routine up to its next yield and records what it waits for.</summary>
		internal void Step()
		{
			until = -1;
			atEndOfFrame = false;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Stop();
					Debug.LogException(e);
					return;
				}
				if (done)
					return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0)
					{
						Stop();
						foreach (Coroutine waiter in waiters.ToList())
							if (!waiter.done)
								waiter.Step();
						return;
					}
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				// A yielded WWW resumes the routine at once here; Unity waits until the download
				// finishes.
				if (current is WWW)
					continue;
				if (current is Coroutine other)
				{
					if (other.done)
						continue;
					other.waiters.Add(this);
					frame = int.MaxValue;
					return;
				}
				frame = Engine.frameCount;
				if (current is WaitForSeconds w)
					until = Time.time + w.seconds;
				else if (current is WaitForEndOfFrame)
				{
					atEndOfFrame = true;
					if (Engine.inEndOfFrame)
						frame++;
				}
				return;
			}
		}
	}

	/// <summary>
	/// The frame loop: input, Start, Update, due coroutines, 2D triggers, end-of-frame coroutines,
	/// then time moves on by a fixed step.
	/// </summary>
	public static class Engine
	{
		public const float Step = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static bool loading, inEndOfFrame;
		internal static int frameCount, sceneToLoad = -1;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public static bool quit { get; internal set; }
		public static IEnumerable<GameObject> Objects => objects;

		/// <summary>Clears everything a previous game left, as a new process would have it.</summary>
		public static void Reset(string dataPath, string persistentDataPath, int width, int height)
		{
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			scenes.Clear();
			Physics2D.touching.Clear();
			Input.Clear();
			Application.ClearLogHandlers();
			SmartLocalization.LanguageManager.instance = null;
			Time.Reset();
			frameCount = 0;
			sceneToLoad = -1;
			quit = false;
			Application.dataPath = dataPath;
			Application.persistentDataPath = persistentDataPath;
			Screen.width = width;
			Screen.height = height;
			PlayerPrefs.Load();
		}

		public static void RegisterScene(int index, Action build) => scenes[index] = build;

		/// <summary>Builds a scene's objects with messages held back, then wakes them as a loaded scene.</summary>
		public static void LoadScene(int index)
		{
			// Old objects are dropped without OnDisable or OnDestroy, which Unity sends when a
			// scene is unloaded.
			foreach (Coroutine c in coroutines.ToList())
				c.Stop();
			objects.Clear();
			behaviours.Clear();
			Physics2D.touching.Clear();
			loading = true;
			try
			{
				scenes[index]();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
				WakeTree(go);
		}

		static void WakeTree(GameObject go)
		{
			if (!go.activeSelf)
				return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				if (!mb.awoken)
					Wake(mb);
			foreach (Transform child in go.transform.children.ToList())
				WakeTree(child.gameObject);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			mb.awoken = true;
			Send(mb, "Awake");
			if (mb.enabled && mb.gameObject.activeInHierarchy)
				Send(mb, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (loading)
				return;
			if (nowActive)
			{
				WakeOrEnable(go);
				return;
			}
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (mb.awoken && mb.enabled)
					Send(mb, "OnDisable");
				mb.StopAllCoroutines();
			}
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeSelf)
					ActivationChanged(child.gameObject, false);
		}

		static void WakeOrEnable(GameObject go)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (!mb.awoken)
					Wake(mb);
				else if (mb.enabled)
					Send(mb, "OnEnable");
			}
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeSelf)
					WakeOrEnable(child.gameObject);
		}

		static MethodInfo Find(Type type, string name)
		{
			if (messages.TryGetValue((type, name), out MethodInfo found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				// Only void methods are found, so a Start declared as IEnumerator is never sent
				// here, while Unity runs it as a coroutine.
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.ReturnType == typeof(void));
				if (found != null)
					break;
			}
			return messages[(type, name)] = found;
		}

		/// <summary>Calls a message if the behaviour has it; an exception is logged and the frame goes on.</summary>
		public static void Send(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null)
				return;
			try
			{
				m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		/// <summary>
		/// This stub never sends FixedUpdate or LateUpdate, and runs trigger checks after Update
		/// and coroutines, where Unity sends trigger messages in the physics step before Update.
		/// </summary>
		public static void Frame()
		{
			inEndOfFrame = false;
			Input.NextFrame();
			foreach (MonoBehaviour mb in behaviours.ToList())
				if (mb.awoken && !mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
				{
					mb.started = true;
					Send(mb, "Start");
				}
			foreach (MonoBehaviour mb in behaviours.ToList())
				if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
					Send(mb, "Update");
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && !c.atEndOfFrame && c.frame < frameCount && c.until <= Time.time)
					c.Step();
			Physics2D.Triggers();
			inEndOfFrame = true;
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && c.atEndOfFrame && c.frame <= frameCount)
					c.Step();
			inEndOfFrame = false;
			if (sceneToLoad >= 0)
			{
				int index = sceneToLoad;
				sceneToLoad = -1;
				LoadScene(index);
			}
			frameCount++;
			Time.Advance();
			if (quit)
				PlayerPrefs.Save();
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; private set; }
		/// <summary>
		/// Each frame is exactly 1/60 second before timeScale here; Unity uses the real frame time.
		/// </summary>
		public static float deltaTime => Engine.Step * timeScale;
		public static float unscaledDeltaTime => Engine.Step;
		public static float fixedDeltaTime => 0.02f;
		/// <summary>
		/// Also moves by the fixed step, not wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance()
		{
			time += deltaTime;
			realtimeSinceStartup += Engine.Step;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			time = 0;
			realtimeSinceStartup = 0;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Only records the index for the end of the current Frame and returns nothing, where Unity
		/// returns an AsyncOperation.
		/// </summary>
		public static void LoadSceneAsync(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
	}
}
