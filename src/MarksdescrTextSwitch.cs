/*
 * Switches through the descriptions of the earned marks, each worth no metal. With no marks it
 * shows one empty text, so the arrays are never empty.
 */
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class MarksdescrTextSwitch : TextSwitch
{
	public MarksGenerator Marks;

	protected override void GetTextsAndCounts()
	{
		Mark[] marks = Marks.GetEarnedMarks();
		int nb = marks.Length;
		Texts = new string[nb];
		MetalValues = new int[nb];

		for (int i = 0; i < nb; i++)
		{
			Texts[i] = marks[i].Descr;
			MetalValues[i] = 0;
		}
		
		if (nb == 0)
		{
			Texts = new[] {string.Empty};
			MetalValues = new int[1];
		}
	}
}
