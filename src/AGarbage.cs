using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the collectible debris the player vacuums up and recycles.
/// </summary>
public abstract class AGarbage : MonoBehaviour
{
    public delegate void AllGarbageCollectedEvent();
    public static event AllGarbageCollectedEvent OnAllGarbageCollected;

    public static int NB_AMMO_INSTANCES;

    public static LinkedList<AGarbage> AllGarbages { get; private set; } = new LinkedList<AGarbage>();

    public void NoVaccumForSeconds(float seconds)
    {
    }

    public void BlowUp(float leftAngle, float rightAngle, float hitPoints)
    {
    }
}
