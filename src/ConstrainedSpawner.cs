using UnityEngine;

public class ConstrainedSpawner : Spawn
{
}
