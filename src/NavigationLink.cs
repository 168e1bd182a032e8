/*
 * Public methods forward loads of the menu, the gun factory and the game level to the shared
 * Navigation instance.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public class NavigationLink : MonoBehaviour {

	public void LoadMenu()
	{
		Navigation.Instance.LoadMenu();
	}

	public void LoadGunFactory()
	{
		Navigation.Instance.LoadGunFactory();
	}

	public void LoadGame()
	{
		Navigation.Instance.LoadGameLevel();
	}
}
