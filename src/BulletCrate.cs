/*
 * Crate the player's ship collects. On a qualifying trigger contact it hands itself to the
 * recycler, notifies listeners and destroys itself.
 */
using System;
using Assets.Props.Bullets;
using Assets.Props.Player;
using UnityEngine;

public class BulletCrate : MonoBehaviour
{
    public BulletPool.BulletType BulletType;
    public int Rounds;
    public Color BulletColor;

    public delegate void CrateCaughtEvent();

    public event CrateCaughtEvent OnCrateCaught;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.tag.Equals("Player") || !SpaceShip.Instance.IsConnected) return;

        // Recycled before Destroy, so the recycler can still read BulletType, Rounds and
        // BulletColor.
        Recycler.Instance.Recycle(this);

        if (OnCrateCaught != null) OnCrateCaught();

        Destroy(gameObject);
    }
}
