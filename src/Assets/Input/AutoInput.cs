using UnityEngine;

namespace Assets.Input
{
    /// <summary>
    /// The player's input source, read from the engine's input: the vertical axis, and the screen
    /// position of a touch (or a held click) each frame it lasts.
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

        void Update()
        {
            AxisY = UnityEngine.Input.GetAxis("Vertical");

            if (UnityEngine.Input.GetMouseButton(0) && OnInputTouched != null)
                OnInputTouched(UnityEngine.Input.mousePosition);
        }
    }
}
