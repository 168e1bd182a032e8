using GooglePlayGames;
using UnityEngine;
using System;

namespace Assets.Props.OnlineServices
{
    public class SocialServices : MonoBehaviour
    {
        public static bool AutoLogin
        {
            get
            {
                return PlayerPrefs.GetInt("GPGAutoLogin", 1) > 0;
            }

            set
            {
                PlayerPrefs.SetInt("GPGAutoLogin", value ? 1 : 0);
            }
        }

        private void Start()
        {
            if (!IsInitialized())
                Init();
        }

        public static void Init()
        {
#if UNITY_IOS
#elif UNITY_ANDROID
            PlayGamesPlatform.Activate();
            if (AutoLogin)
                LogIn(success => { });
#endif
        }

        public static bool IsInitialized()
        {
            return Social.localUser.authenticated;
        }

        public static void LogIn(Action<bool> callback)
        {
            Social.localUser.Authenticate(callback);
        }

        public static void LogOut()
        {
#if UNITY_IOS
#elif UNITY_ANDROID
            var platform = (PlayGamesPlatform)Social.Active;
            platform.SignOut();
#endif
        }
    }
}
