using UnityEngine;

public abstract class ABoss : Enemy
{
    public enum State
    {
        AttackingWall
    }

    public State CurrentBehaviour { get; protected set; }
}
