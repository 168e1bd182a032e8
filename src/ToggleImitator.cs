/*
 * Copies another Toggle's on state onto the Toggle on this object, at Start and whenever
 * OnOtherToggleSelected is invoked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleImitator : MonoBehaviour {
	private Toggle _toggle;

	public Toggle OtherToggle;

	#region Unity
	void Start () {
		_toggle = GetComponent<Toggle>();
		_toggle.isOn = OtherToggle.isOn;
	}
	#endregion

	public void OnOtherToggleSelected() {

		// The toggle is fetched lazily in case the callback fires before Start.
		if(_toggle == null) {
			_toggle = GetComponent<Toggle>();
		}

		_toggle.isOn = OtherToggle.isOn;
	}
}
