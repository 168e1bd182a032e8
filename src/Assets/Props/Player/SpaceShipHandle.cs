/*
 * Turns input into target heights for the player ship. Touch positions are converted to world y.
 * Axis input moves the handle at Speed world units per second. Every result goes through
 * SpaceShip.MoveTo, which applies locking, jamming and the connection rules.
 */
using UnityEngine;

namespace Assets.Props.Player
{
    public class SpaceShipHandle : MonoBehaviour
    {
        private const float Speed = 10;

        public SpaceShip Player;
        public float DisconnectThreshold;
        public static SpaceShipHandle Instance { get; private set; }
        // Use this for initialization
        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            Assets.Input.AutoInput.Input.OnInputTouched += MoveToScreenPos;
        }

        private void OnDestroy()
        {
            // The input object may already be gone during teardown, hence the null check before
            // unsubscribing.
            if (Assets.Input.AutoInput.Input != null)
                Assets.Input.AutoInput.Input.OnInputTouched -= MoveToScreenPos;
        }

        void Update()
        {
            if (!Assets.Input.AutoInput.Input.IsAxisYZero)
            {
                var inputAxisY = Assets.Input.AutoInput.Input.AxisY;
                // Integrates the axis value. For example, an axis of 1 with a 0.02 s frame gives a
                // target 0.2 units above the handle.
                MoveTo(transform.position.y + inputAxisY * Time.deltaTime * Speed);
            }            
        }

        private void MoveToScreenPos(Vector3 screenPosition)
        {
            // The depth from the camera to the handle's plane, so ScreenToWorldPoint returns the y
            // on that plane.
            var zlocal = Mathf.Abs(transform.position.z - Camera.main.transform.position.z);
            var worldPos = Camera.main.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, zlocal));

            MoveTo(worldPos.y);
        }

        private void MoveTo(float y)
        {
            Player.MoveTo(y);
        }
    }
}
