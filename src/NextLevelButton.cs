/*
 * Offers a next-level button only after a won level that has no narration and has a following
 * level. On click it selects that level, its scene (the game scene unless the level names one) and
 * its wall's background, then loads the scene. Start builds the wall-to-background lookup, and
 * SetWinOrLoss must run before PlayNextLevel to fill _nextLevel.
 */
using Boomlagoon.JSON;
using System.Collections.Generic;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class NextLevelButton : MonoBehaviour
{
	[System.Serializable]
	public class WallNameBackgroundPair
	{
		public string WallName;
		public Texture2D Background;
	}

	public WallNameBackgroundPair[] Pairs;

	private IDictionary<string, Texture2D> _pairs;
	private JSONObject _nextLevel;
	private string _text;

	private void Start()
	{
		_pairs = new Dictionary<string, Texture2D>();
		foreach (var pair in Pairs)
		{
			// Duplicate wall names make Dictionary.Add throw.
			_pairs.Add(pair.WallName, pair.Background);
		}
	}
	
	public void SetWinOrLoss(bool victory)
	{
		var currentLevel = Story.Instance.FindLevel(LevelSelector.SelectedLevel);
		// Narrated levels get no next-level button.
		var hasNarration = currentLevel.ContainsKey("narration") && currentLevel["narration"] != null
		                      && currentLevel["narration"].Str != null && currentLevel["narration"].Str != string.Empty;

		if (!victory || hasNarration)
		{
			gameObject.SetActive(false);
			return;
		}

		_nextLevel = Story.Instance.FindNextLevel();

		// There is no following level, so the button hides.
		if (_nextLevel == null)
		{
			gameObject.SetActive(false);
		}
	}

	public void PlayNextLevel()
	{
	    var scene = Navigation.N_Game;

	    if (_nextLevel.ContainsKey("scene"))
	    {
            scene = _nextLevel["scene"].Str;
	    }

	    LevelSelector.SelectedLevel = _nextLevel["levelfile"].Str;
        WallSelector.SelectedScene = scene;
        // Stores the texture's name. Every next level's wall must have a pair, or the dictionary
        // lookup throws.
        WallSelector.LevelBackgroundTexture = _pairs[_nextLevel["wall"].Str].name;
	    Navigation.Instance.LoadLevel(scene);
	}
}
