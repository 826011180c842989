/*
 * Shows a "PROCESS SO FAR:" list with one coloured line per type. LvlInfo calls setTotalTypes once
 * to size the arrays and then setTypeList after each link. Each line's label is chosen by the
 * total stored for its type, and its colour comes from LvlInfo's colour table at the same index.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProcessDisplay : MonoBehaviour {
	
	private Text text;
	private int[] typeList;

	private LvlInfo lvl;

	private int totalTypes;

	private string[] characteristics;

	private string[] hex;

	void Start () {
		text = GetComponent<Text>();
		lvl = GameObject.Find("LevelInformations").GetComponent<LvlInfo>();

		hex = lvl.getHex();
	}

	void Update () {
	}

	public void setTypeList (int[] list)
	{
		// The array is kept by reference, which makes typeList the same array as LvlInfo's
		// typeAmount.
		typeList = list;

		characteristics = setTextFromTable(typeList);

		updateTextDisplay();
	}

	public void setTotalTypes (int types)
	{
		totalTypes = types;

		typeList = new int[types];

		characteristics = new string[types];

		// Takes the level's colour table here too, as LvlInfo has set it before calling this.
		hex = GameObject.Find("LevelInformations").GetComponent<LvlInfo>().getHex();
	}

	/// <summary>
	/// Each of the eight blocks handles one type index and picks the label from that index's value.
	/// A value of 0 gives the "RANDOM" label, values 1 to 6 give fixed labels, and anything above 6
	/// falls to the default. For example, typeAmount[3] == 2 gives "MATHEMATICAL TALENT". A value
	/// of −1 leaves the slot null.
	/// </summary>
	public string[] setTextFromTable(int[] types)
	{
		string[] typeTexts = new string[totalTypes];
		
		int i = 0;
		
		// With totalTypes at 8, this test holds for every index from 0 to 7.
		if(totalTypes >= i)
		{
			if(types[i] != -1)
			{
				switch(types[i])
				{
					case 0: typeTexts[i] = "RANDOM EYECOLOR"; break;
					case 1: typeTexts[i] = "BROWN EYECOLOR"; break;
					case 2: typeTexts[i] = "GREEN EYECOLOR"; break;
					case 3: typeTexts[i] = "BROWN-GREEN EYECOLOR"; break;
					case 4: typeTexts[i] = "BLUE-GREEN EYECOLOR"; break;
					case 5: typeTexts[i] = "BLUE EYECOLOR"; break;
					case 6: typeTexts[i] = "VIOLET EYECOLOR"; break;
					
					default: typeTexts[i] = "RANDOM EYECOLOR"; break;
				}
			}
		}

		i = 1;
		
		if(totalTypes >= i)
		{
			if(types[i] != -1)
			{
				switch(types[i])
				{
					case 0: typeTexts[i] = "RANDOM EYECOLOR"; break;
					case 1: typeTexts[i] = "BROWN EYECOLOR"; break;
					case 2: typeTexts[i] = "GREEN EYECOLOR"; break;
					case 3: typeTexts[i] = "BROWN-GREEN EYECOLOR"; break;
					case 4: typeTexts[i] = "BLUE-GREEN EYECOLOR"; break;
					case 5: typeTexts[i] = "BLUE EYECOLOR"; break;
					case 6: typeTexts[i] = "BLACK EYECOLOR"; break;
					
					default: typeTexts[i] = "RANDOM EYECOLOR"; break;
				}
			}
		}

		i = 2;
		
		if(totalTypes >= i)
		{
			if(types[i] != -1)
			{
				switch(types[i])
				{
					case 0: typeTexts[i] = "RANDOM HAIRCOLOR"; break;
					case 1: typeTexts[i] = "BROWN HAIRCOLOR"; break;
					case 2: typeTexts[i] = "BLONDE HAIRCOLOR"; break;
					case 3: typeTexts[i] = "BLACK HAIRCOLOR"; break;
					case 4: typeTexts[i] = "RED HAIRCOLOR"; break;
					case 5: typeTexts[i] = "GREY HAIRCOLOR"; break;
					case 6: typeTexts[i] = "BLONDE-RED HAIRCOLOR"; break;
					
					default: typeTexts[i] = "RANDOM HAIRCOLOR"; break;
				}
			}
		}

		i = 3;
		
		if(totalTypes >= i)
		{
			if(types[i] != -1)
			{
				switch(types[i])
				{
					case 0: typeTexts[i] = "RANDOM TALENT"; break;
					case 1: typeTexts[i] = "ARTISTIC TALENT"; break;
					case 2: typeTexts[i] = "SOCIAL TALENT"; break;
					case 3: typeTexts[i] = "MATHEMATICAL TALENT"; break;
					case 4: typeTexts[i] = "FINANCIAL TALENT"; break;
					case 5: typeTexts[i] = "LINGUISTIC TALENT"; break;
					case 6: typeTexts[i] = "MANIPULATIVE TALENT"; break;
					
					default: typeTexts[i] = "RANDOM TALENT"; break;
				}
			}
		}

		i = 4;
		
		if(totalTypes >= i)
		{
			if(types[i] != -1)
			{
				switch(types[i])
				{
					case 0: typeTexts[i] = "RANDOM INTELLIGENCE"; break;
					case 1: typeTexts[i] = "DUMB"; break;
					case 2: typeTexts[i] = "AVERAGE INTELLIGENCE"; break;
					case 3: typeTexts[i] = "INTELLIGENT"; break;
					case 4: typeTexts[i] = "VERY INTELLIGENT"; break;
					case 5: typeTexts[i] = "GENUIS"; break;
					case 6: typeTexts[i] = "ASPERGER SYNDROME"; break;
					
					default: typeTexts[i] = "RANDOM INTELLIGENCE"; break;
				}
			}
		}

		i = 5;
		
		if(totalTypes >= i)
		{
			if(types[i] != -1)
			{
				switch(types[i])
				{
					case 0: typeTexts[i] = "RANDOM ETHNICITY"; break;
					case 1: typeTexts[i] = "CAUCASIAN"; break;
					case 2: typeTexts[i] = "MONGOLIAN"; break;
					case 3: typeTexts[i] = "NEGROID"; break;
					case 4: typeTexts[i] = "AUSTRALOID"; break;
					case 5: typeTexts[i] = "NATIVE AMERICAN"; break;
					case 6: typeTexts[i] = "INDIAN"; break;
					
					default: typeTexts[i] = "RANDOM ETHNICITY"; break;
				}
			}
		}

		i = 6;
		
		if(totalTypes >= i)
		{
			if(types[i] != -1)
			{
				switch(types[i])
				{
					case 0: typeTexts[i] = "RANDOM GENDER"; break;
					case 1: typeTexts[i] = "GIRL"; break;
					case 2: typeTexts[i] = "BOY"; break;
					case 3: typeTexts[i] = "IDENTICAL TWINS"; break;
					case 4: typeTexts[i] = "HERMAPHRODITE"; break;
					case 5: typeTexts[i] = "DYZIGOTIC TWINS"; break;
					case 6: typeTexts[i] = "DRIPLETS"; break;
					
					default: typeTexts[i] = "RANDOM GENDER"; break;
				}
			}
		}

		i = 7;
		
		if(totalTypes >= i)
		{
			if(types[i] != -1)
			{
				switch(types[i])
				{
					case 0: typeTexts[i] = "RANDOM SKINCOLOR"; break;
					case 1: typeTexts[i] = "VERY PALE SKINCOLOR"; break;
					case 2: typeTexts[i] = "WHITE SKINCOLOR"; break;
					case 3: typeTexts[i] = "BLACK SKINCOLOR"; break;
					case 4: typeTexts[i] = "YELLOW SKINCOLOR"; break;
					case 5: typeTexts[i] = "MILKCHOCOLATE SKINCOLOR"; break;
					case 6: typeTexts[i] = "RED SKINCOLOR"; break;
					
					default: typeTexts[i] = "RANDOM SKINCOLOR"; break;
				}
			}
		}
		
		return typeTexts;
	}

	void updateTextDisplay()
	{
		// The text is rebuilt from the header on each call, so lines never pile up between
		// updates.
		text.text = "PROCESS SO FAR:";
		
		for(int i = 0; i < typeList.Length; i++)
		{
			if(typeList[i] != -1)
			{
				// Rich-text colour tags tint each line with the colour of its type, so a type at 0
				// still shows as a "RANDOM" line in that colour.
				text.text += ("\n"+ "<color="+hex[i]+">" + characteristics[i] + "</color>");
			}
		}
	}
}
