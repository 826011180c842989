/*
 * Builds and judges one level. Start reads the level index from LevelNumber, spawns that level's
 * atoms through createAtom, and fades in. AtomsHandler reports each new link through
 * updateAtomCount, which walks the linked graph from the first linked atom, sums the used
 * connections by type and passes the totals to ProcessDisplay. Every frame checkforWin tests
 * whether all connections are used and whether every atom is reachable from atom 0. loadNextLevel
 * and restartLevel fade out and reload scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LvlInfo : MonoBehaviour {

	public GameObject atom, atomText;

	private GameObject[] totalAtoms;

	private bool LevelEnd, LevelWon;

	private int AtomsCount, totalTypes;

	private GameObject[] foundAtoms;

	private int firstConnectedAtom;

	private GameObject UI;

	private int[] typeAmount;

	private ProcessDisplay processDisplay;

	private string[] hex;

	private fullscreen blender;

	private LevelNumber lvl;

	void Start () {
		lvl = GameObject.Find("LevelCount").GetComponent<LevelNumber>();
		blender = GameObject.Find("Blender").GetComponent<fullscreen>();

		// blend sends each tween value to the fullscreen overlay as its alpha, here from 2 down to
		// 0 over 3 seconds.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 2, "to", 0, "time", 3f, "onupdate", "blend", "easetype", iTween.EaseType.easeOutQuad));

		UI = GameObject.Find("Canvas");

		hex = new string[8];

		setHex();

		totalTypes = 8;

		switch(lvl.getLevel())
		{
		// Each count must match the number of createAtom calls for that level below, since
		// totalAtoms and foundAtoms are sized from it.
		case 0: AtomsCount = 4; break;
		case 1: AtomsCount = 5; break;
		case 2: AtomsCount = 4; break;
		case 3: AtomsCount = 5; break;
		case 4: AtomsCount = 6; break;
		}
		
		totalAtoms = new GameObject[AtomsCount];

		switch(lvl.getLevel())
		{
		case 0: 
			// Each call is (type, function, connections); the type also indexes the colour table
			// and typeAmount, so it must lie from 0 to 7.
			createAtom(1,0,2); 
			createAtom(2,0,1); 
			createAtom(3,0,2); 
			createAtom(6,0,1); 
			break;
		case 1: 
			createAtom(2,0,1);
			createAtom(6,0,2); 
			createAtom(3,0,1);  
			createAtom(4,0,2);  
			createAtom(4,0,2); 
			break;
		case 2: 
			createAtom(5,0,2);
			createAtom(5,0,2); 
			createAtom(3,0,3); 
			createAtom(4,1,3); 
			break;
		case 3: 
			createAtom(4,1,2);
			createAtom(6,2,3); 
			createAtom(3,0,2); 
			createAtom(4,0,3); 
			createAtom(7,0,2); 
			break;
		case 4: 
			createAtom(7,0,2);
			createAtom(7,0,2); 
			createAtom(6,1,2); 
			createAtom(6,2,1); 
			createAtom(3,1,3); 
			createAtom(2,0,4); 
			break;
		}

		typeAmount = new int[totalTypes];

		LevelWon = false;

		// −1 means no link has been made yet.
		firstConnectedAtom = -1;

		foundAtoms = new GameObject[AtomsCount];

		processDisplay = GameObject.Find("ProcessDisplayText").GetComponent<ProcessDisplay>();
		processDisplay.setTotalTypes(totalTypes);

		GameObject.Find("TaskText").GetComponent<TaskDisplay>().setText(getAtoms(), typeAmount, totalAtoms.Length);
	}

	void Update ()
	{
		checkExit();

		checkforWin();
		
		if(Input.GetKeyUp(KeyCode.F2))
		{
			SceneManager.LoadScene("Combine");
		}
	}

	public GameObject[] getAtoms()
	{
		return totalAtoms;
	}
	
	void createAtom (int type, int function, int connectionAmount)
	{
		Color col;

		ColorUtility.TryParseHtmlString(getHex(type), out col);

		GameObject atm = Instantiate(atom);
		GameObject atmTxt = Instantiate(atomText);
		// The start position is random, with x in [−1, 1) and y in [0.3, 1.9).
		atm.GetComponent<AtomStats>().Instantiate(
			type, connectionAmount
			, -1 + (Random.value*2)
			, 0.3f + (Random.value * 1.6f)
			, atmTxt.GetComponent<Text>()
			, col, function
		);

		atmTxt.transform.position = new Vector3(atm.transform.position.x, atm.transform.position.y, 9);

		// The label is parented to the canvas so that it renders as UI text.
		atmTxt.transform.SetParent(UI.transform);
		
		for(int i = 0; i < totalAtoms.Length; i++)
		{
			if(totalAtoms[i] == null)
			{
				totalAtoms[i] = atm;
				break;
			}
		}
	}

	/// <summary>
	/// Depth-first walk that marks nodes visited and gathers every node reachable from nod into
	/// foundAtoms.
	/// </summary>
	void searchGraph (GameObject nod)
	{
		AtomStats atom = nod.GetComponent<AtomStats>();

		atom.setVisited(true);

		bool alreadyFound = false;
		// The found list is filled front to back, so its non-null entries are the distinct atoms
		// reached so far.
		for(int i = 0; i < foundAtoms.Length; i++)
		{
			if(foundAtoms[i] != null)
			{
				if(foundAtoms[i] == nod)
				{
					alreadyFound = true;
					break;
				}
			}
		}
		if(!alreadyFound)
		{
			for(int i = 0; i < foundAtoms.Length; i++)
			{
				if(foundAtoms[i] == null)
				{
					foundAtoms[i] = nod;
					break;
				}
			}
		}

		// Recursion goes only into unvisited neighbours, so each atom is entered once and the
		// depth is at most the atom count.
		for(int i = 0; i < atom.connectedAtom.Length; i++)
		{
			if(atom.connectedAtom[i] != null)
			{
				if(atom.connectedAtom[i].GetComponent<AtomStats>().getVisited() == false)
				{
					searchGraph(atom.connectedAtom[i]);
				}
			}
		}
	}

	/// <summary>
	/// Returns true only when every atom has zero open connections.
	/// </summary>
	bool checkforAllConnections ()
	{
		bool allConnected = true;
		
		for(int i = 0; i < totalAtoms.Length; i++)
		{
			if(totalAtoms[i] != null)
			{
				if(totalAtoms[i].GetComponent<AtomStats>().getConnections() != 0)
				{
					allConnected = false;
				}
			}
		}

		return allConnected;
	}

	/// <summary>
	/// Runs every frame from Update. The first time all connections are used, it clears the visit
	/// flags, searches from atom 0 and counts the atoms reached; the level is won only if that
	/// count equals AtomsCount. For example, four atoms forming two separate pairs give a count of
	/// 2, not 4, so the level is not won. After that, LevelEnd is set and later frames return the
	/// stored result without searching again.
	/// </summary>
	public bool checkforWin ()
	{
		if(checkforAllConnections() == true)
		{
			if(LevelEnd == false)
			{
				for(int i = 0; i < foundAtoms.Length; i++)
				{
					foundAtoms[i] = null;
					totalAtoms[i].GetComponent<AtomStats>().setVisited(false);
				}

				searchGraph(totalAtoms[0]);

				int amount = 0;

				for(int i = 0; i < foundAtoms.Length; i++)
				{
					if(foundAtoms[i] != null)
					{
						amount++;
					}
				}

				if(amount == AtomsCount)
				{
					LevelWon = true;
				}
				else
				{
					LevelWon = false;
				}
			}

			LevelEnd = true;
		}
		else
		{
			LevelWon = false;
		}

		return LevelWon;
	}

	/// <summary>
	/// Counts only the part of the graph that contains the first linked atom, adding each reached
	/// atom's used links to its type. For example, a type-3 atom that started with 2 links and has
	/// 1 open adds 1 to typeAmount[3].
	/// </summary>
	public void updateAtomCount()
	{
		//clear arrays from old data
		for(int i = 0; i < foundAtoms.Length; i++)
		{
			foundAtoms[i] = null;
			totalAtoms[i].GetComponent<AtomStats>().setVisited(false);
		}

		for(int i = 0; i < typeAmount.Length; i++)
		{
			// Entries set to −1 keep that mark and are not reset to 0; ProcessDisplay leaves them
			// off the list.
			if(typeAmount[i] != -1)
			{
				typeAmount[i] = 0;
			}
		}

		//search and update absolute numbers in the typeAmounts int[]
		searchGraph(totalAtoms[firstConnectedAtom]);

		for(int i = 0; i < foundAtoms.Length; i++)
		{
			if(foundAtoms[i] != null)
			{
				typeAmount[foundAtoms[i].GetComponent<AtomStats>().getType()] += foundAtoms[i].GetComponent<AtomStats>().getBeginningConnections() - foundAtoms[i].GetComponent<AtomStats>().getConnections();
			}
		}

		// ProcessDisplay keeps this array itself, not a copy, so it sees later changes made here.
		processDisplay.setTypeList(typeAmount);
	}

	public void setFirstConnectedAtom(int i)
	{
		firstConnectedAtom = i;
	}

	public int getFirstConnectedAtom()
	{
		return firstConnectedAtom;
	}

	/// <summary>
	/// Marks every type −1 and then resets to 0 only the types that appear in this level.
	/// </summary>
	void checkWhichTypeUsed ()
	{
		for(int i = 0; i < typeAmount.Length; i ++)
		{
			typeAmount[i] = -1;
		}

		for(int i = 0; i < totalAtoms.Length; i++)
		{
			if(totalAtoms[i] != null)
			{
				typeAmount[totalAtoms[i].GetComponent<AtomStats>().getType()] = 0;
			}
		}
	}

	void setHex()
	{
		hex[0] = "#939d9e";
		hex[1] = "#eac73a";
		hex[2] = "#2d9b9b";
		hex[3] = "#d62c2c";
		hex[4] = "#8249dd";
		hex[5] = "#26af28";
		hex[6] = "#ff2893";
		hex[7] = "#1433bc";
	}

	/// <summary>
	/// Returns the array itself, so a caller holds the same colour table that setHex filled.
	/// </summary>
	public string[] getHex()
	{
		return hex;
	}

	public string getHex(int i)
	{
		return hex[i];
	}

	public void loadNextLevel ()
	{
		GameObject.Find("WinText").GetComponent<Text>().enabled = true;
		// At level 4 only the win text is shown; below that the index is raised before the fade,
		// so the reload builds the next level.
		if(lvl.getLevel() < 4)
		{
			lvl.setLevel(lvl.getLevel() +1);
			// The overlay alpha runs from −4 up to 1, and loadLevelForReal reloads scene 0 once
			// the tween finishes.
			iTween.ValueTo(this.gameObject, iTween.Hash("from", -4, "to", 1, "time", 4.5f, "onupdate", "blend", "oncomplete", "loadLevelForReal"));
		}
	}

	public void restartLevel ()
	{
		GameObject.Find("LostText").GetComponent<Text>().enabled = true;
		// The level index is unchanged, so the reload rebuilds the same level.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", -4, "to", 1, "time", 4.5f, "onupdate", "blend", "oncomplete", "loadLevelForReal"));
	}

	void blend (float f)
	{
		blender.setAlpha(f);
	}

	void loadLevelForReal ()
	{
		SceneManager.LoadScene(0);
	}

	void checkExit ()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
