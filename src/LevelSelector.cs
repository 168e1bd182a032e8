/*
 * Holds one level icon's completion and lock state, turns that state into toggle interactivity and
 * a medal sprite, and stores the chosen level name in PlayerPrefs. LevelSelectionPanel calls Setup
 * at creation, then Unlock and SelectLevel when it picks the default level.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelector : MonoBehaviour
{
	/// <summary>
	/// The values are ordered so that comparisons with &lt; rank progress from INCOMPLETE up to
	/// GOLD.
	/// </summary>
	public enum Completion
	{
		INCOMPLETE = 0,
		BRONZE = 1,
		SILVER = 2,
		GOLD = 3
	}

	public enum InteractionState
	{
		COMPLETE_PLAYABLE = 0,
		UNCOMPLETE_PLAYABLE = 1,
		UNCOMPLETE_LOCKED = 2,
		UNCOMPLETE_LOCKED_BY_BOSS = 3
	}

	[HideInInspector]
	public string LevelName;
	public Image Medal;

	private InteractionState _levelInteractionState = InteractionState.UNCOMPLETE_LOCKED_BY_BOSS;

	private Toggle _toggle;
	public MedalPack Medals;
	#region Unity
	private void Awake() {
		_toggle = GetComponentInChildren<Toggle>();

	}
	#endregion

	public Completion LevelCompletion { 
		get; 
		private set; 
	}

	public InteractionState LevelInteractionState {
		get { return _levelInteractionState; }
		// Every state change also refreshes interactivity and the medal, using the toggle cached
		// in Awake; only the two PLAYABLE states leave the toggle clickable.
		set { 
			_levelInteractionState = value;
			var interactable = _levelInteractionState == InteractionState.COMPLETE_PLAYABLE ||
			                   _levelInteractionState == InteractionState.UNCOMPLETE_PLAYABLE;
			_toggle.interactable = interactable;
			SetMedal();
		}
	}

	public static Completion Parse(string completion) {
		return (Completion)Enum.Parse(typeof(Completion), completion);		
	}

	public void Setup(Completion completion, bool lockedByBoss, int levelNum) {
		Setup(completion, lockedByBoss);
		// Boss-locked icons keep their prefab text instead of showing a level number.
		if(LevelInteractionState == InteractionState.UNCOMPLETE_LOCKED_BY_BOSS ) return;

		var text = gameObject.GetComponentInChildren<Text>();
		text.text = string.Empty + levelNum;
	}

	public void Setup(Completion completion, bool lockedByBoss) {
		LevelCompletion = completion;
		_toggle.isOn = false;
		
		// Any medal makes a level playable regardless of the boss flag. An incomplete level is
		// locked, and it is boss-locked only when the flag is set.
		if(completion == Completion.INCOMPLETE) {
			LevelInteractionState = lockedByBoss ? 
				InteractionState.UNCOMPLETE_LOCKED_BY_BOSS : InteractionState.UNCOMPLETE_LOCKED;
		} else {
			LevelInteractionState = InteractionState.COMPLETE_PLAYABLE;
		}
	}

	public void Unlock() {
		// Completed levels keep COMPLETE_PLAYABLE; only incomplete ones become
		// UNCOMPLETE_PLAYABLE.
		if(LevelInteractionState != InteractionState.COMPLETE_PLAYABLE) {
			LevelInteractionState = InteractionState.UNCOMPLETE_PLAYABLE;
		}
	}

	public void SelectLevel() {
		_toggle.isOn = true;
		SelectedLevel = LevelName;
	}

	public void UnSelectLevel() {
		_toggle.isOn = false;
	}

	public void OnSelectionChanged() {
		if(_toggle.isOn) {
			SelectedLevel = LevelName;
		}
	}

	private void SetMedal() {
		// An earned medal takes precedence over the interaction state; only INCOMPLETE levels fall
		// through to the lock-based sprites.
		switch(LevelCompletion) {
			case Completion.GOLD:
				Medal.sprite = Medals.GoldMedal;
				return;
			case Completion.SILVER:
				Medal.sprite = Medals.SilverMedal;
				return;
			case Completion.BRONZE:
				Medal.sprite = Medals.BronzeMedal;
				return;
		}

		switch(LevelInteractionState) {
			case InteractionState.UNCOMPLETE_PLAYABLE:
				Medal.sprite = Medals.UncompleteMedal;
				return;
			case InteractionState.UNCOMPLETE_LOCKED:
				Medal.sprite = Medals.UncompleteMedal;
				return;
			case InteractionState.UNCOMPLETE_LOCKED_BY_BOSS:
				Medal.sprite = Medals.LockedMedal;
				return;
		}
	}

	public static String SelectedLevel {
		get { 
			return PlayerPrefs.GetString("SelectedLevel", string.Empty); 
		}
		set { 
			PlayerPrefs.SetString("SelectedLevel", value); 
		}
	}
}
