/*
 * Drives a settings panel with two toggle buttons. One signs the player in to or out of the social
 * platform, the other flips the saved auto-login choice, and each button keeps its label in step
 * with the current state.
 */
using Assets.Props.OnlineServices;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Props.OnlineServices
{
    public class SocialLogin : MonoBehaviour
    {
        public GameObject LoginButton;
        public GameObject AutoLoginButton;
        public Text LoginText;
        public Text AutoLogText;

        private void OnEnable()
        {
            // Both labels are refreshed each time the panel is enabled, since the login state can
            // change while it is hidden.
            SetAutoLoginButtonText(SocialServices.AutoLogin);
            SetLoginButtonText(SocialServices.IsInitialized());
        }

        public void OnLogButtonClick()
        {
            if (SocialServices.IsInitialized())
            {
                SocialServices.LogOut();
                // After logout the label is set directly, without waiting for a callback.
                SetLoginButtonText(false);
            }
            else
            {
                // SetLoginButtonText is passed as the authentication callback, so the label shows
                // LOGOUT only when sign-in succeeds.
                SocialServices.LogIn(SetLoginButtonText);
            }
        }

        public void OnAutoLogButtonClick()
        {
            // The property writes to PlayerPrefs, so the new choice is kept across sessions.
            SocialServices.AutoLogin = !SocialServices.AutoLogin;
            SetAutoLoginButtonText(SocialServices.AutoLogin);
        }

        private void SetLoginButtonText(bool on)
        {
            LoginText.text = on ? "LOGOUT" : "LOGIN";
        }

        private void SetAutoLoginButtonText(bool on)
        {
            AutoLogText.text = "AUTO LOGIN: " + (on ? "ON" : "OFF");
        }
    }
}
