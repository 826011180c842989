using UnityEngine;
using UnityEngine.UI;
public class fullscreen : MonoBehaviour {
    private RectTransform pos;
    private Image img;
	// Use this for initialization
	void Start () {
        pos = GetComponent<RectTransform>();
        img = GetComponent<Image>();
    }
	
	// Update is called once per frame
	void Update () {
        // Runs every frame so the overlay follows window resizes.
        pos.sizeDelta = new Vector2(Screen.width, Screen.height);
    }
    /// <summary>
    /// Keeps the current RGB and changes only the alpha.
    /// </summary>
    public void setAlpha(float f) {
        img.color = new Color(img.color.r, img.color.g, img.color.b, f);
    }
}
