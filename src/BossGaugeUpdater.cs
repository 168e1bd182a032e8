/*
 * Gives static access to a single boss health gauge whose instance registers itself in Awake and
 * starts hidden. Call InitFull first to set the full value, then SetValue to update the fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossGaugeUpdater : MonoBehaviour
{
	private const float ValueWhenEmpty = 0.0f;
	private static BossGaugeUpdater _instance;

	public GameObject UIPanel;
	public Image GaugeImage;

	private float _valueWhenFull;
	private float _currentValue;

	private void Awake()
	{
		_instance = this;
		Hide();
	}

	public static void Hide()
	{
		_instance.UIPanel.SetActive(false);
	}
	
	public static void Show()
	{
		_instance.UIPanel.SetActive(true);
	}

	/// <summary>
	/// Does not refresh the image; the fill only changes on the next SetValue.
	/// </summary>
	public static void InitFull(float value)
	{
		_instance._valueWhenFull = value;
		_instance._currentValue = value;
	}

	public static void SetValue(float value)
	{
		_instance._currentValue = value;
		_instance.UpdateUi();
	}

	private void UpdateUi()
	{
		// The current value divided by the full value, e.g. 50 of 200 gives 0.25; Clamp01 keeps
		// overshoot inside 0 to 1.
		float coeff = _currentValue / _valueWhenFull; // 0 -> 1
		coeff = Mathf.Clamp01(coeff);
		GaugeImage.fillAmount = coeff;
	}
}
