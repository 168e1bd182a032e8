using UnityEngine;

public class Smoke : MonoBehaviour
{
    public void Pop()
    {
    }
}
