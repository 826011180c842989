using UnityEngine;

public class textToScreenAdjust : MonoBehaviour {
    private RectTransform pos;
	// Use this for initialization
	void Start () {
        pos = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
        // Scales against a 1920-wide reference, so width 960 gives scale 0.5.
        pos.localScale = new Vector3(Screen.width / 1920f, Screen.width / 1920f);
	}
}
