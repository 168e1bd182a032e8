using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// The weapon a boss drops; Instance is set only while one exists. Once recycled, the weapon is
/// unlocked, or raised, to UpgradeLevel in the story's progression and equipped.
/// </summary>
public class BossGarbage : AGarbage
{
    public string WeaponName;
    public string WeaponFullName;
    public int UpgradeLevel;

    public static BossGarbage Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    protected override void Recycle()
    {
        JSONObject weapon = Story.Instance.FindItemNamed(WeaponName);
        JSONValue progress = Story.Instance.ProgressForItem(weapon);
        if (progress == null || progress.Number < UpgradeLevel)
        {
            Story.Instance.Progression.Add(weapon["id"].Str, UpgradeLevel);
            Story.Instance.Save();
        }

        Recycler.Instance.Recycle(this);
    }
}
