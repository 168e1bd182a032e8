/*
 * A destructible enemy that switches animation stages as its health drops and sets off an attached
 * TriggerExplosion when it dies.
 */
using UnityEngine;

public class LittleGirl : ExplodingPiecesEnemy
{
    private Animator _animator;
    private TriggerExplosion _explosion;

    protected override void Start()
    {
        base.Start();
        _animator = GetComponent<Animator>();
        _explosion = GetComponent<TriggerExplosion>();
    }

    protected override void _doDie()
    {
        base._doDie();
        if (_explosion)
        {
            _explosion.Boom();
        }
    }

    protected override void _doTouched()
    {
        base._doTouched();

        int totalHitPoints = (int)(HitPointsFactor * TakeHits.MoskitoHitPoints);

        float healthRatioLeft = HitPoints / totalHitPoints;

        if (_animator == null)
        {
            return;
        }


        // A ratio below one third triggers Stage2, and below two thirds triggers Stage1. With
        // HitPointsFactor 9, 5 HP left gives 0.56 and Stage1, while 2 HP gives 0.22 and Stage2.
        if (healthRatioLeft < 1.0f/3.0f)
        {
            _animator.SetTrigger("Stage2");
        }
        else if (healthRatioLeft < 2.0f/3.0f)
        {
            _animator.SetTrigger("Stage1");
        }
    }
}
