/*
 * Turns mouse input into atom actions. Holding the left button on an atom drags it. Holding the
 * right button on an atom draws a preview line from it to the cursor, and releasing over another
 * atom asks both atoms to link. Each successful link lowers both open counts, records the first
 * linked atom in LvlInfo, and refreshes the per-type totals.
 */
using UnityEngine;

public class AtomsHandler : MonoBehaviour {

	private LvlInfo lvl;

	bool holdingLeft, holdingRight;

	GameObject connectFrom, connectTo, holdingAtom;

	Vector2 originalMousePosition;

	LineRenderer line;

	// Use this for initialization
	void Start () {
		lvl = GameObject.Find("LevelInformations").GetComponent<LvlInfo>();

		holdingLeft = holdingRight = false;

		// This LineRenderer is the preview line; it is only enabled while a right-button drag is
		// in progress.
		line = this.GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// The buttons are read before positions are written, so an atom picked up this frame
		// starts following the cursor in the same frame.
		checkLeftMouse();
		checkRightMouse();

		if(holdingLeft)
		{
			// This maps the cursor to world x as (4.4/k)·(mx/width) − 2.2/k, where k =
			// (height·16/9)/width. At 1920×1080, k is 1, so x runs from −2.2 to 2.2. At 1024×768,
			// k ≈ 1.333, so x runs from about −1.65 to 1.65.
			holdingAtom.GetComponent<AtomStats>().setX(((4.4f/((Screen.height*(16f/9f))/Screen.width))) * ((Input.mousePosition.x)/Camera.main.pixelWidth) - (2.2f/((Screen.height*(16f/9f))/Screen.width)));
			// y = 2.45·(my/height) − 0.225, so the cursor covers world y from −0.225 at the bottom
			// edge to 2.225 at the top.
			holdingAtom.GetComponent<AtomStats>().setY(2.45f * ((Input.mousePosition.y)/Camera.main.pixelHeight) - 0.225f);

		}
		
		if(holdingRight)
		{
			// Point 1 is fixed on the start atom and point 0 follows the cursor at the atoms' z of
			// 10.
			line.SetPosition(1, connectFrom.transform.position);
			line.SetPosition(0, new Vector3(((4.4f/((Screen.height*(16f/9f))/Screen.width))) * ((Input.mousePosition.x)/Camera.main.pixelWidth) - (2.2f/((Screen.height*(16f/9f))/Screen.width)), 2.45f * ((Input.mousePosition.y)/Camera.main.pixelHeight) - 0.225f, 10));
		}
	}

	void checkLeftMouse ()
	{
		if(Input.GetMouseButtonDown(0) && !holdingLeft)
		{
			// The hit box is ±width/30 by ±height/25 pixels around each atom's screen point, which
			// is ±64 by ±43.2 px at 1920×1080. The loop does not stop at the first hit, so where
			// boxes overlap the last atom in the array is picked.
			for(int i = 0; i < lvl.getAtoms().Length; i++)
			{
				Vector3 screenPoint = Camera.main.WorldToScreenPoint(lvl.getAtoms()[i].transform.position);
				if(Input.mousePosition.x > screenPoint.x - (Camera.main.pixelWidth/30f))
				{
					if(Input.mousePosition.x < screenPoint.x + (Camera.main.pixelWidth/30f))
					{
						if(Input.mousePosition.y > screenPoint.y - (Camera.main.pixelHeight/25f))
						{
							if(Input.mousePosition.y < screenPoint.y +(Camera.main.pixelHeight/25f))
							{
								holdingAtom = lvl.getAtoms()[i];
								holdingLeft = true;
							}
						}
					}
				}
			}
		}

		// Runs on every frame the left button is up, which drops the held atom the moment the
		// button is released.
		if(!Input.GetMouseButton(0))
		{
			holdingLeft = false;
			holdingAtom = null;
		}
	}

	void checkRightMouse ()
	{
		if(Input.GetMouseButtonDown(1) && !holdingRight)
		{
			for(int i = 0; i < lvl.getAtoms().Length; i++)
			{
				Vector3 screenPoint = Camera.main.WorldToScreenPoint(lvl.getAtoms()[i].transform.position);
				if(Input.mousePosition.x > screenPoint.x - (Camera.main.pixelWidth/30f))
				{
					if(Input.mousePosition.x < screenPoint.x + (Camera.main.pixelWidth/30f))
					{
						if(Input.mousePosition.y > screenPoint.y - (Camera.main.pixelHeight/25f))
						{
							if(Input.mousePosition.y < screenPoint.y +(Camera.main.pixelHeight/25f))
							{
								connectFrom = lvl.getAtoms()[i];
								holdingRight = true;
								line.enabled = true;
							}
						}
					}
				}
			}
		}

		// Runs on every frame the right button is up. connectFrom is null except just after a
		// drag, so a link can only happen on the release frame.
		if(!Input.GetMouseButton(1))
		{
			line.enabled = false;
			for(int i = 0; i < lvl.getAtoms().Length; i++)
			{
				Vector3 screenPoint = Camera.main.WorldToScreenPoint(lvl.getAtoms()[i].transform.position);
				if(Input.mousePosition.x > screenPoint.x - (Camera.main.pixelWidth/30f))
				{
					if(Input.mousePosition.x < screenPoint.x + (Camera.main.pixelWidth/30f))
					{
						if(Input.mousePosition.y > screenPoint.y - (Camera.main.pixelHeight/25f))
						{
							if(Input.mousePosition.y < screenPoint.y +(Camera.main.pixelHeight/25f))
							{
								if(connectFrom != null)
								{
									if(connectFrom != lvl.getAtoms()[i])
									{
										// A link needs at least one open connection on each side.
										if(connectFrom.GetComponent<AtomStats>().getConnections() > 0 && lvl.getAtoms()[i].GetComponent<AtomStats>().getConnections() > 0)
										{
											// && stops after a false result, so the second atom
											// only records the link when the first accepted it; a
											// hint shown by either side cancels the link.
											if(connectFrom.GetComponent<AtomStats>().connect(lvl.getAtoms()[i])&&
											   lvl.getAtoms()[i].GetComponent<AtomStats>().connect(connectFrom))
											{
												lvl.getAtoms()[i].GetComponent<AtomStats>().decreaseConnection();
												connectFrom.GetComponent<AtomStats>().decreaseConnection();

												// firstConnectedAtom starts at −1, so only the first
												// successful link sets the atom from which
												// updateAtomCount searches.
												if(lvl.getFirstConnectedAtom() == -1)
												{
													lvl.setFirstConnectedAtom(i);
												}

												lvl.updateAtomCount();
											}
										}
									}
								}
							}
						}
					}
				}
			}
			holdingRight = false;
			connectFrom = null;
		}
	}
}
