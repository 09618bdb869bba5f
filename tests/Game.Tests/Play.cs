using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>A game started through the player with a fresh (or given) save folder.</summary>
public class Play
{
	/// <summary>Every save folder of this run; a test's own are deleted when it ends, the rest at exit.</summary>
	static readonly string Root = Path.Combine(Path.GetTempPath(), "rabbit-tests-" + Environment.ProcessId);

	static Play()
	{
		Directory.CreateDirectory(Root);
		AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(Root, true);
	}

	/// <summary>Deletes the save folders but the campaign's.</summary>
	public static void Clean()
	{
		foreach (string folder in Directory.GetDirectories(Root))
			if (!Campaign.Shared.IsValueCreated || (folder != Campaign.Shared.Value.ClassicOpen && folder != Campaign.Shared.Value.AllPlayed))
				Directory.Delete(folder, true);
	}

	public readonly Session S;
	public readonly string Save;
	public readonly List<string> Log = new List<string>();

	public Play(string save = null, string screen = "480x800")
	{
		// A new process starts with empty level lists and a blank save in memory.
		LevelManager.classicLevelsList.Clear();
		LevelManager.yummyLevelsList.Clear();
		LevelManager.movingLevelsList.Clear();
		typeof(SaveManager).GetField("saveFile", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Save());
		Save = save ?? Path.Combine(Root, Guid.NewGuid().ToString("N"));
		S = new Session("--save", Save, "--screen", screen);
		Application.logMessageReceived += (message, stack, type) => Log.Add(message);
	}

	public string Do(params string[] commands) => string.Concat(commands.Select(S.Run));

	public T Get<T>() => S.Find<T>();

	public GameManager GM => Get<GameManager>();

	public Tiles Cell(int x, int y) => GM.gameTiles[x, y]?.GetComponent<Tiles>();

	/// <summary>Opens a level from its list, as a user taps it.</summary>
	public string Open(string mode, int level) => Do("tap " + mode + "Button", "wait 1", "tap " + mode + "Level" + level, "wait 4");

	/// <summary>Swipes each move of a hint, finding the tile by its gameId as the hand shows it.</summary>
	public void Swipe(IEnumerable<MovesHistory> moves)
	{
		string[] names = { "up", "right", "down", "left" };
		foreach (MovesHistory m in moves)
		{
			Vector3 p = GM.FindGameObjectFromID(m.id).transform.localPosition;
			Do($"swipe {Mathf.RoundToInt(p.x / 2.05f)} {Mathf.RoundToInt(p.y / 1.85f)} {names[m.move]}", "wait 0.5");
		}
	}

	/// <summary>A copy of a save folder, to start another game from.</summary>
	public static string Copy(string save)
	{
		string copy = save + "-" + Guid.NewGuid().ToString("N");
		foreach (string f in Directory.GetFiles(save, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(copy, Path.GetRelativePath(save, f));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		return copy;
	}
}

/// <summary>
/// Plays every level once, in the order a player opens them: yummy 1, the classic levels, the other
/// yummy levels, the moving levels (those by the hint button), noting what the endings showed.
/// </summary>
public class Campaign
{
	public static readonly Lazy<Campaign> Shared = new Lazy<Campaign>(() => new Campaign());

	public readonly List<string> NextHidden = new List<string>();
	public string ClassicOpen, AllPlayed;
	public bool ClassicLockShownBeforeHome, ClassicLockGoneAfterHome, MovingLockGone;
	public int HintsBeforeTenth, HintsAfterTenth, HintsAfterTenthAgain;
	public bool BadgesShown;

	/// <summary>Waits for the ending; true when the won panel hides or disables next.</summary>
	bool End(Play p, string level, string wait = "wait 9")
	{
		p.Do(wait);
		BoxCollider next = p.Get<UIManager>().next;
		bool hidden = !next.gameObject.activeSelf || !next.enabled;
		if (hidden)
			NextHidden.Add(level);
		return hidden;
	}

	static IEnumerable<MovesHistory> Slides(MovingHints hint) => hint.movingMoves.Where(m => m.id != 42).Select(m => new MovesHistory(m.id, m.move));

	Campaign()
	{
		Play p = new Play();
		p.Do("wait 4");
		HintsManager HM = p.Get<HintsManager>();
		p.Open("Yummy", 1);
		p.Swipe(HM.yummyHintList[0].moves);
		End(p, "yummy 1");
		ClassicLockShownBeforeHome = p.Get<UIManager>().classicLock.locked.activeSelf;
		p.Do("tap WonHome", "wait 4");
		ClassicLockGoneAfterHome = !p.Get<UIManager>().classicLock.locked.activeSelf;
		ClassicOpen = Play.Copy(p.Save);
		bool fromList = true;
		for (int level = 1; level <= 10; level++)
		{
			if (fromList)
				p.Open("Classic", level);
			else
				p.Do("tap WonNext", "wait 4");
			if (level == 10)
				HintsBeforeTenth = HM.currentHintCount;
			p.Swipe(HM.classicHintList[level - 1].moves);
			fromList = End(p, "classic " + level);
			if (fromList && level < 10)
				p.Do("tap WonHome", "wait 4");
		}
		HintsAfterTenth = HM.currentHintCount;
		p.Do("tap WonRestart", "wait 4");
		p.Swipe(HM.classicHintList[9].moves);
		End(p, "classic 10 again");
		HintsAfterTenthAgain = HM.currentHintCount;
		p.Do("tap WonLevels", "wait 1", "tap Home", "wait 1");
		p.Open("Yummy", 2);
		p.Swipe(HM.yummyHintList[1].moves);
		End(p, "yummy 2");
		p.Do("tap WonNext", "wait 4");
		p.Swipe(HM.yummyHintList[2].moves);
		End(p, "yummy 3");
		p.Do("tap WonHome", "wait 4");
		MovingLockGone = !p.Get<UIManager>().movingLock.locked.activeSelf;
		p.Open("Moving", 1);
		p.Swipe(Slides(HM.movingHintList[0]));
		End(p, "moving 1");
		for (int level = 2; level <= 3; level++)
		{
			p.Do("tap WonNext", "wait 4", "tap HintButton", "wait 4");
			p.Swipe(Slides(HM.movingHintList[level - 1]));
			End(p, "moving " + level, "wait 12");
		}
		p.Do("tap WonHome", "wait 1");
		BadgesShown = p.Get<ClassicLevelManager>().badge.activeSelf && p.Get<YummyLevelManager>().badge.activeSelf && p.Do("tap MovingButton", "wait 1", "look").Contains(" | badge");
		AllPlayed = Play.Copy(p.Save);
	}
}
