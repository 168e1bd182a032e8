/*
 * Builds the text and metal arrays from the collected in-game bonuses, one entry per bonus in
 * dictionary order. A final FinalText entry worth 0 metal closes the list, e.g. 2 bonuses give 3
 * entries, with FinalText at index 2.
 */
using System.Collections.Generic;
using UnityEngine;

public class IGBTextSwitch : TextSwitch
{
	protected override void GetTextsAndCounts()
	{
		Dictionary<string, int> collected = Stats.Instance.GetAllInGameBonusCount(true);
		int nb = collected.Count;
		Texts       = new string[ nb + 1 ];
		MetalValues = new int[ nb + 1 ];

		var i = 0;
		foreach(KeyValuePair<string, int> bonus in collected)
		{
			Texts[i]       = bonus.Key;
			MetalValues[i] = bonus.Value;
			i++;
		}

		Texts[i]       = FinalText;
		MetalValues[i] = 0;
	}
}
