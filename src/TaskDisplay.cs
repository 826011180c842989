/*
 * Builds the task list from the atoms passed to setText. Every type slot is first set to -1, each
 * type present among the non-null atoms is reset to 0, and then each atom's connection count is
 * added to its type's slot. ProcessDisplay turns that table into one string per type, and only
 * slots other than -1 are printed, each colored by LvlInfo. Start must run before setText.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskDisplay : MonoBehaviour {
    private ProcessDisplay processDisplay;
    private LvlInfo lvl;
    private int[] typeAmount;
    private GameObject[] totalAtoms;
    private string[] taskText;
    private Text text;
    void Start () {
        text = this.GetComponent<Text>();
        processDisplay = GameObject.Find("ProcessDisplayText").GetComponent<ProcessDisplay>();
        lvl = GameObject.Find("LevelInformations").GetComponent<LvlInfo>();
    }
	
	// Update is called once per frame
	void Update () {
    }
    public void setText(GameObject[] atoms, int[] types, int length){ // results in message to display
        totalAtoms = atoms;
        typeAmount = types;
        taskText = new string[length];
        // The caller's types array is written in place, so its contents change too.
        for (int i = 0; i < typeAmount.Length; i++) {
            typeAmount[i] = -1;
        }
        for(int i = 0; i < totalAtoms.Length; i++) {
            if(totalAtoms[i] != null) {
                typeAmount[totalAtoms[i].GetComponent<AtomStats>().getType()] = 0;
            }
        }
        // Example: type 0 atoms with 2 and 1 connections and no type 1 atoms give {3, -1}, so only
        // type 0 is listed.
        for (int i = 0; i < totalAtoms.Length; i++) {
            if (totalAtoms[i] != null) {
                typeAmount[totalAtoms[i].GetComponent<AtomStats>().getType()] += totalAtoms[i].GetComponent<AtomStats>().getConnections();
            }
        }
        taskText = processDisplay.setTextFromTable(typeAmount);
        updateTextDisplay();
    }
    private void updateTextDisplay() {
        text.text = "GIVE MY BABY:";
        for(int i = 0; i < typeAmount.Length; i++) {
            if(typeAmount[i] != -1) {
                // taskText must have at least as many entries as typeAmount.
                text.text += "\n<color=" + lvl.getHex(i) + ">" + taskText[i] + "</color>";
            }
        }
    }
}
