/*
 * Stores one atom's state: its type, its function, its open and starting connection counts, its
 * position and the atoms it is linked to. LvlInfo.createAtom sets it up through Instantiate. Each
 * frame, Update places the atom and its count label and stretches one line per link. AtomsHandler
 * moves the atom through setX/setY and links atoms through connect, which applies the pairing
 * rules and shows hints through hintManager. A scale tween loops between pulsateBigger and
 * pulsateSmaller for as long as the object exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class AtomStats : MonoBehaviour
{
	/// <summary>
	/// connections is the number of links still open and drops by one per link through
	/// decreaseConnection; beginningConnections keeps the starting value, so links used equals
	/// beginning minus connections.
	/// </summary>
	private int type, function, connections, beginningConnections;
	/// <summary>
	/// Has one slot per starting connection; a null slot is free, connect fills the slots in order,
	/// and LvlInfo.searchGraph walks them as graph edges.
	/// </summary>
	public GameObject[] connectedAtom;
	private float x, y;
	private Text text;
	private LvlInfo lvl;

	private Light pointlight;
	private float pulsatingSpeed;
	private float startScale;

	private hintManager hints;

	/// <summary>
	/// Runs parallel to connectedAtom: the line at index i joins this atom to connectedAtom[i].
	/// </summary>
	private GameObject[] connectingLines;
	public GameObject Line;

	/// <summary>
	/// LvlInfo clears and sets this flag around each graph search so every atom is entered once.
	/// </summary>
	private bool visited;

	void Start () {
		lvl = GameObject.Find("LevelInformations").GetComponent<LvlInfo>();
		hints = GameObject.Find("Hint").GetComponent<hintManager>();
	}
	
	/// <summary>
	/// Must run before this atom's first Update, because Update reads text, connectedAtom and
	/// connectingLines; createAtom calls it straight after spawning the object.
	/// </summary>
	public void Instantiate(int t, int c, float x_Temp, float y_Temp, Text txt, Color color, int funct)
	{
		type= t;
		GetComponent<Renderer>().material.color = color;
		connectedAtom = new GameObject[c];
		connectingLines = new GameObject[c];
		connections = c;
		beginningConnections = c;
		x = x_Temp;
		y = y_Temp;
		text = txt;
		function = funct;
		visited = false;

		pointlight = GetComponentInChildren<Light>();

		// Both flags are set true here, so for functions 1 and 2 the label keeps its outline and
		// the light stays on.
		bool lightsOn = true;
		bool colorful = true;

		switch(function)
		{
		case 0:
			pointlight.color = new Color(0, 0, 0, 1);
			text.color = new Color(1, 1, 1, 1);
			text.gameObject.GetComponent<Outline>().enabled = false;
			break;
		case 1:
			pointlight.color = new Color(1, 0.0f, 0.0f, 1);
			if(!colorful)
			{
				text.gameObject.GetComponent<Outline>().enabled = false;
			}
			else
			{
				// Dividing by 255 turns 0–255 colour components into the 0–1 range that Color
				// takes.
				text.color = new Color(214.0f / 255.0f, 116.0f / 255.0f, 81.0f / 255.0f, 1);
			}
			break;
		case 2:
			pointlight.color = new Color(0, 0.2f, 1, 1);
			if(!colorful)
			{
				text.gameObject.GetComponent<Outline>().enabled = false;
			}
			else
			{
				text.color = new Color(45.0f / 255.0f, 155.0f / 255.0f,255.0f / 255.0f,1);
			}
			break;
		}

		if(!lightsOn)
		{
			pointlight.enabled = false;
		}
		// The period is random in [0.5, 2.0) seconds, so atoms pulse out of step with one another.
		pulsatingSpeed = (Random.value * 1.5f) + 0.5f;
		// The base scale is read before the first tween starts, so pulsate scales relative to the
		// spawned size and not to an already-scaled one.
		startScale = transform.localScale.x;
		pulsateBigger();
	}

	void Update() {
		updatePositions();
		showConnections();
	}

	void updatePositions()
	{
		// The atom sits at z 10 and its label at z 9.99, which keeps the number just in front of
		// the sphere.
		transform.position = new Vector3(x, y, 10);
		text.text = string.Empty + connections;
		text.transform.position = new Vector3(x, y, 9.99f);
	}
	
	void showConnections()
	{
		for(int i = 0; i < connectedAtom.Length; i++)
		{
			if(connectedAtom[i] != null)
			{
				connectingLines[i].GetComponent<LineRenderer>().SetPosition(0, transform.position);
				connectingLines[i].GetComponent<LineRenderer>().SetPosition(1, connectedAtom[i].transform.position);
			}
		}
	}

	/// <summary>
	/// Rejection order: a nonzero type equal to this type shows hint 2. A function-1 atom needs a
	/// partner with an even open count, otherwise hint 0. A function-2 atom needs an odd one,
	/// otherwise hint 1. For example, if this atom has function 1 and the other has 3 open, 3 % 2
	/// is 1, so hint (0, 3) is shown and false is returned. Only the side checked here is linked,
	/// so AtomsHandler calls it once from each end.
	/// </summary>
	public bool connect(GameObject atom)
	{
		Debug.Log(getFunction() + " & " + atom.GetComponent<AtomStats>().getConnections() + "(" + atom.GetComponent<AtomStats>().getConnections()%2 + ")");
		if(atom.GetComponent<AtomStats>().getType() != 0 && atom.GetComponent<AtomStats>().getType() == type)
		{
			hints.showHint(2, 0);
		}
		else
		{
			if(getFunction() == 1 && atom.GetComponent<AtomStats>().getConnections()%2 != 0)
			{
				hints.showHint(0, atom.GetComponent<AtomStats>().getConnections());
			}
			else if(atom.GetComponent<AtomStats>().getFunction() == 1 && getConnections()%2 != 0)
			{
				hints.showHint(0, getConnections());
			}
			else
			{
				if(getFunction() == 2 && atom.GetComponent<AtomStats>().getConnections()%2 == 0)
				{
					hints.showHint(1, atom.GetComponent<AtomStats>().getConnections());
				}
				else if(atom.GetComponent<AtomStats>().getFunction() == 2 && getConnections()%2 == 0)
				{
					hints.showHint(1, getConnections());
				}
				else
				{
					// A pair already linked returns false, so no second line is drawn between the
					// same two atoms.
					for(int i = 0; i < connectedAtom.Length; i++)
					{
						if(connectedAtom[i] == atom)
						{
							return false;
						}
					}

					for(int i = 0; i < connectedAtom.Length; i++)
					{
						if(connectedAtom[i] == null)
						{
							connectedAtom[i] = atom;

							// The line is stored at the same index as the atom, which lets
							// showConnections update it from that slot.
							connectingLines[i] = Instantiate(Line);
							break;
						}
					}
					return true;
				}
			}
		}
		return false;
	}

	public void decreaseConnection()
	{
		connections --;
	}

	public int getConnections()
	{
		return connections;
	}

	public int getBeginningConnections()
	{
		return beginningConnections;
	}

	public int getFunction()
	{
		return function;
	}

	public void setX(float a)
	{
		x = a;
	}

	public void setY(float b)
	{
		y = b;
	}

	public int getType()
	{
		return type;
	}

	public bool getVisited()
	{
		return visited;
	}

	public void setVisited(bool b)
	{
		visited = b;
	}

	/// <summary>
	/// iTween calls pulsate each frame with a value from 1.1 down to 1, then calls pulsateBigger,
	/// which swaps back; each half picks a new random duration.
	/// </summary>
	void pulsateSmaller ()
	{
		pulsatingSpeed = (Random.value * 1.5f) + 0.5f;
		iTween.ValueTo(gameObject, iTween.Hash("from", 1.1f, "to", 1, "time", pulsatingSpeed, "onupdate", "pulsate", "oncomplete", "pulsateBigger"));
	}

	void pulsateBigger ()
	{
		pulsatingSpeed = (Random.value * 1.5f) + 0.5f;
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 1.1f, "time", pulsatingSpeed, "onupdate", "pulsate", "oncomplete", "pulsateSmaller"));
	}

	void pulsate (float val)
	{
		// Only x and y are scaled, so the depth stays as spawned.
		transform.localScale = new Vector3(startScale * val, startScale * val, transform.localScale.z);
	}
}
