/*
 * Animates a Text label counting from FromValue up to ToValue. After WaitBeforeStart seconds,
 * Update adds a constant rate each frame so that the climb takes TransitionTime seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class IncreaseNumberLabel : MonoBehaviour {
    Text label;
    public int FromValue;
    public int ToValue;
    public float WaitBeforeStart;
    public float TransitionTime;

    float _displayedValue;
    float _unitsPerSecond;

    #region Unity

    // Use this for initialization
    void Start() {
        label = GetComponent<Text>();
        Restart();
    }

    #endregion

    public void Restart() {
        // The coroutine is started and stopped by name, so a restart cancels a pending wait before
        // the count resets.
        StopCoroutine("DoStart");
        _displayedValue = FromValue;
        StartCoroutine("DoStart");
    }

    // Update is called once per frame
    void Update() {
        _displayedValue += _unitsPerSecond * Time.deltaTime;
        // Clamping with Min stops the count exactly at ToValue. If ToValue is below FromValue, the
        // label jumps straight to ToValue.
        _displayedValue = Mathf.Min(ToValue, _displayedValue);

        label.text = string.Format("{0}", (int)_displayedValue);

        if (_displayedValue >= ToValue) {
            _unitsPerSecond = 0f;
        }
    }

    private IEnumerator DoStart() {
        _unitsPerSecond = 0f;
        yield return new WaitForSeconds(WaitBeforeStart);

        float difference = ToValue - FromValue;
        // For example, FromValue 0, ToValue 100 and TransitionTime 2 give 50 units per second.
        _unitsPerSecond = difference / TransitionTime;
    }
}
