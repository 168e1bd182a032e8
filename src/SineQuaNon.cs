/*
 * Base for step conditions: TutorialStep skips itself when any of its Query calls returns false.
 */
using UnityEngine;

public abstract class SineQuaNon : MonoBehaviour
{
    public abstract bool Query();
}
