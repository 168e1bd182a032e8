/*
 * Slides several MenuPositionedElement panels together. Start gives each panel the canvas width
 * and a speed that crosses one width in AnimTime seconds, then snaps all of them to index 0.
 * GoToPosition sends every panel to the same index, either instantly or animated.
 */
using UnityEngine;

public class MenuMultiPositioner : MonoBehaviour {
	public MenuPositionedElement[] MenuElements;
	public RectTransform MenuCanvasTransform;
	public float AnimTime;

	#region Unity
	public void Start() {
		 var width = MenuCanvasTransform.rect.width;
		 var speed = width / AnimTime;

		foreach(var subMenu in MenuElements)
		{
			subMenu.Init(width, speed);
			subMenu.GoToPositionNow(0);
		}
	}
	#endregion

	public void GoToPosition(int menuIndex, bool now)
	{
		foreach(var subMenu in MenuElements)
		{	
			if(now)
			{
				subMenu.GoToPositionNow(menuIndex);
			}
			else 
			{
				subMenu.GoToPosition(menuIndex);
			}
		}
	}
}
