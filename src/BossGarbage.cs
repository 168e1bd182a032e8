using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// The weapon a boss drops; Instance is set only while one exists. Once recycled, the weapon is
/// unlocked (UpgradeLevel 0: level 1 in the story's progression) or raised to the level above
/// UpgradeLevel, saved and equipped.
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
        int level = UpgradeLevel + 1;
        if (progress == null || progress.Number < level)
        {
            Story.Instance.Progression.Add(weapon["id"].Str, level);
            Story.Instance.Save();
        }

        Recycler.Instance.Recycle(this);
    }
}
