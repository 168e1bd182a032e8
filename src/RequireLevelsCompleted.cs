/*
 * Hides its GameObject once the story loads unless every listed level id appears in
 * Story.Instance.Progression; an empty list leaves it active. It subscribes to the load event in
 * Awake and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class RequireLevelsCompleted : MonoBehaviour {
	public string[] RequiredLevelIds;

	#region Unity
	private void Awake() {
		Story.OnStoryLoaded += StoryLoaded;
	}

	private void StoryLoaded(Boomlagoon.JSON.JSONObject json) {
		foreach(var requiredId in RequiredLevelIds) {
			if(!Story.Instance.Progression.ContainsKey(requiredId)) {
				gameObject.SetActive(false);
			}
		}
	}

	private void OnDestroy() {
		Story.OnStoryLoaded -= StoryLoaded;
	}
	#endregion
}
