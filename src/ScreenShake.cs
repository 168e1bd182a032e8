using UnityEngine;

public class ScreenShake : MonoBehaviour
{
    public static ScreenShake Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void SetShake(float amount, float duration)
    {
    }
}
