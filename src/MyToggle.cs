/*
 * A toggle that is only an on/off Image. It fetches the Image on first use, so IsOn can be set
 * before the component has run any other code.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyToggle : MonoBehaviour
{
	private bool 	_show;
	private Image 	_image;

	public bool IsOn
	{
		get { return _show; }
		set 
		{ 
			_show = value; 
			if(_image == null)
			{
				_image = GetComponent<Image>();
			}
			_image.enabled = _show;
		}
	}
}
