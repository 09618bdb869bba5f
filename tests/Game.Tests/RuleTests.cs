/*
 * Tests check tile exits under rotation, the parsing of level and hint strings, the hint timer and
 * the star rating. The last two drive the game through Play, whose Do runs scripted commands such
 * as wait, swipe, tap and look and returns text that the asserts search. xUnit disposes the
 * instance after each test, so Play.Clean runs after every one.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: exits by rotation, parsing, the hint timer, the rating.</summary>
public class RuleTests : IDisposable
{
	public void Dispose() => Play.Clean();

	[Fact]
	public void Tiles_RotationTurnsTheExitsClockwise()
	{
		Engine.Reset(".", System.IO.Path.GetTempPath(), 480, 800);
		Tiles tile = new GameObject("Tile").AddComponent<Tiles>();
		// CheckEverything sets forSpline[3] (asserted below), so all four points must exist before
		// it is called.
		for (int i = 0; i < 4; i++)
			tile.forSpline[i] = new GameObject("Point").transform;
		bool[] Exits(int id, int rotation)
		{
			tile.id = id;
			tile.rotation = rotation;
			tile.CheckEverything();
			return tile.exits.ToArray();
		}
		Assert.Equal(new[] { true, false, true, false }, Exits(4, 2));
		// One quarter turn shifts every exit one index to the right, so rotation 3 of id 4 is
		// rotation 2 moved by one.
		Assert.Equal(new[] { false, true, false, true }, Exits(4, 3));
		Assert.Equal(new[] { false, true, true, false }, Exits(5, 1));
		// Two more turns from rotation 1 carry the exits at indices 1 and 2 to indices 3 and 0.
		Assert.Equal(new[] { true, false, false, true }, Exits(5, 3));
		Assert.Equal(new[] { false, false, false, true }, Exits(2, 3));
		Assert.Equal(new Vector3(-1.025f, 0), tile.forSpline[3].localPosition);
		Assert.Equal(Vector3.zero, tile.forSpline[0].localPosition);
		Assert.Equal(new[] { false, false, false, false }, Exits(1, 1));
	}

	[Fact]
	public void Parsing_LevelsAndHints()
	{
		OneYummyLevel yummy = new OneYummyLevel("1400020300" + string.Concat(Enumerable.Repeat("411", 16)));
		Assert.Equal(new[] { 0, 2, 3 }, yummy.tiles.Select((t, i) => (t, i)).Where(x => x.t.mrkva).Select(x => x.i));
		OneClassicLevel classic = new OneClassicLevel("0412150600" + string.Concat(Enumerable.Repeat("530", 16)).Substring(2));
		// Sixteen tiles still parse even though the repeated body is cut to 46 characters by
		// Substring(2).
		Assert.Equal((4, 12, 6, 16), (classic.size, classic.movesForThreeMrkvas, classic.timeToStart, classic.tiles.Count));
		Assert.Empty(new Hints("0x").moves);
		MovingHints moving = new MovingHints("2423081");
		Assert.Equal((42, 3, -1), (moving.movingMoves[0].id, moving.movingMoves[0].numberOfMoves, moving.movingMoves[0].move));
		Assert.Equal((8, 1), (moving.movingMoves[1].id, moving.movingMoves[1].move));
	}

	[Fact]
	public void HintTimer_CountsPlayedSecondsAndGivesAHintEveryTenMinutes_UpToTen()
	{
		Play p = new Play();
		p.Do("wait 4");
		p.Open("Yummy", 1);
		HintsManager HM = p.Get<HintsManager>();
		Assert.Contains("TimeToHint: (9:5", p.Do("look"));
		// At 560 seconds plus the 1.5 waited, about 38 of the 600 seconds remain, which shows as
		// 0:3x.
		HM.timeFromStart = 560;
		Assert.Contains("TimeToHint: (0:3", p.Do("wait 1.5", "look"));
		HM.currentHintCount = 9;
		HM.timeFromStart = 598;
		// Waiting 3 seconds from 598 crosses 600 and raises the count from 9 to 10.
		Assert.Contains("HintCount: Hint(10/10)", p.Do("wait 3", "look"));
		// Crossing 600 again at the cap leaves the count at 10 and the timer at 0:00.
		HM.timeFromStart = 598;
		string capped = p.Do("wait 3", "look");
		Assert.Contains("HintCount: Hint(10/10)", capped);
		Assert.Contains("TimeToHint: (0:00)", capped);
	}

	[Fact]
	public void Rating_ThreeWithinTarget_TwoWithinThreeMore_ElseOne()
	{
		Play p = new Play(Play.Copy(Campaign.Shared.Value.ClassicOpen));
		p.Do("wait 4");
		p.Open("Classic", 1);
		p.Do("swipe 1 2 left", "wait 9", "tap WonNext", "wait 4");
		p.Do("swipe 3 2 up", "wait 0.5", "swipe 3 3 down", "wait 0.5", "swipe 1 1 right", "wait 0.5", "swipe 3 2 left", "wait 9");
		// Four swipes on the next level earn two stars, and the replay below uses six swipes and
		// earns one.
		Assert.Equal(2, p.GM.collectedStars);
		p.Do("tap WonRestart", "wait 4", "swipe 3 2 up", "wait 0.5", "swipe 3 3 down", "wait 0.5", "swipe 3 2 up", "wait 0.5", "swipe 3 3 down", "wait 0.5");
		p.Do("swipe 1 1 right", "wait 0.5", "swipe 3 2 left", "wait 9");
		Assert.Equal(1, p.GM.collectedStars);
		// The saved rating stays at 2 after the one-star replay.
		Assert.Equal(2, SaveManager.ReturnSaveFile().classicLevelsSave[1].mrkvas);
	}
}
