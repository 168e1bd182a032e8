/*
 * Lists level names from a web request on its child Text labels and stores the chosen level in
 * PlayerPrefs. Start hides every label; LoadLevels fetches a comma-separated list, sorts it and
 * reveals one label per name.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ExperimentalMenu : MonoBehaviour
{
	// The labels that show the level names
	private Text[] _levelLabels;

	void Start()
	{
		Text[] texts = GetComponentsInChildren<Text>();
		_levelLabels = new Text[texts.Length];

		for(int i = 0; i < texts.Length; i++)
		{
			_levelLabels[i] = texts[i].GetComponentInChildren<Text>();
			_levelLabels[i].gameObject.SetActive(false);
		}
	}

	public void LoadLevels()
	{
		StartCoroutine("DoGetLevels");
	}

	IEnumerator DoGetLevels() 
	{
		WWW www = new WWW("http://levels-api.example");
		yield return www;

		// Split on commas and sorted with the default string comparer before display.
		var levels = www.text.Split(',').OrderBy(x => x).ToArray();
		// The smaller count wins, e.g. 5 labels and 3 names shows 3, and the other labels stay
		// hidden.
		var numToDisplay = Mathf.Min(_levelLabels.Length, levels.Length);

		for(int i = 0; i < numToDisplay; i++)
		{
			_levelLabels[i].text = levels[i];
			_levelLabels[i].gameObject.SetActive(true);
		}
	}

	public static string SelectedLevel
	{
		// Returns an empty string when no level has been saved.
		get  { return PlayerPrefs.GetString("EXP_Level", string.Empty); }
		set  { PlayerPrefs.SetString("EXP_Level", value); }
	}

}
