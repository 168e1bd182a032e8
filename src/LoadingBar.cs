/*
 * Shows download progress as a fill amount and as a "done/total" text. Setting either count
 * refreshes both.
 */
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class LoadingBar : MonoBehaviour
{
	public Image ImageToFill;
	public Text LoadingText;

	private int _numberOfSteps;
	private int _stepsDone;

	public int NumberOfSteps
	{
		get { return _numberOfSteps; }
		set
		{
			_numberOfSteps = value;
			UpdateProgress();
		}
	}

	public int StepsDone
	{
		get { return _stepsDone; }
		set
		{
			_stepsDone = value;
			UpdateProgress();
		}
	}

	private void UpdateProgress()
	{
		// This is a float division. For example, 3 of 4 gives 0.75, while 5 of 4 gives 1.25, which
		// is clamped to a full bar.
		var realProgress = (float)_stepsDone / _numberOfSteps;
		ImageToFill.fillAmount = Mathf.Clamp01(realProgress);
		UpdateText();
	}

	private void UpdateText() {
		LoadingText.text =  string.Format("Downloading update {0}/{1}", StepsDone, NumberOfSteps);
	}
}
