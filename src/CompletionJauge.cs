using UnityEngine;

/// <summary>
/// Gauge showing how many levels of an upgrade were bought; set up by UpgradeDot through the
/// SetupCompletion message.
/// </summary>
public class CompletionJauge : MonoBehaviour
{
    public class C
    {
        public int Current;
        public int Total;
    }

    void SetupCompletion(C completion)
    {
    }
}
