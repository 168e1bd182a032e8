/*
 * Shows a metal total through StringFormat. Add and Set both update the value and redraw the text.
 * Start draws the initial value by adding zero.
 */
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class MetalCounter : MonoBehaviour
{
	public Text TextUI;
	public string StringFormat;

	public int CurrentValue { get; private set; }

	protected void Start()
	{
		Add(0);
	}

	public void Add(int toAdd)
	{
		CurrentValue += toAdd;
		TextUI.text = string.Format(StringFormat, CurrentValue);
	}

	public void Set(int value)
	{
		CurrentValue = value;
		TextUI.text = string.Format(StringFormat, CurrentValue);
	}
}
