/*
 * Holds the medal sprites that LevelSelector picks from for each completion and lock state.
 */
using UnityEngine;

public class MedalPack : MonoBehaviour {
    public Sprite GoldMedal;
	public Sprite SilverMedal;
	public Sprite BronzeMedal;
	public Sprite UncompleteMedal;
	public Sprite LockedMedal;
}
