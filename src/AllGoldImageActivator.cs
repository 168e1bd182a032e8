/*
 * Shows the attached Image only while the story reports all gold, and checks again each time a
 * story finishes loading. The handler is removed again when the object is destroyed.
 */
using Boomlagoon.JSON;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class AllGoldImageActivator : MonoBehaviour
{
	private void Start()
	{
		Story.OnStoryLoaded += ActivateIfNecessary;
	}

	private void OnDestroy()
	{
		Story.OnStoryLoaded -= ActivateIfNecessary;
	}

	private void ActivateIfNecessary(JSONObject json)
	{
		GetComponent<Image>().enabled = Story.Instance.HasAllGold();
	}

    private void Update()
    {
        
    }
}
