using UnityEngine;

/// <summary>
/// On the camera: shakes it by up to an amplitude for a duration, then puts it back.
/// </summary>
public class ScreenShake : MonoBehaviour
{
    public static ScreenShake Instance { get; private set; }

    private Vector3 _origin;
    private float _amplitude;
    private float _timeLeft;

    void Awake()
    {
        Instance = this;
        _origin = transform.localPosition;
    }

    public void SetShake(float amplitude, float duration)
    {
        _amplitude = amplitude;
        _timeLeft = duration;
    }

    void LateUpdate()
    {
        if (_timeLeft <= 0)
        {
            return;
        }

        _timeLeft -= Time.deltaTime;
        transform.localPosition = _timeLeft > 0 ? _origin + (Vector3)(Random.insideUnitCircle * _amplitude) : _origin;
    }
}
