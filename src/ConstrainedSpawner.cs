/// <summary>
/// The base of the spawners that place their enemies themselves inside their band (GreenCellSpawner);
/// nothing calls a member of its own.
/// </summary>
public class ConstrainedSpawner : Spawn
{
}
