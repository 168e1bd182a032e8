using UnityEngine;

public class WinOrLossController : MonoBehaviour
{
    public delegate void GameEndedEvent();
    public static event GameEndedEvent OnGameEnded;
}
