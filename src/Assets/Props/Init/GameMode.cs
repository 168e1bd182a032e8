/*
 * Copies the inspector settings into PlayerPrefs in Awake, so static properties can give the
 * target group, version and rotation-reload flag to any code without a scene reference. Each
 * static getter reads PlayerPrefs again on every access and falls back to Mobile, Full or false
 * when the key is missing. Debug mode is turned on when a marker file exists in the persistent
 * data path. For the LightAubonne2016 version, Awake also preselects the big gun and special
 * ability and marks nine tutorial keys as seen.
 */
using System;
using System.IO;
using UnityEngine;

namespace Assets.Props.Init
{
    public class GameMode : MonoBehaviour
    {
        public enum TargetGroups
        {
            None,
            Mobile,
            PCConsole
        };
        public TargetGroups ParamTargetGroup;

        public static TargetGroups Target
        {
            get
            {
                var val = PlayerPrefs.GetString("TargetGroup", TargetGroups.Mobile.ToString());
                // Enum.Parse ignores case here, and it throws if the stored string names no
                // member.
                return (TargetGroups)Enum.Parse(typeof(TargetGroups), val, true);
            }
            private set
            {
                PlayerPrefs.SetString("TargetGroup", value.ToString());
            }
        }

        public enum Versions
        {
            None,
            LightAubonne2016,
            Full
        };
        public Versions ParamVersion;

        public static Versions Version
        {
            get
            {
                var val = PlayerPrefs.GetString("Version", Versions.Full.ToString());
                return (Versions) Enum.Parse(typeof(Versions), val, true);
            }
            private set
            {
                PlayerPrefs.SetString("Version", value.ToString());
            }
        }

        public bool ParamUseRotationReload;

        public static bool UseRotationReload
        {
            get
            {
                // Any nonzero stored int counts as true, while IsDebugMode below accepts only
                // exactly 1.
                return PlayerPrefs.GetInt("UseRotationReload", 0) != 0;
            }
            private set
            {
                PlayerPrefs.SetInt("UseRotationReload", value ? 1 : 0);
            }
        }

        public bool ParamIsEditorDebugMode;

        public static bool IsDebugMode
        {
            get { return PlayerPrefs.GetInt("IsDebugMode", 0) == 1; }
            // This setter is public, unlike the others, so other code can toggle debug mode while
            // running; Awake overwrites the value each time it runs.
            set
            {
                PlayerPrefs.SetInt("IsDebugMode", value ? 1 : 0);
            }
        }

        private void Awake()
        {
            Target = ParamTargetGroup;
            Version = ParamVersion;
            UseRotationReload = ParamUseRotationReload;

            // DEBUG
            var isDebug = File.Exists(CheatFile());
            Debug.Log("DEUBG : " + CheatFile() + " -> " + (isDebug ? "exists" : "doesn't exist"));
            IsDebugMode = isDebug;

            // Version is read back from PlayerPrefs, which means the ParamVersion value just
            // stored. No other version needs extra setup.
            switch (Version)
            {
                case Versions.LightAubonne2016:
                    SetForLightAubonne2016();
                    break;
            }
        }

        private void SetForLightAubonne2016()
        {
            ABigGun.SelectedBigGun = ABigGun.BigGunType.VULCAIN_GUN;
            ASpecialAbility.SelectedSpecialAbility = ASpecialAbility.SpecialAbilities.TIMEFREEZE;

            /* Desactivate some tutorials for Aubonne */
            PlayerPrefs.SetInt("TUTO_FIRST_TIME", 1);
            PlayerPrefs.SetInt("TUTO_RECYCLING", 1);
            PlayerPrefs.SetInt("TUTO_SPECAMMO", 1);
            PlayerPrefs.SetInt("TUTO_BIGGUN_1", 1);
            PlayerPrefs.SetInt("TUTO_BIGGUN_2", 1);
            PlayerPrefs.SetInt("TUTO_BIGGUN_3", 1);
            PlayerPrefs.SetInt("TUTO_SPECAB_1", 1);
            PlayerPrefs.SetInt("TUTO_SPECAB_2", 1);
            PlayerPrefs.SetInt("TUTO_SPECAB_3", 1);
        }

        /// <summary>
        /// Get the debug file path
        /// </summary>
        /// <returns>The debug file path</returns>
        public static string CheatFile()
        {
            // Awake checks only whether this file exists and never reads its contents.
            return Application.persistentDataPath + "/yamgun.debug";
        }
    }
}
