/*
 * Keeps the current level index in a single object that survives scene loads. F1 to F5 pick level
 * 0 to 4 and reload scene 0, and LvlInfo reads the index when that scene starts.
 */
using UnityEngine;

public class LevelNumber : MonoBehaviour {

	public int level;

	void Awake () {
		// The object is marked to persist before the duplicate check. When scene 0 reloads and
		// brings a new copy, that copy finds two instances and destroys itself, so the first
		// instance and its level survive.
		DontDestroyOnLoad(this);
		if(FindObjectsOfType(GetType()).Length > 1)
		{
			DestroyImmediate(gameObject);
		}
	}
	// Use this for initialization
	void Start () {
		// Start runs once per instance, so this reset only happens for the first instance and not
		// on later reloads.
		level = 0;
	}
	
	// Update is called once per frame
	void Update () {
		checkKeys();
	}

	public int getLevel()
	{
		return level;
	}

	public void setLevel(int i)
	{
		level = i;
	}

	void checkKeys ()
	{
		if(Input.GetKeyUp(KeyCode.F1))
		{
			level = 0;
			UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		}

		// LvlInfo also reacts to F2, loading the "Combine" scene on the same key.
		if(Input.GetKeyUp(KeyCode.F2))
		{
			level = 1;
			UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		}

		if(Input.GetKeyUp(KeyCode.F3))
		{
			level = 2;
			UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		}

		if(Input.GetKeyUp(KeyCode.F4))
		{
			level = 3;
			UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		}

		if(Input.GetKeyUp(KeyCode.F5))
		{
			level = 4;
			UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		}
	}
}
