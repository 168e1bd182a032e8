/*
 * Work step that hides the retry and back buttons and rewires the gun factory button, dropping all
 * its listeners, so it opens the menu's weapons view.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverrideEGP : WorkStep
{
    public Button GunFactoryButton;
    public GameObject RetryButton;
    public GameObject BackButton;

    public override void WorkStepIn()
    {
        RetryButton.SetActive(false);
        BackButton.SetActive(false);
        GunFactoryButton.onClick.RemoveAllListeners();
        GunFactoryButton.onClick.AddListener(Navigation.Instance.LoadWeapons);
    }
}
