/*
 * Saves the sound on/off choice in PlayerPrefs (on by default), applies it to AudioController at
 * Awake and whenever it changes, and keeps this object across scene loads. An attached Toggle
 * represents mute, so it is shown as the inverse of SoundPref.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggle : MonoBehaviour {

	public static bool SoundPref 
    {
		get { return PlayerPrefs.GetInt("AudioPref", 1) == 1; }
		set { PlayerPrefs.SetInt("AudioPref", value ? 1 : 0); }
	}

	#region Unity
	private void Awake () {
		DontDestroyOnLoad(this.gameObject);
		SetSound(SoundPref);
	}

	private void Start() {

		var toggle = GetComponent<Toggle>();
		if(toggle != null) {
			toggle.isOn = !SoundPref;
		}
	}
	#endregion

	public void SetMute(bool on) {
		SetSound(!on);
	}

	public void SetSound(bool on) {
		// The preference is saved even when no AudioController exists yet.
		if(SingletonMonoBehaviour<AudioController>.DoesInstanceExist()) {
			AudioController.MuteSound(!on);
			AudioController.EnableMusic(on);
		}
		SoundPref = on;
	}
}
