/*
 * Raises OnCriticalHit when a collider tagged laser enters this trigger; other tags, or no
 * subscribers, do nothing.
 */
using System;
using UnityEngine;

public class DestroyTrigger : MonoBehaviour
{
    public event CriticalHitEvent OnCriticalHit;

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.tag.Equals("laser"))
        {
            return;
        }
        if (OnCriticalHit != null)
        {
            OnCriticalHit();
        }
    }

    public delegate void CriticalHitEvent();
}
