/*
 * Adds each amount reported by Recycler's OnMetalRecycled event to this counter.
 */
using UnityEngine;

public class GlobalMetalCounter : MetalCounter
{
	protected void Start()
	{
		base.Start();
		Recycler.Instance.OnMetalRecycled += OnMetalRecycledHandler;
	}

	private void OnMetalRecycledHandler(int nb)
	{
		Add(nb);
	}

	protected void OnDestroy()
	{
		// Checks for a null instance first, so unsubscribing still works if the Recycler was
		// destroyed earlier.
		if (Recycler.Instance != null)
		{
			Recycler.Instance.OnMetalRecycled -= OnMetalRecycledHandler;
		}
	}
}
