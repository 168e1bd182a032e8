/*
 * Base for counters that slide a series of texts in from the left, one after another, adding each
 * text's metal to a counter as it lands. Subclasses fill the parallel Texts and MetalValues
 * arrays. Run fits the timing into CompletionTime. Update then alternates between sliding the
 * current text and idling before the next. Switch marks the counter done after the last text, and
 * Skip jumps to the final text with the full metal.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class TextSwitch : ICounter
{
	public Text TextUI;
	public MetalCounter MetalCounter;
	public string FinalText;
	public string WooshSoundId;
	public string BonusSoundId;

	/// time before it's automatically finished
	public float CompletionTime;
	
	/// time max between two texts
	public float MaxTimePerText;
	
	public float Speed;
	public float DisplacementInPx;
	
	protected string[] Texts;
	protected int[] MetalValues;
	
	protected int CurrentText;
	private float _idleTime;
	private float _currentIdleTime;

	protected abstract void GetTextsAndCounts();

	protected override void Run()
	{
		GetTextsAndCounts();

		// if the switch takes too much time and requires skip
		float requiredTime = DisplacementInPx/Speed;
		int nbTexts = Texts.Length;
		// For example, 300 px at 600 px/s is 0.5 s per slide. With MaxTimePerText 1 and 4 texts
		// the cap is 6 s, so a CompletionTime of 10 becomes 6, and idle per text is (6 − 2) / 4 =
		// 1 s.
		if ((requiredTime + MaxTimePerText)*nbTexts < CompletionTime)
		{
			CompletionTime = (requiredTime + MaxTimePerText) * nbTexts;
		}
		_idleTime = (CompletionTime - nbTexts * requiredTime) / nbTexts;
		// If the slides alone exceed CompletionTime, idle time drops to 0 and Speed is raised so
		// they fit. For example, a CompletionTime of 1 with 4 texts gives 0.25 s each, so Speed
		// becomes 1200 px/s.
		if (_idleTime < 0)
		{
			_idleTime = 0;
			requiredTime = CompletionTime / nbTexts;
			Speed = DisplacementInPx / requiredTime;
		}

		Done = false;
		Switch();
	}

	private void Update()
	{
		if (Done || !Started) return;

		// While the text is still left of its rest position, it keeps sliding right.
		if (TextUI.rectTransform.offsetMin.x < -0.001)
		{
			float currentX = TextUI.rectTransform.offsetMin.x;
			currentX += Speed * Time.deltaTime;
			// Snapping to zero ends the slide (also when a step lands on zero), so OnTextInPlace fires once per text.
			if (currentX > -0.001f)
			{
				currentX = 0;
				OnTextInPlace();
			}
			TextUI.rectTransform.offsetMin = new Vector2(currentX, 0);
			TextUI.rectTransform.offsetMax = new Vector2(currentX, 0);
		}
		else
		{
			_currentIdleTime += Time.deltaTime;

			if (_currentIdleTime <= _idleTime) return;
			// After idling, move on; past the last text, Switch marks the counter done.
			CurrentText++;
			Switch();
		}
	}
	
	public void Switch()
	{
		if (CurrentText < Texts.Length)
		{
			TextUI.rectTransform.offsetMin = new Vector2(-DisplacementInPx, 0);
			TextUI.rectTransform.offsetMax = new Vector2(-DisplacementInPx, 0);
			TextUI.text = Texts[CurrentText];
			if (WooshSoundId != null && WooshSoundId != string.Empty)
			{
				AudioController.Play(WooshSoundId);
			}
		}
		else
		{
			Done = true;
			if (MetalCounter != null && MetalCounter.CurrentValue > 0)
			{
				AudioController.Play("EGP_Metal Multiplier FINAL_mono");
			}
		}
		// The idle timer restarts for each text and after finishing.
		_currentIdleTime = 0;
	}

	public void AddMetal()
	{
		if (MetalCounter == null) return;

		// Adds the metal of the text that just landed.
		MetalCounter.Add(MetalValues[CurrentText]);
		MetalEarned += MetalValues[CurrentText];
	}

	public virtual void Skip()
	{
		if (Done) return;
		if (Texts == null || MetalValues == null)
		{
			GetTextsAndCounts();
		}
		int totalMetal = 0;
		if (MetalValues != null)
		{
			foreach (int metalValue in MetalValues)
			{
				totalMetal += metalValue;
			}
		}
		if (MetalCounter != null)
		{
			// Set, not Add, so the counter ends at the total whatever landed texts already added.
			MetalCounter.Set(totalMetal);
			MetalEarned = totalMetal;
		}
		if (TextUI != null)
		{
			TextUI.rectTransform.offsetMin = new Vector2(0, 0);
			TextUI.rectTransform.offsetMax = new Vector2(0, 0);
			if (Texts != null)
			{
				// Points at the last text so OnSkip can show its images, then moves past the end,
				// as after a normal finish.
				CurrentText = Texts.Length - 1;
				TextUI.text = Texts[CurrentText];
				OnSkip();
				CurrentText = Texts.Length;
			}
			else
			{
				TextUI.text = string.Empty;
			}
		}
		Done = true;
	}

	protected virtual void OnTextInPlace()
	{
		if (BonusSoundId != null && BonusSoundId != string.Empty)
		{
			AudioController.Play(BonusSoundId);
		}
		AddMetal();
	}

	protected virtual void OnSkip()
	{
		
	}
}
