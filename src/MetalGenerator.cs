/*
 * Turns a metal total into crates worth 1, 5 and 10 and splits them across three spawn points.
 * Each group spawns in its own coroutine, thrown with a random impulse and spaced by randomized
 * waits. The coroutines share the wait range, which Generate sets, and a running count that
 * decides when the shared counter sound stops.
 */
using System.Collections;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class MetalGenerator : MonoBehaviour
{
	public GameObject MetalCrate1;
	public GameObject MetalCrate5;
	public GameObject MetalCrate10;
	public Transform IGBCreationPoint;
	public Transform MedalCreationPoint;
	public Transform MarksCreationPoint;
	public float distributionTime = 3.0f;

	private float _minWait;
	private float _maxWait;
	private int _nbCreating;

	public void Generate(int nbIgb, int nbMedal, int nbMarks)
	{
		int nb1, nb5, nb10;
		GetCrateRepartition(nbIgb + nbMedal + nbMarks, out nb1, out nb5, out nb10);
		int nbIgb1, nbIgb5, nbIgb10;
		int nbMedal1, nbMedal5, nbMedal10;
		int nbMarks1, nbMarks5, nbMarks10;
		// Each crate size goes one third to IGB and one third to medals, rounded down; marks get
		// the rest. For example, 7 one-crates split as 2, 2 and 3.
		nbIgb1 = nb1 / 3;
		nbIgb5 = nb5 / 3;
		nbIgb10 = nb10 / 3;
		nbMedal1 = nb1 / 3;
		nbMedal5 = nb5 / 3;
		nbMedal10 = nb10 / 3;
		nbMarks1 = nb1 - (nbIgb1 + nbMedal1);
		nbMarks5 = nb5 - (nbIgb5 + nbMedal5);
		nbMarks10 = nb10 - (nbIgb10 + nbMedal10);

		int totalNb = nbMarks1 + nbMarks5 + nbMarks10;
		// The wait is sized on the marks group, which is never smaller than the other two. For
		// example, 3 s over 10 crates gives a 0.3 s average and a range of 0.24–0.36 s.
		float avgWait = distributionTime / totalNb;
		_minWait = avgWait - 0.2f * avgWait;
		_maxWait = avgWait + 0.2f * avgWait;

		StartCoroutine(CreateCrates(nbIgb1, nbIgb5, nbIgb10, IGBCreationPoint));
		StartCoroutine(CreateCrates(nbMedal1, nbMedal5, nbMedal10, MedalCreationPoint));
		StartCoroutine(CreateCrates(nbMarks1, nbMarks5, nbMarks10, MarksCreationPoint));
	}

	private static void GetCrateRepartition(int nb, out int nb1, out int nb5, out int nb10)
	{
		// For example, 52 gives 2 tens, 4 fives and 52 − 20 − 20 = 12 ones, still 52 metal in all.
		// The ones never go negative, since tens and fives take at most 20/26 of the total.
		nb10 = nb / 26;
		nb5 = nb / 13;
		nb1 = nb - 10 * nb10 - 5 * nb5;
	}

	private static void Create(GameObject crate, Transform creationPoint, int nbMetal)
	{
		GameObject crateInstance = Instantiate(crate, creationPoint.position, ExplodingPiecesEnemy.GetRandomRotation());
		var impulse = new Vector2(-(Random.value*5), Random.value* 5);
		crateInstance.GetComponent<Rigidbody2D>().AddForce(impulse, ForceMode2D.Impulse);
	}

	private IEnumerator CreateCrates(int nb1, int nb5, int nb10, Transform creationPoint)
	{
		const string soundId = "EGP_Counter Transfo Metal-Argent FINAL_mono";
		AudioController.Play(soundId);
		_nbCreating++;
		while(nb1 > 0 || nb5 > 0 || nb10 > 0)
		{
			// A ten is picked with chance 1/9 and a five with chance 2/9 of the rest. A larger
			// size is forced once the smaller ones run out, so every pass spends one available
			// crate and the loop ends.
			bool create10 = (Random.value < (1.0 /3 / 3));
			if ((create10 && nb10 > 0) || (nb10 > 0 && nb5 == 0 && nb1 == 0))
			{
				Create(MetalCrate10, creationPoint, 10);
				nb10--;
			}
			else
			{
				bool create5 = (Random.value < (2.0 /3 / 3));
				if ((create5 && nb5 > 0) || (nb5 > 0 && nb1 == 0))
				{
					Create(MetalCrate5, creationPoint, 5);
					nb5--;
				}
				else
				{
					Create(MetalCrate1, creationPoint, 1);
					nb1--;
				}
			}

			// Each wait is average plus or minus 20%.
			yield return new WaitForSeconds(Random.Range(_minWait, _maxWait));
		}
		// The three batches share the sound; the last one to end stops it.
		if (--_nbCreating == 0)
			AudioController.Stop(soundId);
	}
}
