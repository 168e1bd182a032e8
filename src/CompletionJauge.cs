using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gauge showing how many levels of an upgrade were bought; set up by UpgradeDot through the
/// SetupCompletion message. Level 0 is the level everyone has, so the gauge is full at Total - 1.
/// </summary>
[RequireComponent(typeof(Image))]
public class CompletionJauge : MonoBehaviour
{
    public class Progress
    {
        public int Current;
        public int Total;
    }

    void SetupCompletion(Progress completion)
    {
        GetComponent<Image>().fillAmount = (float)completion.Current / (completion.Total - 1);
    }
}
