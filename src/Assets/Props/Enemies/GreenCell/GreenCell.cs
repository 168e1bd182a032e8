/*
 * A green cell moves until it crosses a viewport threshold, then pauses, plays a duplication
 * animation and asks its spawner to create two children. The spawner sets the
 * SpawnGreenCellChildren callback right after it creates the cell. Start treats a missing callback
 * as a cell the spawner didn't make, and asks the spawner for a replacement instead. The threshold
 * is checked every 0.2 seconds.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Assets.Props.Enemies.GreenCell
{
    public class GreenCell : ExplodingPiecesEnemy
    {
        float _speedFactor;
        bool _duplicated;
        float _duplicationPositionX;

        [Tooltip("Screen division between 0 and 1, Ascendent order")]
        public float[] DuplicateSteps;

        public Action<Vector2, float, int> SpawnGreenCellChildren { get; set; }

        protected void Start()
        {
            if (SpawnGreenCellChildren == null)
            {
                // not a child
                var spawner = GameObject.FindObjectOfType<GreenCellSpawner>();
                spawner.SpawnOne();
                GameObject.Destroy(gameObject);
            }

            base.Start();

            _speedFactor = ScreenTravelTimeFactor;
            var viewportPos = Camera.main.WorldToViewportPoint(transform.position);
            _duplicated = true;
            // Picks the largest step the cell is still to the right of, so steps must be in
            // ascending order for the loop to stop at the right one. With steps {0.3, 0.6}: x 0.8
            // gives 0.6, x 0.5 gives 0.3, and x 0.2 leaves _duplicated true, so that cell never
            // duplicates. Children start left of the threshold their parent crossed, so they get
            // the next lower step.
            for (int i = 0; i < DuplicateSteps.Length && viewportPos.x > DuplicateSteps[i]; ++i)
            {
                _duplicated = false;
                _duplicationPositionX = DuplicateSteps[i];
            }

            StartCoroutine(SparseUpdate());
        }

        IEnumerator SparseUpdate()
        {
            while (_duplicated == false)
            {
                var viewportPos = Camera.main.WorldToViewportPoint(transform.position);
                if (viewportPos.x < _duplicationPositionX)
                {
                    StartCoroutine(Duplicate(viewportPos));
                    AudioController.Play("GreenCellDuplicate");
                    _duplicated = true;
                }
                yield return new WaitForSeconds(0.2f);
            }
        }

        IEnumerator Duplicate(Vector2 currentViewportPos)
        {
            ScreenTravelTimeFactor = 0f;
            RecomputeSpeed();
            var animator = GetComponent<Animator>();
            animator.SetTrigger("Duplicate");

            // while animation
            yield return new WaitForSeconds(0.5f);

            // Passes the viewport position captured when the threshold was crossed, not the
            // current one.
            SpawnGreenCellChildren(currentViewportPos, transform.position.z, Level);
            ScreenTravelTimeFactor = _speedFactor;
            RecomputeSpeed();
        }
    }
}
