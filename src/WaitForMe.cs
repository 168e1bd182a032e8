using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Something the loading scene waits for. It is ready one frame after its Start, once every object
/// of the scene has started, so that GameLoader, which subscribes in its Start, hears it.
/// </summary>
public class WaitForMe : MonoBehaviour
{
    public event Action IAmReady;

    private IEnumerator Start()
    {
        yield return null;
        if (IAmReady != null)
        {
            IAmReady();
        }
    }
}
