/*
 * Slides one UI panel a full canvas height or width along the direction in MoveAnimation, into and
 * out of view. Start parks the panel off-screen on the side it enters from, then animates it to
 * visible or hidden according to IsVisible; Show, Hide and ShowNow change the target later.
 * offsetMin and offsetMax are always set to the same value, so the panel moves as a whole.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MenuSimplePositioner : MonoBehaviour
{
	public enum MoveDirection
	{
		Down,
		Up,
		Left,
		Right
	}
	
	public MoveDirection MoveAnimation;
	
	private float _height;
	private float _width;
	
	private RectTransform _rectTransform;
	private float _target;
	
	public bool IsVisible;

    public RectTransform MenuCanvasTransform;

    public float AnimTime;
	#region Unity
	void Start () 
	{
		_rectTransform = this.transform as RectTransform;
		if(_rectTransform == null)
		{
			throw new System.NullReferenceException(this.GetType().Name + " is designed to work with UI elements");
		}

        _width = MenuCanvasTransform.rect.width;
        _height = MenuCanvasTransform.rect.height;

		// Up starts one height below, Down one height above, Right one width to the left and Left
		// one width to the right, so each panel slides in along its named direction.
		switch(MoveAnimation)
		{
			case MoveDirection.Up:
				_rectTransform.offsetMin = new Vector2(_rectTransform.offsetMin.x, -_height);
				_rectTransform.offsetMax = new Vector2(_rectTransform.offsetMax.x, -_height);
				break;
			case MoveDirection.Down:
				_rectTransform.offsetMin = new Vector2(_rectTransform.offsetMin.x, _height);
				_rectTransform.offsetMax = new Vector2(_rectTransform.offsetMax.x, _height);
				break;
			case MoveDirection.Right:
				_rectTransform.offsetMin = new Vector2(-_width, _rectTransform.offsetMin.y);
				_rectTransform.offsetMax = new Vector2(-_width, _rectTransform.offsetMax.y);
				break;
			case MoveDirection.Left:
				_rectTransform.offsetMin = new Vector2(_width, _rectTransform.offsetMin.y);
				_rectTransform.offsetMax = new Vector2(_width, _rectTransform.offsetMax.y);
				break;
		}

		if(IsVisible)
		{
			Show();
		}
		else
		{
			Hide();
		}
	}
	#endregion
	
	public void Show()
	{
		StopAllCoroutines();
		IsVisible = true;
		StartCoroutine("Move");
	}

	public void ShowNow()
	{
		StopAllCoroutines();
		IsVisible = true;
		_target = 0;

		var targetVector = GetTargetVector(_target);
		SetOffset(targetVector);
	}

	public void Hide()
	{
		StopAllCoroutines();
		IsVisible = false;
		StartCoroutine("Move");
	}

	public IEnumerator Move()
	{
		// Show or Hide may be called before Start has cached the RectTransform, so the move waits
		// a frame at a time until it exists.
		while (_rectTransform == null) {
			yield return null;
		}

		_target = GetTargetOffset();
		var targetOffset = GetTargetVector(_target);
		// Speed is one full dimension per AnimTime, so a full slide takes AnimTime seconds; with
		// height 600 and AnimTime 0.5 it is 1200 units per second.
		var speed = GetSpeed();

		while (!TargetReached())
		{
			var newOffset = Vector2.MoveTowards(
				                      _rectTransform.offsetMin,
				                      targetOffset,
				                      speed * Time.deltaTime);

			SetOffset(newOffset);
			yield return null;
		}
	}
	
	private bool TargetReached()
	{
		switch(MoveAnimation)
		{
			case MoveDirection.Down:
			case MoveDirection.Up:
				return System.Math.Abs(_rectTransform.offsetMin.y - _target) < 0.0001f;
			case MoveDirection.Left:
			case MoveDirection.Right:
				return System.Math.Abs(_rectTransform.offsetMin.x - _target) < 0.0001f;
		}
		
		return true;
	}

	private float GetTargetOffset()
	{

        // Hidden targets match where Start parked the panel, so hiding slides it back out the way
        // it came; the visible target is always 0.
        if (!IsVisible) {
            switch (MoveAnimation) {
                case MoveDirection.Down:
                    return _height;
                case MoveDirection.Up:
                    return -_height;
                case MoveDirection.Left:
                    return _width;
                case MoveDirection.Right:
                    return -_width;
            }
        }

		return 0;
	}

	private Vector2 GetTargetVector(float target) {
		switch (MoveAnimation) {
			case MoveDirection.Down:
			case MoveDirection.Up:
				// Only the moving axis is replaced; the other axis keeps the current offsetMin
				// value.
				return new Vector2(_rectTransform.offsetMin.x, target);
			case MoveDirection.Left:
			case MoveDirection.Right:
				return new Vector2(target, _rectTransform.offsetMin.y);
		}
		return new Vector2();
	}
	
	private float GetSpeed() {
		switch (MoveAnimation) {
			case MoveDirection.Down:
			case MoveDirection.Up:
				return _height / AnimTime;
			case MoveDirection.Left:
			case MoveDirection.Right:
				return _width / AnimTime;
		}
		return 0;
	}

	private void SetOffset(Vector2 newOffset) {
		_rectTransform.offsetMin = newOffset;
		_rectTransform.offsetMax = newOffset;
	}
}
