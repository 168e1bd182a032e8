/*
 * A jellyfish alternates between visible and invisible phases timed by VisibleDuration and
 * InvisibleDuration. While invisible, its collider is off and Lights is on. Once jammed, it stays
 * visible and triggers a Flap animation every VisibleDuration instead. A per-frame coroutine
 * drives the timer, and SetInvisible resets it on each switch.
 */
using UnityEngine;
using System.Collections;

namespace Assets.Props.Enemies.Jellyfish
{
    [RequireComponent(typeof(BoxCollider2D))]
    [RequireComponent(typeof(Animator))]
    public class JellyFish : ExplodingPiecesEnemy
    {
        bool _canHide = true;

        public float VisibleDuration;
        public float InvisibleDuration;
        public GameObject Lights;

        bool _invisible;
        Animator _animator;
        BoxCollider2D _collider;
        float _timeSinceLastSwitch;

        public void Start()
        {
            base.Start();

            _animator = GetComponent<Animator>();
            _collider = GetComponent<BoxCollider2D>();
            
            Jammer.OnJammed += Jammed;

            Lights.SetActive(false);
            StartCoroutine(LifeLoop());
        }

        private void Jammed()
        {
            _canHide = false;
            SetInvisible(false);
        }

        public IEnumerator LifeLoop()
        {
            while (true)
            {
                // Wait for swinging time / sleeping duration            
                _timeSinceLastSwitch += Time.deltaTime;

                // Branch order matters: a visible jellyfish that can hide goes invisible, a jammed
                // one only flaps, and the third branch shows a hidden one again. Jammed forces
                // visibility first, so the jammed case never starts out invisible.
                if (_canHide && !_invisible && (_timeSinceLastSwitch) > VisibleDuration)
                {
                    SetInvisible(true);
                }
                else if (!_canHide && (_timeSinceLastSwitch) > VisibleDuration)
                {
                    _animator.SetTrigger("Flap");
                    _timeSinceLastSwitch = 0;
                }
                else if (_invisible && (_timeSinceLastSwitch) > InvisibleDuration)
                {
                    SetInvisible(false);
                }

                yield return null;
            }
        }

        void SetInvisible(bool invisible)
        {
            _invisible = invisible;
            _timeSinceLastSwitch = 0;

            _collider.enabled = !invisible;
            _animator.SetBool("Invisible", invisible);
            Lights.SetActive(invisible);
        }

        void OnDestroy()
        {
            // HitPoints at or below zero means the jellyfish was killed rather than removed
            // another way, so only then is the kill recorded.
            if (HitPoints <= 0)
            {
                Stats.Instance.AddHiddenJellyfishKill();
            }

            Jammer.OnJammed -= Jammed;
        }
    }
}
