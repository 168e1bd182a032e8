/*
 * One of two twin enemies that share a shield. After WaitBeforeDeploy, it saves and zeroes its
 * velocity, slides vertically for TransitionTime and fires its Deploy animation trigger. Deployed
 * then restores the saved velocity. Once deployed, each hit schedules a shield request to the
 * parent. Death also notifies the parent through SendMessageUpwards, and the parent hands the
 * shield over with ObtainShield and LoseShield.
 */
using UnityEngine;
using System.Collections;

public class Twin : ExplodingPiecesEnemy
{
    /* Public */
    public bool UpTwin = false;
    public float WaitBeforeDeploy = 0.1f;
    public float TransitionTime = 2f;
    public float DeltaY = 1f;
    public float TimeBeforeRequestShield = 0.5f;
    public GameObject ShieldActivatingLights;

    /* Private */
    private Vector2 _savedVelocity;
    private bool _deployed = false;

    /* Init */
    void Start()
    {
        base.Start();
        StartCoroutine("DoMoveY");
        ShieldActivatingLights.SetActive(false);
    }

    /* Callbacks */
    protected override void _doTouched()
    {
        base._doTouched();
        // Hits taken before deployment never request the shield.
        if (_deployed)
            Invoke("RequestShield", TimeBeforeRequestShield);
    }

    protected override void _doDie()
    {
        base._doDie();
        SendMessageUpwards("TwinDied", this);
    }

    private void RequestShield()
    {
        SendMessageUpwards("GetShield", this);
        ShieldActivatingLights.SetActive(true);
    }

    public void LoseShield()
    {
        ShieldActivatingLights.SetActive(false);
    }

    public void ObtainShield(GameObject sharedShield)
    {
        // A null shield is ignored, for example after TwinBombs has destroyed it when a twin died.
        if (sharedShield == null) return;
        sharedShield.transform.parent = transform;
        sharedShield.transform.localPosition = Vector2.zero;
    }

    private IEnumerator DoMoveY()
    {
        yield return new WaitForSeconds(WaitBeforeDeploy);
        _savedVelocity = GetComponent<Rigidbody2D>().velocity;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        float elapsed = 0;
        
        while (elapsed < TransitionTime)
        {
            // elapsed advances by a fixed 1/60 rather than by real time, so about
            // TransitionTime*60 steps run. The total shift is about DeltaY*TransitionTime, for
            // example 1*2 = 2 units, at any frame rate.
            transform.position += new Vector3(0, (UpTwin ? 1 : -1) * DeltaY / 60, 0);
            yield return new WaitForSeconds(0.016666668F);
            elapsed += 0.016666668F;
        }

        GetComponent<Animator>().SetTrigger("Deploy");
    }

    /// <summary>
    /// Restores the velocity saved before the slide, and from then on hits request the shield.
    /// </summary>
    private void Deployed()
    {
        GetComponent<Rigidbody2D>().velocity = _savedVelocity;
        _deployed = true;
    }
}
