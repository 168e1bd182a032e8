/*
 * Applies the player's upgrade levels from the loaded story to the recycler, bullets, main base,
 * gravity and ship. Each upgrade's value is read from its "values" array at the player's progress
 * index, or from the first entry when there is no progress. The recycler is reset last, so it
 * starts with the new capacity and batch size.
 */
using Assets.Props.Player;
using Boomlagoon.JSON;
using UnityEngine;

public class SpaceShipUpgrades : MonoBehaviour
{
    public const string RecyclerId = "RECYCLER";
    public const string AmmoCapId = "AMMO CAPACITY";
    public const string MainCannonId = "MAIN CANNON";
    public const string TechCrewId = "TECH CREW";
    public const string VacuumerId = "VACUUMER";
    public const string RateOfFireId = "RATE OF FIRE";

    public static void LoadUpgrades()
    {
        Recycler.Instance.RecycleBatchSize = (int)ValueForItem(Story.Instance.Upgrades[RecyclerId].Obj);
        Recycler.Instance.AmmoCapacity = (int)ValueForItem(Story.Instance.Upgrades[AmmoCapId].Obj);
        Bullet.BonusHitFactor = ValueForItem(Story.Instance.Upgrades[MainCannonId].Obj);
        MainBase.Instance.RegenOverTime = ValueForItem(Story.Instance.Upgrades[TechCrewId].Obj);
        // The upgrade value is scaled by 25 to give the vacuum strength.
        RotatingGravity.Instance.VacuumStrength = 25f * ValueForItem(Story.Instance.Upgrades[VacuumerId].Obj);
		// Converts the value to seconds per shot. For example, a value of 2 gives 1 / (2 * 2) =
		// 0.25 s, which is four shots per second.
		SpaceShip.Instance.CannonCooldown = 1 / (2f * ValueForItem(Story.Instance.Upgrades[RateOfFireId].Obj));
		// Stored so the base cooldown stays available to other code even if CannonCooldown changes
		// later.
		SpaceShip.InitialCannonCooldown = SpaceShip.Instance.CannonCooldown;
        // force a reset
         Recycler.Instance.Reset();
    }

    private static float ValueForItem(JSONObject item)
    {
        // A null progress means no level was bought, so the default is the first entry.
        var progress = Story.Instance.ProgressForItem(item);
        if (progress != null)
            return (float) item["values"].Array[(int) progress.Number].Number;

        // else default value
        return (float) item["values"].Array[0].Number;
    }
}
