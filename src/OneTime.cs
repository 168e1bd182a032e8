/*
 * Lets an object play only once across sessions. The first Awake with a TutorialKey records the
 * key in PlayerPrefs. Later Awakes skip the object by disabling ScriptToDisable, or the whole
 * object if none is given.
 */
using UnityEngine;

public class OneTime : MonoBehaviour
{
    public string TutorialKey;
    [Tooltip("If given, will disable only this script and not the whole gameobject")]
    public MonoBehaviour ScriptToDisable;

    protected virtual void Awake()
    {
        // Without a key the object always plays and nothing is stored.
        if(string.IsNullOrEmpty(TutorialKey))
        {
            return;
        }
        // GetInt returns 0 for an unset key, so the first run takes the else branch and marks the
        // key.
        if(PlayerPrefs.GetInt(TutorialKey) == 1)
        {
            SkipMe();
        }
        else
        {
            PlayerPrefs.SetInt(TutorialKey, 1);
        }
    }

    protected void SkipMe()
    {
        // Call Dispose if it exists, so the following steps are disposed too
        SendMessage("Dispose", SendMessageOptions.DontRequireReceiver);
        if(ScriptToDisable != null)
        {
            ScriptToDisable.enabled = false;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
