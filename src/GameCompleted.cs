using UnityEngine;

public class GameCompleted : MonoBehaviour
{
    public delegate void GameCompletedEvent();
    public event GameCompletedEvent OnGameCompleted;

    public static GameCompleted Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }
}
