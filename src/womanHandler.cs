/*
 * Shows the sprite for the current level and acts as a button. While the mouse is inside its hit
 * box, the image dims to alpha 0.6. A left-button release then asks LvlInfo whether the level is
 * won, and loads the next level or restarts this one.
 */
using UnityEngine;
using UnityEngine.UI;

public class womanHandler : MonoBehaviour {
    private RectTransform pos;
    private LvlInfo lvl;
    private bool lvlended;
    private Image img;
    public Sprite[] womanImages;
    private int lvlNumber;
   
    void Start () {
        pos = GetComponent<RectTransform>();
        lvl = GameObject.Find("LevelInformations").GetComponent<LvlInfo>();
        lvlNumber = GameObject.Find("LevelCount").GetComponent<LevelNumber>().getLevel();
        lvlended = false;
        img = GetComponent<Image>();
        // womanImages needs an entry for every level number, or this index fails.
        img.sprite = womanImages[lvlNumber];
	}
	
	void Update () {
        // The box has the scaled width w and height h and is centered at (x - w, y + h). Example:
        // position (500,300), size 100x50, scale 1 gives x 350..450 and y 325..375.
        if(Input.mousePosition.y > pos.position.y + pos.sizeDelta.y * pos.localScale.y - pos.sizeDelta.y * pos.localScale.y/2f && Input.mousePosition.y < pos.position.y + pos.sizeDelta.y * pos.localScale.y + pos.sizeDelta.y * pos.localScale.y / 2f && Input.mousePosition.x > pos.position.x - pos.sizeDelta.x * pos.localScale.x - pos.sizeDelta.x * pos.localScale.x / 2f && Input.mousePosition.x < pos.position.x - pos.sizeDelta.x * pos.localScale.x + pos.sizeDelta.x * pos.localScale.x / 2f) {
            img.color = new Color(1f, 1f, 1f, 0.6f);
            if (Input.GetMouseButtonUp(0) && !lvlended) {
                // Set before the level call so later frames cannot trigger a second load or
                // restart.
                lvlended = true;
                if (lvl.checkforWin()) {
                    lvl.loadNextLevel();
                } else {
                    lvl.restartLevel();
                }
            }
        }else{
            img.color = new Color(1f, 1f, 1f, 1f);
            
        }
    }
}
