using UnityEngine;

/// <summary>
/// One pooled smoke puff: Pop plays it, then it puts itself away (inactive) for the pool.
/// </summary>
[RequireComponent(typeof(Animator))]
public class Smoke : MonoBehaviour
{
    public float PuffDuration;

    public void Pop()
    {
        GetComponent<Animator>().SetTrigger("Pop");
        CancelInvoke("PutAway");
        Invoke("PutAway", PuffDuration);
    }

    void PutAway()
    {
        gameObject.SetActive(false);
    }
}
