/*
 * Keeps the player record in memory and mirrors every field to GDEDataManager. Loading runs in two
 * steps: LoadFromDict copies the twelve values from the record's dictionary, then
 * LoadFromSavedData replaces each one with what was saved. The dictionary value is passed along so
 * that it stands when nothing was saved. After loading, the property setters are the only write
 * path: each compares with the held value and saves only on a change. Only money is offered
 * through an interface; the other fields are reached through this class.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// The single player record "UserData": coins, the chosen car, level and map, the star count that
    /// unlocks free mode, and the fuel and PP gauges. Each field saves under "UserData_<field>".
    /// </summary>
    [System.SerializableAttribute]
    public class GDEUserDataData :
        IGDEData,
        IGDEPropertyMoney
    {
        /// <summary>
        /// These fields are serialised so Unity can store the record as it is. Both load methods
        /// fill them directly, skipping the setters, so loading never writes anything back.
        /// </summary>
        [UnityEngine.SerializeField]
        private int _money;

        [UnityEngine.SerializeField]
        private string _nowcar;

        [UnityEngine.SerializeField]
        private int _nowlevel;

        [UnityEngine.SerializeField]
        private string _nowscene;

        [UnityEngine.SerializeField]
        private int _unlockStarsNumber;

        [UnityEngine.SerializeField]
        private int _forbiddenSkipLevelCount;

        /// <summary>
        /// The oil and PP values are stored as given. Nothing in this class keeps gameOil within
        /// MaxOil or gamePP within maxPP.
        /// </summary>
        [UnityEngine.SerializeField]
        private float _gameOil;

        [UnityEngine.SerializeField]
        private float _MaxOil;

        [UnityEngine.SerializeField]
        private float _oilAddTime;

        [UnityEngine.SerializeField]
        private float _oilUseEmptyTime;

        [UnityEngine.SerializeField]
        private int _gamePP;

        [UnityEngine.SerializeField]
        private int _maxPP;

        /// <summary>
        /// These suffixes are joined to the record key with "_" and must match in the setters and
        /// in LoadFromSavedData. Renaming one makes existing saves unreachable. MaxOil keeps its
        /// capital M in the saved key.
        /// </summary>
        static string moneyKey = "money";
        static string nowcarKey = "nowcar";
        static string nowlevelKey = "nowlevel";
        static string nowsceneKey = "nowscene";
        static string unlockStarsNumberKey = "unlockStarsNumber";
        static string forbiddenSkipLevelCountKey = "forbiddenSkipLevelCount";
        static string gameOilKey = "gameOil";
        static string MaxOilKey = "MaxOil";
        static string oilAddTimeKey = "oilAddTime";
        static string oilUseEmptyTimeKey = "oilUseEmptyTime";
        static string gamePPKey = "gamePP";
        static string maxPPKey = "maxPP";

        public GDEUserDataData()
        {
            // The key is left null, as on a record Unity deserialises into Main.data, so that
            // Main.GetUserData (which reloads while data.Key == null) looks the record up.
        }

        /// <summary>
        /// Used when the key is known up front. Either load method still overwrites the key with
        /// its dataKey.
        /// </summary>
        public GDEUserDataData(string key)
        {
            _key = key;
        }

        public int money
        {
            get
            {
                return _money;
            }
            // If the key is still null, as the parameterless constructor leaves it, string
            // concatenation treats null as empty. Setting money to 5 then saves under "_money"
            // rather than under the record's own key.
            set
            {
                if (_money != value)
                {
                    _money = value;
                    GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
                }
            }
        }

        public string nowcar
        {
            get
            {
                return _nowcar;
            }
            set
            {
                // Strings compare by value, so assigning an equal string saves nothing, while
                // assigning null over a non-null name counts as a change and is passed on.
                if (_nowcar != value)
                {
                    _nowcar = value;
                    GDEDataManager.SetString(_key + "_" + nowcarKey, _nowcar);
                }
            }
        }

        public int nowlevel
        {
            get
            {
                return _nowlevel;
            }
            set
            {
                if (_nowlevel != value)
                {
                    _nowlevel = value;
                    GDEDataManager.SetInt(_key + "_" + nowlevelKey, _nowlevel);
                }
            }
        }

        public string nowscene
        {
            get
            {
                return _nowscene;
            }
            set
            {
                if (_nowscene != value)
                {
                    _nowscene = value;
                    GDEDataManager.SetString(_key + "_" + nowsceneKey, _nowscene);
                }
            }
        }

        public int unlockStarsNumber
        {
            get
            {
                return _unlockStarsNumber;
            }
            // Ints compare exactly, so only a real change reaches the save. Setting the value from
            // 3 to 3 writes nothing; from 3 to 4 writes once.
            set
            {
                if (_unlockStarsNumber != value)
                {
                    _unlockStarsNumber = value;
                    GDEDataManager.SetInt(_key + "_" + unlockStarsNumberKey, _unlockStarsNumber);
                }
            }
        }

        public int forbiddenSkipLevelCount
        {
            get
            {
                return _forbiddenSkipLevelCount;
            }
            set
            {
                if (_forbiddenSkipLevelCount != value)
                {
                    _forbiddenSkipLevelCount = value;
                    GDEDataManager.SetInt(_key + "_" + forbiddenSkipLevelCountKey, _forbiddenSkipLevelCount);
                }
            }
        }

        public float gameOil
        {
            get
            {
                return _gameOil;
            }
            // Floats also compare exactly, so any difference, however small, triggers a save.
            // Assigning the same value every frame writes nothing.
            set
            {
                if (_gameOil != value)
                {
                    _gameOil = value;
                    GDEDataManager.SetFloat(_key + "_" + gameOilKey, _gameOil);
                }
            }
        }

        public float MaxOil
        {
            get
            {
                return _MaxOil;
            }
            set
            {
                if (_MaxOil != value)
                {
                    _MaxOil = value;
                    GDEDataManager.SetFloat(_key + "_" + MaxOilKey, _MaxOil);
                }
            }
        }

        public float oilAddTime
        {
            get
            {
                return _oilAddTime;
            }
            set
            {
                if (_oilAddTime != value)
                {
                    _oilAddTime = value;
                    GDEDataManager.SetFloat(_key + "_" + oilAddTimeKey, _oilAddTime);
                }
            }
        }

        public float oilUseEmptyTime
        {
            get
            {
                return _oilUseEmptyTime;
            }
            set
            {
                if (_oilUseEmptyTime != value)
                {
                    _oilUseEmptyTime = value;
                    GDEDataManager.SetFloat(_key + "_" + oilUseEmptyTimeKey, _oilUseEmptyTime);
                }
            }
        }

        public int gamePP
        {
            get
            {
                return _gamePP;
            }
            set
            {
                if (_gamePP != value)
                {
                    _gamePP = value;
                    GDEDataManager.SetInt(_key + "_" + gamePPKey, _gamePP);
                }
            }
        }

        public int maxPP
        {
            get
            {
                return _maxPP;
            }
            set
            {
                if (_maxPP != value)
                {
                    _maxPP = value;
                    GDEDataManager.SetInt(_key + "_" + maxPPKey, _maxPP);
                }
            }
        }

        /// <summary>
        /// With no dictionary, only saved values are read, and each falls back to what the field
        /// already holds.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            // Dictionary keys are the bare field names, unlike the prefixed keys used for saved
            // data.
            dict.TryGetInt(moneyKey, out _money);
            dict.TryGetString(nowcarKey, out _nowcar);
            dict.TryGetInt(nowlevelKey, out _nowlevel);
            dict.TryGetString(nowsceneKey, out _nowscene);
            dict.TryGetInt(unlockStarsNumberKey, out _unlockStarsNumber);
            dict.TryGetInt(forbiddenSkipLevelCountKey, out _forbiddenSkipLevelCount);
            dict.TryGetFloat(gameOilKey, out _gameOil);
            dict.TryGetFloat(MaxOilKey, out _MaxOil);
            dict.TryGetFloat(oilAddTimeKey, out _oilAddTime);
            dict.TryGetFloat(oilUseEmptyTimeKey, out _oilUseEmptyTime);
            dict.TryGetInt(gamePPKey, out _gamePP);
            dict.TryGetInt(maxPPKey, out _maxPP);
            // This call must come after the dictionary reads so that saved values override them.
            // For example, dictionary money 100 and saved money 250 give money 250; with nothing
            // saved, money stays 100.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            // The key is set before any saved key is built, so each read below uses this record's
            // prefix.
            _key = dataKey;
            _money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
            _nowcar = GDEDataManager.GetString(_key + "_" + nowcarKey, _nowcar);
            _nowlevel = GDEDataManager.GetInt(_key + "_" + nowlevelKey, _nowlevel);
            _nowscene = GDEDataManager.GetString(_key + "_" + nowsceneKey, _nowscene);
            _unlockStarsNumber = GDEDataManager.GetInt(_key + "_" + unlockStarsNumberKey, _unlockStarsNumber);
            _forbiddenSkipLevelCount = GDEDataManager.GetInt(_key + "_" + forbiddenSkipLevelCountKey, _forbiddenSkipLevelCount);
            _gameOil = GDEDataManager.GetFloat(_key + "_" + gameOilKey, _gameOil);
            _MaxOil = GDEDataManager.GetFloat(_key + "_" + MaxOilKey, _MaxOil);
            _oilAddTime = GDEDataManager.GetFloat(_key + "_" + oilAddTimeKey, _oilAddTime);
            _oilUseEmptyTime = GDEDataManager.GetFloat(_key + "_" + oilUseEmptyTimeKey, _oilUseEmptyTime);
            _gamePP = GDEDataManager.GetInt(_key + "_" + gamePPKey, _gamePP);
            _maxPP = GDEDataManager.GetInt(_key + "_" + maxPPKey, _maxPP);
        }
    }
}
