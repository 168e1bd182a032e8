using UnityEngine;

/// <summary>
/// Tells when the last level of the story is won.
/// </summary>
public class GameCompleted : MonoBehaviour
{
    public delegate void GameCompletedEvent();
    public event GameCompletedEvent OnGameCompleted;

    public static GameCompleted Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        WinOrLossController.OnGameEnded += GameEnded;
    }

    void OnDestroy()
    {
        WinOrLossController.OnGameEnded -= GameEnded;
    }

    private void GameEnded()
    {
        // A level is won when it ends with the wall standing.
        if (MainBase.FinalBaseHealth > 0 && Story.Instance.FindNextLevel() == null && OnGameCompleted != null)
            OnGameCompleted();
    }
}
