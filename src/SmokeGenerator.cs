/*
 * Keeps a fixed ring of smoke objects and reuses them for explosions. Start builds the pool under
 * a new root object, gives each smoke a random rotation and a random sprite, and stores the
 * component in a static field for the static Explode. Explode takes smokes from the front of the
 * queue, places and pops them, then puts them back at the end, so the oldest smoke is reused
 * first.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class SmokeGenerator : MonoBehaviour {
	public Sprite[] SmokeSprites;
	public GameObject OneSmokePrefab;

	private static SmokeGenerator _instance;
	private Queue<Smoke> _pool;

	public int SmokePoolSize;

	#region <<< Unity callbacks

	private void Start()
	{
		_instance = this;

		// A separate root with no parent keeps the pooled smokes out of this object's hierarchy.
		GameObject newParent = new GameObject();
		newParent.transform.parent = null;
		newParent.name = "Smoke Generator";
		_pool = new Queue<Smoke>();
		for (int i = 0; i < SmokePoolSize; i++)
		{
			GameObject newObj = Instantiate(OneSmokePrefab, transform.position, ExplodingPiecesEnemy.GetRandomRotation());
			// Random.Range with int arguments excludes the maximum, so any valid index into
			// SmokeSprites can be picked.
			newObj.GetComponent<SpriteRenderer>().sprite = SmokeSprites[UnityEngine.Random.Range(0, SmokeSprites.Length)];
			newObj.transform.parent = newParent.transform;
			_pool.Enqueue(newObj.GetComponent<Smoke>());
		}
	}
		
	#endregion <<<

	#region <<< Class Specific

	private void Explode(Vector3 position, int numberOfSmokes)
	{
		for (int i = 0; i < numberOfSmokes; i++)
		{
			// Only an empty pool stops the loop early; with a SmokePoolSize of 0 no smoke is
			// shown.
			if(_pool.Count == 0) return;
			Smoke s = _pool.Dequeue();
			s.gameObject.SetActive(true);

			s.transform.position = position;
			s.Pop();
			// Each smoke is queued again at once, so a smoke still playing is reused when more
			// smokes are requested than the pool holds.
			_pool.Enqueue(s);
		}
	}

	public static void Explode(Vector3 position, ExplosionSize explosionSize)
	{
		// The enum value plus one gives the count: Tiny shows 1 smoke and Large shows 4.
		_instance.Explode(position, (int)explosionSize + 1);
	}

	public enum ExplosionSize
	{
		Tiny,
		Small,
		Medium,
		Large
	}

	#endregion <<<
}
