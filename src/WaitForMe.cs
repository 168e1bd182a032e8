using System;
using UnityEngine;

/// <summary>
/// Something the loading scene waits for; it calls Ready once done.
/// </summary>
public class WaitForMe : MonoBehaviour
{
    public event Action IAmReady;

    public void Ready()
    {
        if (IAmReady != null)
        {
            IAmReady();
        }
    }
}
