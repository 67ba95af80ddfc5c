// Stand-in for the Rateme asset's level handler: counts completed levels (kept in PlayerPrefs) and calls back; shows no rating dialog.
using System;
using UnityEngine;

namespace WelbeVel.Rateme
{
    public class RatemeLevelHandler
    {
        const string CountKey = "Rateme_PlayedLevelCount";
        static RatemeLevelHandler instance;

        public static RatemeLevelHandler GetInstance()
        {
            return instance ??= new RatemeLevelHandler();
        }

        public static int PlayedLevelCount()
        {
            return PlayerPrefs.GetInt(CountKey);
        }

        public void CompleteLevel(string levelName, Action onDone)
        {
            PlayerPrefs.SetInt(CountKey, PlayedLevelCount() + 1);
            onDone();
        }
    }
}
