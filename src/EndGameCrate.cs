/*
 * A metal-garbage crate that keeps a static count of live crates. It raises OnAllCratesDestroyed
 * when the last counted crate is destroyed.
 */
using UnityEngine;

public class EndGameCrate : MetalGarbage
{
	public static int NbInstances { get; private set; }

	public delegate void OnAllCratesDestroyedHandler();
	public static event OnAllCratesDestroyedHandler OnAllCratesDestroyed;

	protected void Start()
	{
		base.Start();
		// Counted in Start and uncounted in OnDestroy, so the count covers only crates that
		// reached Start.
		NbInstances++;
		NoVaccumForSeconds(0.2f);
	}

	protected void OnTriggerEnter2D(Collider2D other)
	{
		base.OnTriggerEnter2D(other);
	}

	protected void OnDestroy()
	{
		NbInstances--;
		if (NbInstances == 0 && OnAllCratesDestroyed != null)
		{
			OnAllCratesDestroyed();
		}

	}
}
