using UnityEngine;

/// <summary>
/// The weapon a boss drops; Instance is set only while one exists.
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
}
