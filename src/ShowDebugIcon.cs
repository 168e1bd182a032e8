/*
 * On start the fill shows whether debug mode is on. A click flips the shared debug flag and
 * vibrates, but does not redraw the icon.
 */
using Assets.Props.Init;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShowDebugIcon : MonoBehaviour
{
	private void Start()
	{
		GetComponent<Image>().fillAmount = GameMode.IsDebugMode ? 1 : 0;
	}

	public void Click()
	{
		Debug.Log("Switching story types");
		GameMode.IsDebugMode = !GameMode.IsDebugMode;
		Handheld.Vibrate();
	}
}
