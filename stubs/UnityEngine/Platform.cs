// Stand-in for the game engine's platform services (UnityEngine): logging, application paths and quit,
// prefs kept in a file, touch and key input, screen, camera, WWW file reads, audio state, and the few
// plain components the game's scripts use. Written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		static void Write(string message, string stack, LogType type)
		{
			Console.WriteLine(message);
			Application.Raise(message, stack, type);
		}

		public static void Log(object message) => Write(message?.ToString(), string.Empty, LogType.Log);
		public static void LogException(Exception e) => Write(e.GetType().Name + ": " + e.Message, e.StackTrace ?? string.Empty, LogType.Exception);
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		public static string dataPath = string.Empty;
		public static string persistentDataPath = string.Empty;
		public static int targetFrameRate;

		internal static void Raise(string message, string stack, LogType type) => logMessageReceived?.Invoke(message, stack, type);
		internal static void ClearLogHandlers() => logMessageReceived = null;

		public static void Quit() => Engine.quit = true;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.txt");

		internal static void Load()
		{
			values.Clear();
			if (File.Exists(FilePath))
				foreach (string line in File.ReadAllLines(FilePath).Where(l => l.Contains('=')))
					values[line.Substring(0, line.IndexOf('='))] = int.Parse(line.Substring(line.IndexOf('=') + 1));
		}

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) => values[key] = value;

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Input for the current frame; the player queues touches and key presses frame by frame.</summary>
	public static class Input
	{
		static readonly Queue<(Touch? touch, KeyCode key)> queued = new Queue<(Touch?, KeyCode)>();
		static Touch? current;
		static KeyCode key;

		/// <summary>Queues one frame's input: a touch, a key, or neither.</summary>
		public static void Queue(Touch? touch, KeyCode key = KeyCode.None) => queued.Enqueue((touch, key));

		internal static void NextFrame()
		{
			(current, key) = queued.Count > 0 ? queued.Dequeue() : (null, KeyCode.None);
		}

		internal static void Clear()
		{
			queued.Clear();
			current = null;
			key = KeyCode.None;
		}

		public static int touchCount => current == null ? 0 : 1;
		public static Touch GetTouch(int index) => current.Value;
		public static bool GetKeyDown(KeyCode k) => k != KeyCode.None && key == k;
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;
	}

	public static class SystemInfo
	{
		public static int processorCount => Environment.ProcessorCount;
		public static int graphicsMemorySize => 512;
	}

	public static class QualitySettings
	{
		public static int masterTextureLimit;
	}

	/// <summary>An orthographic camera looking down z at its position; the screen is the player's.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 10f;

		public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault();

		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public float aspect => (float)pixelWidth / pixelHeight;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / pixelWidth - 0.5f) * 2f * orthographicSize * aspect, c.y + (p.y / pixelHeight - 0.5f) * 2f * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * pixelWidth, ((p.y - c.y) / (2f * orthographicSize) + 0.5f) * pixelHeight, p.z - c.z);
		}
	}

	/// <summary>Reads "file://path" and "jar:file://FOLDER!/entry", where FOLDER stands for the package.</summary>
	public class WWW : IDisposable
	{
		public byte[] bytes { get; private set; }

		public WWW(string url)
		{
			if (url.StartsWith("jar:file://"))
			{
				string[] parts = url.Substring("jar:file://".Length).Split('!');
				bytes = File.ReadAllBytes(Path.Combine(parts[0], parts[1].TrimStart('/')));
			}
			else
				bytes = File.ReadAllBytes(url.Substring("file://".Length));
		}

		public void Dispose() => bytes = null;
	}

	public class Material : Object { }

	public class AudioClip : Object { }

	/// <summary>No sound device: it only keeps the state the game sets.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip oneShot) => lastOneShot = oneShot;
	}

	/// <summary>Nothing is drawn: playing shows no particles.</summary>
	public class ParticleSystem : Component
	{
		public void Play() { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
