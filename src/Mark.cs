/*
 * Base for end-of-game marks: inspector data plus an Obtained test that MarksGenerator calls on
 * each mark.
 */
using UnityEngine;

public abstract class Mark : MonoBehaviour
{
	public string Name;
	public string Descr;
	public int MetalValue;
	public Sprite Icon;
	public Sprite LevelIcon;

	public abstract bool Obtained();
}
