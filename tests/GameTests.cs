/*
 * Drives scene Combine through Play.Do with the commands a player would type, and reads the
 * results from scene objects, their Text components and PlayerLoop.Print. The constructor reopens
 * the scene for each test, which resets the static PlayerLoop, and then spreads the nodes in a
 * row. The helpers turn a node index into a screen point through Camera.main. A link is a
 * right-button drag from one node to another, and handing over is a left click at a fixed point.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays scene "Combine" as play/ builds it, through typed input and frames. The engine is static, so the
/// tests share one class and run one at a time.
/// </summary>
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from Reset, with no scene,
	/// input or quit flag left over from the test before.
	/// </summary>
	public GameTests()
	{
		Play.Open();
		layApart();
	}

	/// <summary>
	/// Looked up on each use because a scene load removes LevelInformations and builds a new one,
	/// so a reference held across a level key would point at the removed object.
	/// </summary>
	static LvlInfo lvl
	{
		get { return GameObject.Find("LevelInformations").GetComponent<LvlInfo>(); }
	}

	static AtomStats node(int i)
	{
		return lvl.getAtoms()[i].GetComponent<AtomStats>();
	}

	static int[] counts()
	{
		return lvl.getAtoms().Select(a => a.GetComponent<AtomStats>().getConnections()).ToArray();
	}

	static Text text(string name)
	{
		return GameObject.Find(name).GetComponent<Text>();
	}

	// Node positions are random: a row apart, as left-drags would lay them, so a click hits one node.
	static void layApart()
	{
		for(int i = 0; i < lvl.getAtoms().Length; i++)
		{
			// For example, at 720 / 2 / 1.225 ≈ 293.9 pixels per unit around the camera at (0, 1),
			// node 0 at x -1.2 lands near screen (287, 360) and node 1 about 141 pixels to its
			// right.
			node(i).setX(-1.2f + 0.48f * i);
			node(i).setY(1);
		}
		PlayerLoop.Frame();
	}

	static void level(string key)
	{
		// When the key loads a scene, Do runs a second frame, so the new level's Starts have run
		// before layApart spreads its new nodes.
		Play.Do("key " + key);
		layApart();
	}

	static void moveTo(int i)
	{
		// The cast truncates, so node 0's 287.3 becomes 287, less than a pixel off.
		Vector3 point = Camera.main.WorldToScreenPoint(lvl.getAtoms()[i].transform.position);
		Play.Do("move " + (int)point.x + " " + (int)point.y);
	}

	static void link(int from, int to)
	{
		moveTo(from);
		Play.Do("down 1");
		moveTo(to);
		Play.Do("up 1");
	}

	static void clickWoman()
	{
		Play.Do("move 1100 350");
		Play.Do("down 0");
		Play.Do("up 0");
	}

	[Fact]
	public void StartingALevelShowsItsNodesTaskAndWomanFadesInAndPulses()
	{
		Assert.Equal(new[] { 2, 1, 2, 1 }, counts());
		ColorUtility.TryParseHtmlString(lvl.getHex(6), out Color pink);
		Assert.Equal(pink, lvl.getAtoms()[3].GetComponent<Renderer>().material.color);
		string[] task = text("TaskText").text.Split('\n');
		Assert.Equal("GIVE MY BABY:", task[0]);
		Assert.Equal("<color=#ff2893>GIRL</color>", task[4]);
		Image woman = GameObject.Find("Woman").GetComponent<Image>();
		Assert.Equal("woman 0", woman.sprite.name);

		Image overlay = GameObject.Find("Blender").GetComponent<Image>();
		// 0.7 s at 0.02 s a frame is 35 frames, and Do runs one more frame after them.
		Play.Do("wait 0.7");
		Assert.InRange(overlay.color.a, 0.9f, 1.3f);
		bool top = false, back = false;
		// 350 frames are 7 s of game time, and back turns true only after the scale has gone above
		// 1.099 and come back below 1.001.
		for(int frame = 0; frame < 350; frame++)
		{
			PlayerLoop.Frame();
			float scale = lvl.getAtoms()[0].transform.localScale.x;
			Assert.InRange(scale, 0.999f, 1.101f);
			top |= scale > 1.099f;
			back |= top && scale < 1.001f;
		}
		Assert.True(back);
		Assert.Equal(0, overlay.color.a);
	}

	[Fact]
	public void LeftDragMovesTheNodeAndItsNumber()
	{
		moveTo(0);
		Play.Do("down 0");
		Play.Do("move 700 500");
		Play.Do("up 0");
		Play.Do("move 100 100");
		// For y, a point 140 pixels above the centre is 140 / 293.9 ≈ 0.476 units above the
		// camera's y of 1. The move after the release checks that the node no longer follows the
		// mouse.
		Assert.Equal(0.206f, lvl.getAtoms()[0].transform.position.x, 3);
		Assert.Equal(1.476f, lvl.getAtoms()[0].transform.position.y, 3);
		Assert.Equal(1.476f, GameObject.Find("AtomText(Clone)").transform.position.y, 3);
	}

	[Fact]
	public void RightDragLinksTwoNodes()
	{
		moveTo(0);
		Play.Do("down 1");
		moveTo(1);
		Assert.True(GameObject.Find("AtomsHandler").GetComponent<LineRenderer>().enabled);
		Play.Do("up 1");

		Assert.Equal(new[] { 1, 0, 2, 1 }, counts());
		Assert.Contains("Line(Clone): line from " + lvl.getAtoms()[0].transform.position + " to " + lvl.getAtoms()[1].transform.position, PlayerLoop.Print());
		Assert.StartsWith("PROCESS SO FAR:\n<color=#eac73a>BROWN EYECOLOR</color>\n<color=#2d9b9b>BROWN HAIRCOLOR</color>", text("ProcessDisplayText").text);
	}

	[Fact]
	public void RedRuleRefusesAnOddPartnerWithAHint()
	{
		level("F3");
		link(3, 2);
		Assert.Equal("RED LINKS ONLY TO AN EVEN NUMBER, NOT 3", text("Hint").text);
		Assert.Equal(new[] { 2, 2, 3, 3 }, counts());
	}

	[Fact]
	public void BlueRuleAndSameTypeRefuseFromEitherEnd()
	{
		level("F4");
		link(2, 1);
		Assert.Equal("BLUE LINKS ONLY TO AN ODD NUMBER, NOT 2", text("Hint").text);
		text("Hint").text = "";
		link(1, 2);
		Assert.Equal("BLUE LINKS ONLY TO AN ODD NUMBER, NOT 2", text("Hint").text);
		link(1, 0);
		Assert.Equal("RED LINKS ONLY TO AN EVEN NUMBER, NOT 3", text("Hint").text);
		link(3, 0);
		Assert.Equal("TWO TRAITS OF THE SAME TYPE CAN'T BE LINKED", text("Hint").text);
		Assert.Equal(new[] { 2, 3, 2, 3, 2 }, counts());
	}

	[Fact]
	public void RepeatLinksAndSpentNodesAreRefusedWithoutAHint()
	{
		link(0, 2);
		link(2, 0);
		link(0, 1);
		link(3, 1);
		Assert.Equal(new[] { 0, 0, 1, 1 }, counts());
		Assert.Equal("", text("Hint").text ?? "");
	}

	[Fact]
	public void ProgressCountsTheLinksInTheGroupOfTheFirstLink()
	{
		link(0, 1);
		link(2, 3);
		Assert.Contains("<color=#d62c2c>RANDOM TALENT</color>", text("ProcessDisplayText").text);
		link(0, 2);
		Assert.Equal("PROCESS SO FAR:\n<color=#eac73a>GREEN EYECOLOR</color>\n<color=#2d9b9b>BROWN HAIRCOLOR</color>\n<color=#d62c2c>SOCIAL TALENT</color>\n<color=#ff2893>GIRL</color>", text("ProcessDisplayText").text);
	}

	[Fact]
	public void HandingOverAWonLevelLoadsTheNext()
	{
		link(0, 1);
		link(0, 2);
		link(2, 3);
		clickWoman();
		Assert.True(text("WinText").enabled);
		// 5 s is 250 frames, long enough for the delayed load these tests expect.
		Play.Do("wait 5");
		Assert.Equal(5, lvl.getAtoms().Length);
		Assert.False(text("WinText").enabled);
	}

	[Fact]
	public void HandingOverEarlyRestartsTheLevel()
	{
		link(0, 1);
		clickWoman();
		Assert.True(text("LostText").enabled);
		Assert.False(text("WinText").enabled);
		Play.Do("wait 5");
		Assert.Equal(new[] { 2, 1, 2, 1 }, counts());
		Assert.False(text("LostText").enabled);
	}

	[Fact]
	public void WinningTheLastLevelShowsTheWinTextAlone()
	{
		level("F5");
		int[][] links = { new[] { 0, 4 }, new[] { 0, 5 }, new[] { 2, 4 }, new[] { 1, 2 }, new[] { 1, 5 }, new[] { 4, 5 }, new[] { 3, 5 } };
		foreach(int[] pair in links)
		{
			link(pair[0], pair[1]);
		}
		// Kept so that Assert.Same can show no scene load replaced LvlInfo after the last level.
		LvlInfo last = lvl;
		clickWoman();
		Play.Do("wait 5");
		Assert.True(text("WinText").enabled);
		Assert.Same(last, lvl);
	}

	[Fact]
	public void PickedLevelSurvivesTheReload()
	{
		level("F3");
		Assert.Equal(new[] { 2, 2, 3, 3 }, counts());
		Assert.Equal("woman 2", GameObject.Find("Woman").GetComponent<Image>().sprite.name);
		// Exactly one, although buildCombine adds a LevelNumber every time the scene is built.
		Assert.Single(Object.FindObjectsOfType(typeof(LevelNumber)));
		level("F4");
		Assert.Equal(new Color(1, 0, 0, 1), lvl.getAtoms()[0].GetComponent<Light>().color);
		Assert.Equal(new Color(0, 0.2f, 1, 1), lvl.getAtoms()[1].GetComponent<Light>().color);
		level("F2");
		Assert.Equal(5, lvl.getAtoms().Length);
		Assert.Equal(1, GameObject.Find("LevelCount").GetComponent<LevelNumber>().getLevel());
	}

	[Fact]
	public void EscapeQuits()
	{
		Play.Do("key Escape");
		// Do queues the key and then runs a frame that handles it, and Main's loop stops reading
		// input once running is false.
		Assert.False(PlayerLoop.running);
	}
}
