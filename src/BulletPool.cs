/*
 * Fixed-size ring pools of pre-created, disabled bullets, one pool per bullet type, kept under a
 * storage object in the world. GetBullet hands out the next slot in turn, so after NbInEachPool
 * requests the oldest bullet is handed out again.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletPool : MonoBehaviour {
	public enum BulletType {
		None,
		Regular,
		Acid,
		Explosive,
		Piercing,
		DumDum,
		Vulcain,
		Ice
	}

	public GameObject World;
	public int NbInEachPool;
	public GameObject RegularBulletPrefab;
	public GameObject AcidBulletPrefab;
	public GameObject ExplosiveBulletPrefab;
	public GameObject PiercingBulletPrefab;
	public GameObject DumDumBulletPrefab;
	public GameObject VulcainBulletPrefab;
	public GameObject IceBulletPrefab;

	private GameObject _poolStorage;
	private Dictionary<BulletType, Bullet[]> _pools;
	/// <summary>
	/// One index serves every pool, so requests of different types move the same counter.
	/// </summary>
	private int _currentIndex;

	public BulletType CurrentType { get; set; }

	void Start() {
		_poolStorage = new GameObject {name = "BulletPoolStorage"};
		_poolStorage.transform.parent = World.transform;

		_pools = new Dictionary<BulletType, Bullet[]> {
			{BulletType.Regular, InstantiatePool(RegularBulletPrefab)},
			{BulletType.Acid, InstantiatePool(AcidBulletPrefab)},
			{BulletType.Explosive, InstantiatePool(ExplosiveBulletPrefab)},
			{BulletType.Piercing, InstantiatePool(PiercingBulletPrefab)},
			{BulletType.DumDum, InstantiatePool(DumDumBulletPrefab)},
			{BulletType.Vulcain, InstantiatePool(VulcainBulletPrefab)},
			{BulletType.Ice, InstantiatePool(IceBulletPrefab)},
		};
	}

	private Bullet[] InstantiatePool(GameObject prefab) {
		Bullet[] bullets = new Bullet[NbInEachPool];
		for (int i = 0; i < NbInEachPool; i++) {
			bullets[i] = Instantiate(prefab).GetComponent<Bullet>();
			bullets[i].gameObject.SetActive(false);
			bullets[i].gameObject.transform.parent = _poolStorage.transform;
		}

		return bullets;
	}

	public Bullet GetBullet() {
		// Type None has no pool, so looking it up throws KeyNotFoundException.
		return GetBullet(CurrentType);
	}

	public Bullet GetVulcainBullet() {
		return GetBullet(BulletType.Vulcain);
	}

	private Bullet GetBullet(BulletType type) {
		Bullet bulletToReturn = _pools[type][_currentIndex];

		_currentIndex++;
		// With NbInEachPool 3 the index runs 0, 1, 2, 0.
		if (_currentIndex == NbInEachPool)
			_currentIndex = 0;

		// Rotation is reset so callers rotate from a known orientation.
		bulletToReturn.transform.rotation = Quaternion.identity;
		return bulletToReturn;
	}
}
