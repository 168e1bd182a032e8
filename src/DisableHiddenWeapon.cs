/*
 * When the story data loads, it looks up the item named like this GameObject. If that item is
 * still locked, the button is blacked out through its first child's Image and made
 * non-interactable. It subscribes in Awake and unsubscribes on destroy because the event is
 * static.
 */
using UnityEngine;
using UnityEngine.UI;
using Boomlagoon.JSON;

public class DisableHiddenWeapon : MonoBehaviour
{
	private void Awake()
	{
		Story.OnStoryLoaded += StoryLoaded;
	}

	void StoryLoaded(JSONObject json)
	{
		JSONObject item = Story.Instance.FindItemNamed(name);
		if(Story.Instance.IsUnlocked(item)) return;

		Image mask = transform.GetChild(0).GetComponent<Image>();
		mask.color  = Color.black;
		GetComponent<Button>().interactable = false;
	}

	private void OnDestroy()
	{
		Story.OnStoryLoaded -= StoryLoaded;
	}
}
