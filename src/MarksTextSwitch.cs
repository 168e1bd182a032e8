/*
 * Switches through earned marks. Each mark supplies its name, metal value, icon and level icon,
 * stored as parallel arrays indexed by the current text. Both images change when a text lands in
 * place or when the sequence is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class MarksTextSwitch : TextSwitch
{
	public Image MarkCurrentImage;
	public Image MarkLevelImage;
	public MarksGenerator Marks;

	private Sprite[] _marksSprites;
	private Sprite[] _marksLevels;

	protected override void GetTextsAndCounts()
	{
		Mark[] marks = Marks.GetEarnedMarks();
		int nb = marks.Length;
		Texts = new string[nb];
		MetalValues = new int[nb];
		_marksSprites = new Sprite[nb];
		_marksLevels = new Sprite[nb];

		for (int i = 0; i < nb; i++)
		{
			Texts[i] = marks[i].Name;
			MetalValues[i] = marks[i].MetalValue;
			_marksSprites[i] = marks[i].Icon;
			_marksLevels[i] = marks[i].LevelIcon;
		}
		
		// With no marks there is one "No Mark" entry worth zero metal. It keeps the current icon
		// and has no level icon, so indexing by CurrentText stays valid.
		if (nb == 0)
		{
			Texts = new[] {"No Mark"};
			MetalValues = new int[1];
			_marksSprites = new[] {MarkCurrentImage.sprite};
			_marksLevels = new Sprite[1];
		}
	}

	protected override void OnTextInPlace()
	{
		SwitchImage();
		// The images change before the base class plays the bonus sound and adds metal.
		base.OnTextInPlace();
	}

	protected override void OnSkip()
	{
		SwitchImage();
	}

	private void SwitchImage()
	{
		MarkCurrentImage.sprite = _marksSprites[CurrentText];
		MarkLevelImage.sprite = _marksLevels[CurrentText];
		// The level image is hidden for marks that have no level icon.
		MarkLevelImage.gameObject.SetActive(MarkLevelImage.sprite != null);
	}
}
