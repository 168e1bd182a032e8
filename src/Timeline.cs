/*
 * Fills the attached image with the time elapsed since this component started updating, divided by
 * the spawner's total time. The fill is left unchanged while that total is not positive.
 */
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class Timeline : MonoBehaviour
{
	private float _runTime;
	private Image _line;

	private void Start()
	{
		_line = GetComponent<Image>();
	}

	private void Update()
	{
		_runTime += Time.deltaTime;
		if(YAMGEnemiesSpawn.Instance.TotalTime > 0f)
			_line.fillAmount = _runTime / YAMGEnemiesSpawn.Instance.TotalTime;
	}
}
