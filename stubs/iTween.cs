// Replaces iTween, which no registry serves: Hash and ValueTo only, as src/ calls them. Each tween is a script
// on the target's object, run by the engine stand-in's frames, so it ends with its object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutQuad
	}

	private Hashtable args;
	private float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for(int i = 0; i < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	/// <summary>
	/// Sends onupdate the value from "from" to "to" every frame for "time" seconds, the end value exactly last,
	/// then calls oncomplete.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().args = args;
	}

	void Update ()
	{
		float from = Convert.ToSingle(args["from"]);
		float to = Convert.ToSingle(args["to"]);
		elapsed += Time.deltaTime;
		float t = Math.Min(elapsed / Convert.ToSingle(args["time"]), 1);
		if(args.ContainsKey("easetype"))
		{
			t = t * (2 - t);
		}
		gameObject.SendMessage((string)args["onupdate"], t < 1 ? from + (to - from) * t : to);
		if(t < 1)
		{
			return;
		}
		Destroy(this);
		if(args.ContainsKey("oncomplete"))
		{
			gameObject.SendMessage((string)args["oncomplete"]);
		}
	}
}
