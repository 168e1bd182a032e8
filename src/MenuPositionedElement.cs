/*
 * Places a full-width UI panel horizontally by menu index, either at once or through a
 * constant-speed coroutine. Init must run before any move, because the offset is (StartIndex -
 * targetIndex) * width.
 */
using UnityEngine;
using System.Collections;

public class MenuPositionedElement : MonoBehaviour
{
	public int StartIndex;
	
	private float _width;
	private float _speed;
	
	private RectTransform _rectTransform;
	
	private int _targetIndex;
	
	#region Unity
	public void Awake()
	{
		_rectTransform = this.transform as RectTransform;
		if(_rectTransform == null)
		{
			// Positioning writes offsetMin and offsetMax, which only a RectTransform has.
			throw new System.InvalidCastException();
		}
	}
	#endregion

	public void Init(float width, float speed) 
	{
		_width = width;
		_speed = speed;
	}
	
	public void GoToPosition(int targetIndex)
	{
		_targetIndex = targetIndex;
		// Stopping any running move first means the latest call wins.
		StopAllCoroutines();
		StartCoroutine(Move());
	}
	
	public void GoToPositionNow(int targetIndex)
	{
		StopAllCoroutines();
		_targetIndex = targetIndex;
		// With StartIndex 2 and width 800, index 0 puts the panel at x 1600 and index 2 puts it at
		// 0.
		var targetPosition = (StartIndex - targetIndex) * _width;
		_rectTransform.offsetMin = new Vector2(targetPosition, _rectTransform.offsetMin.y);
		_rectTransform.offsetMax = new Vector2(targetPosition, _rectTransform.offsetMax.y);
	}
	
	private IEnumerator Move()
	{
		var targetPosition = (StartIndex - this._targetIndex) * _width;
		var minTargetPosition = new Vector2(targetPosition, _rectTransform.offsetMin.y);
		var maxTargetPosition = new Vector2(targetPosition, _rectTransform.offsetMax.y);

		while (!TargetReached(targetPosition))
		{
			var newMinPos = Vector2.MoveTowards(
				_rectTransform.offsetMin,
				minTargetPosition,
				_speed * Time.deltaTime);
			var newMaxPos = Vector2.MoveTowards(
				_rectTransform.offsetMax,
				maxTargetPosition,
				_speed * Time.deltaTime);
			
			_rectTransform.offsetMin = newMinPos;
			_rectTransform.offsetMax = newMaxPos;
			yield return null;
		}
	}
	
	private bool TargetReached(float target)
	{
		// Only the left edge is checked, because both edges move by the same step each frame.
		return System.Math.Abs(_rectTransform.offsetMin.x - target) < 0.00001;
	}
}
