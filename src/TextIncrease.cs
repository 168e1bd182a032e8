/*
 * Counts a shield percentage up to the final base health at Speed steps per second. It then flips
 * the earned medal, plays its sound and, one second later, adds the medal's metal to the counter.
 * Run picks the medal's trigger, sound and metal; Update drives the count; Skip jumps straight to
 * the end state.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextIncrease : ICounter
{
	public Text TextUI;
	public Image MedalImage;
	public MetalCounter MetalCounter;
	public float Speed;
	public Animator MedalImageAnimator;
	
	private int _percent;
	private int _shield;
	private float _currentInterval;
	private string _medalSoundId;
	private string _animTrigger = string.Empty;


	protected override void Run()
	{
		// The value is truncated to an int. A shield of 0 makes Update return at once, so the
		// count, medal flip and metal never start from it.
		_shield = (int)MainBase.FinalBaseHealth;
		var medal = Story.MedalForLevel();
		// For any other medal, the trigger stays empty and the sound stays null, so no medal sound
		// plays.
		switch (medal)
		{
		case LevelSelector.Completion.BRONZE:
			_animTrigger = "FlipBronzeMedal";
			_medalSoundId = "EGP_Reward Medal FINAL_bronze_mono";
			break;
		case LevelSelector.Completion.SILVER:
			_animTrigger = "FlipSilverMedal";
			_medalSoundId = "EGP_Reward Medal FINAL_argent_mono";
			break;
		case LevelSelector.Completion.GOLD:
			_animTrigger = "FlipGoldMedal";
			_medalSoundId = "EGP_Reward Medal FINAL_or_mono";
			break;
		}
		MetalEarned = InGameStory.MetalForMedal (medal);
		TextUI.text = _percent + " %";
		AudioController.Play("EGP_Counter Wall FINAL 02_mono");
		Done = false;
	}
	
	private void Update()
	{
		if (_shield == 0) return;

		if (_percent >= _shield) return;

		var interval = 1.0f / Speed;

		_currentInterval += Time.deltaTime;
		// At most one step per frame; leftover time carries over. For example, Speed 50 gives 0.02
		// s per percent.
		if (_currentInterval > interval)
		{
			_currentInterval -= interval;
			AddPercent();
		}

		// This is reached once, because the check above stops updates when the percentage equals
		// the shield.
		if (_percent == _shield)
		{
			AudioController.Stop("EGP_Counter Wall FINAL 02_mono");
			MedalImageAnimator.SetTrigger(_animTrigger);
			if (_medalSoundId != null && _medalSoundId != string.Empty)
			{
				AudioController.Play(_medalSoundId);
			}
			Invoke("AddMetal", 1.0f);
		}
	}

	private void AddPercent()
	{
		_percent++;
		TextUI.text = _percent + " %";
	}

	public void AddMetal()
	{
		Done = true;
		MetalCounter.Add(MetalEarned);
		AudioController.Play("EGP_Metal Multiplier FINAL_mono");
	}

	public void Skip()
	{
		if (Done) return;

		// The medal's metal is counted here, so one still due from Update is called off.
		CancelInvoke("AddMetal");
		AudioController.Stop("EGP_Counter Wall FINAL 02_mono");
		_percent = _shield;
		TextUI.text = _percent + " %";
		MedalImageAnimator.SetTrigger(_animTrigger);
		// Set rather than Add, so the counter ends at exactly the medal's metal.
		MetalCounter.Set(MetalEarned);
		Done = true;
	}
}
