using UnityEngine;

namespace Assets.Input
{
    /// <summary>
    /// The player's input source: a vertical axis and screen touches.
    /// </summary>
    public class AutoInput : MonoBehaviour
    {
        public delegate void InputTouchedEvent(Vector3 screenPosition);
        public event InputTouchedEvent OnInputTouched;

        public static AutoInput Input { get; private set; }

        public float AxisY { get; private set; }

        public bool IsAxisYZero
        {
            get { return AxisY == 0; }
        }

        void Awake()
        {
            Input = this;
        }
    }
}
