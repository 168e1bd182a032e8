/*
 * When the story loads, fills the level intro texts: wall name and day number, then the level name
 * or "Unnamed". It then triggers the panel's "Go" animation. Disabling the panel destroys it,
 * which also removes the load handler.
 */
using Boomlagoon.JSON;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class LevelIntroPanel : MonoBehaviour
{
	public Text LevelInfoText;
	public Text LevelNameText;

	private void Awake()
	{
		Story.OnStoryLoaded += SetupTexts;
	}
	
	private void SetupTexts(JSONObject json)
	{
	    var levelJson = InGameStory.Instance.FindLevel(LevelSelector.SelectedLevel);
		if (levelJson != null)
		{
			LevelInfoText.text = string.Format("{0} / LEVEL {1}", WallSelector.SelectedWall, levelJson["day"].Number);

			var levelName = levelJson.ContainsKey("name") ? levelJson["name"].Str : "Unnamed";

			LevelNameText.text = string.Format("{0}", levelName);
		}
		// The animation trigger fires even when no matching level is found.
		GetComponent<Animator>().SetTrigger("Go");
	}

	private void OnDisable()
	{
		Destroy(gameObject);
	}

	private void OnDestroy()
	{
		Story.OnStoryLoaded -= SetupTexts;
	}
}
