using UnityEngine;

/// <summary>
/// Scene holder of the UI pieces used to show the bonus text when a weapon gives a reward.
/// </summary>
public class ActionBonusGiver : MonoBehaviour
{
    public GameObject BonusTextPrefab;
    public Transform TextParent;

    public static ActionBonusGiver Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }
}
