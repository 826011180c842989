using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells the player why a link was refused.
/// </summary>
public class hintManager : MonoBehaviour {

	private Text text;

	void Start () {
		text = GetComponent<Text>();
	}

	/// <summary>
	/// Kind 0: a red node needs an even partner, 1: a blue node needs an odd partner, 2: the same type twice;
	/// number is the partner's count left.
	/// </summary>
	public void showHint(int kind, int number)
	{
		switch(kind)
		{
		case 0: text.text = "RED LINKS ONLY TO AN EVEN NUMBER, NOT " + number; break;
		case 1: text.text = "BLUE LINKS ONLY TO AN ODD NUMBER, NOT " + number; break;
		case 2: text.text = "TWO TRAITS OF THE SAME TYPE CAN'T BE LINKED"; break;
		}
	}
}
