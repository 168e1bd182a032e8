/*
 * Waits until every WaitForMe found at Start has raised IAmReady. It then opens the menu, or the
 * tutorial level if the TUTO_FIRST_TIME key was never stored.
 */
using UnityEngine;

namespace Assets.Props.Init
{
    public class GameLoader : MonoBehaviour
    {
        void Start()
        {
            var waitForMes = FindObjectsOfType<WaitForMe>();
            var waiting = waitForMes.Length;

            foreach (var waitForMe in waitForMes)
            {
                waitForMe.IAmReady += () =>
                {
                    waiting--;
                    // With no WaitForMe objects, no handler is attached, so nothing is loaded from
                    // here.
                    if (waiting > 0) return;

                    if (PlayerPrefs.HasKey("TUTO_FIRST_TIME"))
                        Navigation.Instance.LoadMenu();
                    else
                        Navigation.Instance.LoadLevel(Navigation.N_Tutorial);
                };   
            }
        }
    }
}
