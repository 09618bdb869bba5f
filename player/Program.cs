// The start: does the engine's part. It builds scene 0, runs the frame loop and reads typed
// commands, one a line, until the input ends or the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;

public class Session
{
	readonly Dictionary<string, Vector2> directions = new Dictionary<string, Vector2>
	{
		["up"] = Vector2.up, ["right"] = Vector2.right, ["down"] = Vector2.down, ["left"] = Vector2.left,
	};

	/// <summary>Options: --screen WIDTHxHEIGHT, --data DIR, --save DIR.</summary>
	public Session(params string[] args)
	{
		string screen = Option(args, "--screen", "480x800");
		string data = Option(args, "--data", Path.Combine(AppContext.BaseDirectory, "Data"));
		string save = Option(args, "--save", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "rabbit-path"));
		// "480x800" splits into width 480 and height 800.
		string[] size = screen.Split('x');
		Engine.Reset(Path.GetFullPath(data), Path.GetFullPath(save), int.Parse(size[0]), int.Parse(size[1]));
		Engine.RegisterScene(0, Scene.BuildFirst);
		Engine.RegisterScene(1, Scene.BuildGame);
		Engine.LoadScene(0);
	}

	static string Option(string[] args, string name, string fallback)
	{
		int i = Array.IndexOf(args, name);
		// A flag given last, with no value after it, falls back too.
		return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
	}

	public bool Quit => Engine.quit;

	/// <summary>
	/// An active object of the name wins. Otherwise an inactive one is returned, so hidden objects
	/// can still be reached.
	/// </summary>
	public GameObject Find(string name) =>
		Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? Engine.Objects.FirstOrDefault(o => o.name == name);

	public T Find<T>() => Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

	void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.quit; i++)
			Engine.Frame();
	}

	void Touch(Vector3 screenPoint, TouchPhase phase) => Input.Queue(new Touch { position = screenPoint, phase = phase });

	/// <summary>Runs one command and returns what it prints.</summary>
	public string Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Blank lines, and any command after the game has quit, print nothing.
		if (words.Length == 0 || Engine.quit)
			return string.Empty;
		switch (words[0])
		{
			case "wait":
				// Seconds become frames at 60 a second, so "wait 0.5" runs 30 frames. The
				// invariant culture makes "0.5" parse the same in every locale.
				Frames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60));
				return string.Empty;
			case "tap":
			case "hold":
				BoxCollider box = Find(words[1])?.GetComponent<BoxCollider>();
				Vector3 center = box == null ? Vector3.zero : box.transform.TransformPoint(box.center);
				if (box == null || !OnScreen(center))
					return "no button " + words[1] + " on the screen\n";
				Vector3 point = Camera.main.WorldToScreenPoint(center);
				int held = words[0] == "hold" ? (int)Math.Round(float.Parse(words[2], CultureInfo.InvariantCulture) * 60) : 0;
				Touch(point, TouchPhase.Began);
				for (int i = 0; i < held; i++)
					Touch(point, TouchPhase.Stationary);
				Touch(point, TouchPhase.Ended);
				// One frame for each queued touch: the Began, the held Stationary ones and the
				// Ended. So "hold 0.5" queues 32 touches and runs 32 frames.
				Frames(held + 2);
				return string.Empty;
			case "swipe":
				return Swipe(int.Parse(words[1]), int.Parse(words[2]), directions[words[3]]);
			case "key":
				Input.Queue(null, KeyCode.Escape);
				Frames(1);
				return string.Empty;
			case "focus":
				// The components are copied to a list first, so handlers that add or remove
				// objects do not change the sequence being looped over.
				foreach (MonoBehaviour mb in Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
					Engine.Send(mb, "OnApplicationFocus", words[1] == "on");
				return string.Empty;
			case "look":
				return Look();
			default:
				return "unknown command " + words[0] + "\n";
		}
	}

	/// <summary>Drags the tile of board cell (x, y) one cell that way over four frames, then runs frames
	/// (half a second at most) until the tiles rest in the cells the grid holds them in, as no finger
	/// swipes again before the slide has ended.</summary>
	string Swipe(int x, int y, Vector2 direction)
	{
		GameManager GM = Find<GameManager>();
		Transform board = GM.LLM.tileSpawner.transform;
		// Board cells are 2.05 wide and 1.85 tall in board-local units, the same spacing Resting
		// and Board use. For example, cell (2, 1) sits at (4.1, 1.85).
		Vector3 cell = new Vector3(x * 2.05f, y * 1.85f);
		Camera camera = Camera.main;
		Vector3 from = camera.WorldToScreenPoint(board.TransformPoint(cell + new Vector3(0.6f, -0.5f)));
		// One cell's length in screen units, measured from the cell's origin, so the drag covers
		// exactly one cell whatever the camera and board scale.
		Vector3 step = camera.WorldToScreenPoint(board.TransformPoint(cell + new Vector3(direction.x * 2.05f, direction.y * 1.85f))) - camera.WorldToScreenPoint(board.TransformPoint(cell));
		Touch(from, TouchPhase.Began);
		Touch(from + step * 0.4f, TouchPhase.Moved);
		Touch(from + step, TouchPhase.Moved);
		Touch(from + step, TouchPhase.Ended);
		Frames(4);
		// 30 frames at 60 a second is the half-second limit. The null check lets the wait end if
		// the board is taken down mid-slide.
		for (int i = 0; i < 30 && GM.gameTiles != null && !Resting(GM); i++)
			Frames(1);
		return string.Empty;
	}

	static bool Resting(GameManager GM)
	{
		for (int x = 0; x < GM.gameTiles.GetLength(0); x++)
			for (int y = 0; y < GM.gameTiles.GetLength(1); y++)
				if (GM.gameTiles[x, y] != null && Vector2.Distance(GM.gameTiles[x, y].transform.localPosition, new Vector2(x * 2.05f, y * 1.85f)) > 0.001f)
					return false;
		return true;
	}

	static bool OnScreen(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		return p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height;
	}

	/// <summary>What the screen shows: tappable buttons, texts, level buttons, the board and the audio.</summary>
	string Look()
	{
		StringBuilder s = new StringBuilder();
		List<GameObject> active = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
		List<string> buttons = new List<string>();
		List<string> levels = new List<string>();
		foreach (GameObject o in active.Where(o => o.GetComponent<tk2dUIItem>() != null))
		{
			BoxCollider box = o.GetComponent<BoxCollider>();
			Vector3 center = o.transform.TransformPoint(box.center);
			// A button is listed only if its collider is enabled, its centre is on screen and it
			// is the front-most collider there. Buttons covered by a panel or blocker are left
			// out.
			if (!box.enabled || !OnScreen(center) || tk2dUIManager.FrontMost(Camera.main.WorldToScreenPoint(center)) != box)
				continue;
			LevelSelectionButton level = o.GetComponent<LevelSelectionButton>();
			if (level == null)
				buttons.Add(o.name);
		}
		foreach (LevelSelectionButton level in active.Select(o => o.GetComponent<LevelSelectionButton>()).Where(b => b != null))
		{
			// Mode 0 is classic, 1 is yummy and anything else is moving. Buttons past the loaded
			// level count are not listed.
			int count = level.mode == 0 ? LevelManager.classicLevelsList.Count : level.mode == 1 ? LevelManager.yummyLevelsList.Count : LevelManager.movingLevelsList.Count;
			if (level.id <= count)
				levels.Add(level.id.ToString("00") + (level.locked ? " locked" : " " + new string('*', level.numberOfMrkvas) + new string('.', 3 - level.numberOfMrkvas)));
		}
		s.AppendLine("buttons: " + string.Join(", ", buttons));
		bool badge = new[] { Find<ClassicLevelManager>().badge, Find<YummyLevelManager>().badge, Find<MovingLevelManager>().badge }.Any(b => b.activeInHierarchy);
		if (levels.Count > 0)
			s.AppendLine("levels: " + string.Join(" | ", levels) + (badge ? " | badge" : ""));
		foreach (GameObject o in active.Where(o => o.GetComponent<TextMeshPro>() != null && o.GetComponent<LevelSelectionButton>() == null))
		{
			string text = o.GetComponent<TextMeshPro>().text;
			if (!string.IsNullOrEmpty(text) && OnScreen(o.transform.position))
				s.AppendLine("  " + o.name + ": " + text);
		}
		GameManager GM = Find<GameManager>();
		if (GM.playing || GM.start.activeInHierarchy)
			s.Append(Board(GM));
		AudioSource music = Find("Music").GetComponent<AudioSource>();
		AudioSource hop = Find("Hopping").GetComponent<AudioSource>();
		AudioSource sounds = Find("Sounds").GetComponent<AudioSource>();
		s.AppendLine("audio: music " + (music.isPlaying ? "playing" : "stopped") + ", sounds " + (sounds.mute ? "muted" : "on")
			+ (hop.isPlaying && !hop.mute ? ", hopping" : "") + (sounds.lastOneShot != null ? ", last sound " + sounds.lastOneShot.name : ""));
		return s.ToString();
	}

	/// <summary>One row a board row, top first: S start, E end, # block, | and - straights,
	/// L r 7 J corners (exits up+right, right+down, down+left, left+up), . free; m movable,
	/// * a carrot, R the rabbit, h the hint's hand on the tile to move, + the hint's target cell.</summary>
	static string Board(GameManager GM)
	{
		StringBuilder s = new StringBuilder("board:\n");
		int size = GM.LLM.sizeOfGame;
		Vector3 rabbit = GM.bunny.transform.localPosition;
		GameObject handTile = GM.hand.activeInHierarchy ? GM.FindGameObjectFromID(GM.typeOfThisLevel == 2 ? GM.movingMove.id : GM.move.id) : null;
		Vector3 selector = GM.selector.transform.localPosition;
		// y grows upward, so the top row is printed first.
		for (int y = size - 1; y >= 0; y--)
		{
			s.Append("  ");
			for (int x = 0; x < size; x++)
			{
				GameObject go = GM.gameTiles?[x, y];
				Tiles t = go?.GetComponent<Tiles>();
				// A tile scaled below 0.01 is shown as free. Ids 1 to 4 are block, start, end and
				// straight, and any other id is a corner. Rotation 1 gives "S>".
				string cell = t == null || go.transform.localScale.x < 0.01f ? "." : t.id == 1 ? "#" : t.id == 2 ? "S" + "^>v<"[t.rotation % 4] : t.id == 3 ? "E" + "^>v<"[t.rotation % 4]
					: t.id == 4 ? (t.rotation % 2 == 0 ? "|" : "-") : "Lr7J"[t.rotation % 4].ToString();
				if (t != null && t.movable)
					cell += "m";
				if (t != null && t.mrkvaObject != null && t.mrkvaObject.activeSelf)
					cell += "*";
				// The rabbit's cell is its position divided by the spacing and rounded. An x of
				// 4.0 gives 4 / 2.05 = 1.95, so column 1.
				if (GM.bunny.activeInHierarchy && Mathf.RoundToInt(rabbit.x / 2.05f) == x && Mathf.RoundToInt(rabbit.y / 1.85f) == y)
					cell += "R";
				if (go != null && go == handTile)
					cell += "h";
				if (GM.selector.activeInHierarchy && Mathf.RoundToInt(selector.x / 2.05f) == x && Mathf.RoundToInt(selector.y / 1.85f) == y)
					cell += "+";
				// Each cell is padded to five characters so the columns line up.
				s.Append(cell.PadRight(5));
			}
			s.AppendLine();
		}
		return s.ToString();
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		Session session = new Session(args);
		string line;
		while (!session.Quit && (line = Console.ReadLine()) != null)
			Console.Write(session.Run(line));
		// Runs when input ends as well as on quit, so preferences are written either way.
		PlayerPrefs.Save();
	}
}
