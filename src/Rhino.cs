/*
 * A rhino that triggers a transition animation and multiplies its travel factor by HighSpeedFactor
 * once it has been touched a set number of times, unless it is jammed first. Its head sprite is
 * drawn one sorting order above the body.
 */
using UnityEngine;

public class Rhino : ExplodingPiecesEnemy {

    public int NbTouchedBeforHighSpeed;
    public float HighSpeedFactor;
    private Animator _rhinoAnimator;
    private int _nbTimesTouched = 0;

    public SpriteRenderer HeadRenderer;

    bool _canAccelerate;

    public void Start()
    {
        _rhinoAnimator = GetComponent<Animator>();
        _canAccelerate = true;

        base.Start();

        var bodyRenderer = GetComponent<SpriteRenderer>();
        var layerOrder = bodyRenderer.sortingOrder;
        HeadRenderer.sortingOrder = layerOrder + 1;

        Jammer.OnJammed += Jammed; 
    }

    protected override void _doTouched()
    {
        base._doTouched();

        if (!_canAccelerate)
        {
            return;
        }

        _nbTimesTouched++;
        // The exact equality check fires this only once; after jamming, touches are no longer
        // counted.
        if (_nbTimesTouched != NbTouchedBeforHighSpeed*TakeHits.MoskitoHitPoints)
        {
            return;
        }

        _rhinoAnimator.SetTrigger("TransitionTrigger");
        ScreenTravelTimeFactor *= HighSpeedFactor;
        RecomputeSpeed();
    }

    void OnDestroy()
    {
        Jammer.OnJammed -= Jammed;
    }

    void Jammed()
    {
        _canAccelerate = false;
    }
}
