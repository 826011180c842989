// The start: does the engine's part for the scripts in src/. It builds scene "Combine" in code as the scripts
// find it, feeds typed mouse and key input to the engine stand-in's player loop and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Play
{
	public static void Main ()
	{
		Open();
		string line;
		while(PlayerLoop.running && (line = Console.ReadLine()) != null)
		{
			Do(line);
		}
	}

	/// <summary>
	/// Registers scene 0, "Combine", loads it and runs it up to its first Updates.
	/// </summary>
	public static void Open ()
	{
		PlayerLoop.Reset();
		Screen.width = 1280;
		Screen.height = 720;
		SceneManager.AddScene("Combine", buildCombine);
		SceneManager.LoadScene(0);
		frame();
	}

	/// <summary>
	/// One typed command, then one frame, and one more to start a scene that it loaded.
	/// </summary>
	public static void Do (string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch(words.FirstOrDefault())
		{
		case "move": Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)); break;
		case "down": Input.SetMouseButton(int.Parse(words[1]), true); break;
		case "up": Input.SetMouseButton(int.Parse(words[1]), false); break;
		case "key": Input.ReleaseKey(Enum.Parse<KeyCode>(words[1])); break;
		case "wait":
			for(float t = float.Parse(words[1], CultureInfo.InvariantCulture); t > 0 && PlayerLoop.running; t -= Time.deltaTime)
			{
				PlayerLoop.Frame();
			}
			break;
		case "show": Console.Write(PlayerLoop.Print()); break;
		default: Console.WriteLine("commands: move X Y, down B, up B, key NAME, wait S, show"); break;
		}
		if(PlayerLoop.running)
		{
			frame();
		}
	}

	static void frame ()
	{
		if(PlayerLoop.Frame())
		{
			PlayerLoop.Frame();
		}
	}

	/// <summary>
	/// Made in the order the Starts need: TaskDisplay before LvlInfo.
	/// </summary>
	static void buildCombine ()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 1, 0);
		camera.AddComponent<Camera>().orthographicSize = 1.225f;

		new GameObject("LevelCount").AddComponent<LevelNumber>();

		GameObject blender = ui("Blender", 640, 360);
		blender.AddComponent<Image>().color = new Color(0, 0, 0, 1);
		blender.AddComponent<fullscreen>();

		new GameObject("Canvas");

		text("TaskText", 200, 650).AddComponent<TaskDisplay>();
		text("ProcessDisplayText", 200, 400).AddComponent<ProcessDisplay>();
		text("Hint", 640, 60).AddComponent<hintManager>();
		text("WinText", 640, 360).GetComponent<Text>().enabled = false;
		text("LostText", 640, 360).GetComponent<Text>().enabled = false;

		GameObject atom = GameObject.Prefab("Atom");
		atom.AddComponent<Renderer>();
		atom.AddComponent<Light>();
		GameObject line = GameObject.Prefab("Line");
		line.AddComponent<LineRenderer>();
		atom.AddComponent<AtomStats>().Line = line;
		GameObject atomText = GameObject.Prefab("AtomText");
		atomText.AddComponent<Text>();
		atomText.AddComponent<Outline>();
		LvlInfo lvl = new GameObject("LevelInformations").AddComponent<LvlInfo>();
		lvl.atom = atom;
		lvl.atomText = atomText;

		// Blank placeholders, one a level; the click point is (1100, 350).
		GameObject woman = ui("Woman", 1200, 150);
		woman.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 200);
		woman.AddComponent<Image>();
		woman.AddComponent<womanHandler>().womanImages = Enumerable.Range(0, 5).Select(i => new Sprite { name = "woman " + i }).ToArray();

		GameObject handler = new GameObject("AtomsHandler");
		handler.AddComponent<LineRenderer>().enabled = false;
		handler.AddComponent<AtomsHandler>();
	}

	static GameObject ui (string name, float x, float y)
	{
		GameObject o = new GameObject(name);
		o.AddComponent<RectTransform>().position = new Vector3(x, y);
		return o;
	}

	static GameObject text (string name, float x, float y)
	{
		GameObject o = ui(name, x, y);
		o.AddComponent<Text>();
		o.AddComponent<textToScreenAdjust>();
		return o;
	}
}
