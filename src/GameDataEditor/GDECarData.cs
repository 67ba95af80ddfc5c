using System.Collections.Generic;
using UnityEngine;
using System;


namespace GameDataEditor
{
    /// <summary>
    /// Saved record for one car. Each scalar field is stored in GDEDataManager under
    /// "&lt;_key&gt;_&lt;fieldName&gt;", so a car keyed "car1" saves its level under
    /// "car1_nowLevel". Renaming a key string below orphans every value already saved under the old
    /// name.
    /// </summary>
    [System.SerializableAttribute]
    public class GDECarData :
        IGDEData,
        IGDEPropertyAddhandle,
        IGDEPropertyAddspeed,
        IGDEPropertyCurrent_master,
        IGDEPropertyHandle,
        IGDEPropertyIsunlcok,
        IGDEPropertyMaxLevel,
        IGDEPropertyNowLevel,
        IGDEPropertyNowpaint,
        IGDEPropertyNowwheel,
        IGDEPropertySpeed,
        IGDEPropertyTemp_master,
        IGDEPropertyTemppaint,
        IGDEPropertyTempwheel,
        IGDEPropertyToshow,
        IGDEPropertyUnLockItem,
        IGDEPropertyUpDateMoney
    {
        /// <summary>
        /// Property _isunlcok variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private bool _isunlcok;

        /// <summary>
        /// Property _upDateMoney variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private int _upDateMoney;

        /// <summary>
        /// Property _nowLevel variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private int _nowLevel;

        /// <summary>
        /// Property _maxLevel variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private int _maxLevel;

        /// <summary>
        /// Property _speed variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private float _speed;

        /// <summary>
        /// Property _handle variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private float _handle;

        /// <summary>
        /// Property _addspeed variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private float _addspeed;

        /// <summary>
        /// Property _addhandle variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private float _addhandle;

        /// <summary>
        /// Property _toshow variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private string _toshow;

        /// <summary>
        /// Property _unLockItem variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private GDEUnLockItemData _unLockItem;

        /// <summary>
        /// Property _nowpaint variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private GDEItemData _nowpaint;

        /// <summary>
        /// Property _temppaint variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private GDEItemData _temppaint;

        /// <summary>
        /// Property _nowwheel variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private GDEItemData _nowwheel;

        /// <summary>
        /// Property _tempwheel variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private GDEItemData _tempwheel;

        /// <summary>
        /// Property _current_master variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private GDETrashmasterData _current_master;

        /// <summary>
        /// Property _temp_master variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private GDETrashmasterData _temp_master;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public GDECarData()
        {
            // An empty key makes every saved name start with "_", so records built with this
            // constructor share saved names until LoadFromDict or LoadFromSavedData assigns a real
            // key.
            _key = string.Empty;
        }

        /// <summary>
        /// The key is stored but nothing is loaded here; fields keep their type defaults until
        /// LoadFromDict or LoadFromSavedData runs.
        /// </summary>
        public GDECarData(string key)
        {
            _key = key;
        }

        #region Key Variable Names
        /// <summary>
        /// isunlcok variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string isunlcokKey = "isunlcok";

        /// <summary>
        /// upDateMoney variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string upDateMoneyKey = "upDateMoney";

        /// <summary>
        /// nowLevel variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string nowLevelKey = "nowLevel";

        /// <summary>
        /// maxLevel variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string maxLevelKey = "maxLevel";

        /// <summary>
        /// speed variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string speedKey = "speed";

        /// <summary>
        /// handle variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string handleKey = "handle";

        /// <summary>
        /// addspeed variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string addspeedKey = "addspeed";

        /// <summary>
        /// addhandle variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string addhandleKey = "addhandle";

        /// <summary>
        /// toshow variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string toshowKey = "toshow";

        /// <summary>
        /// unLockItem variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string unLockItemKey = "unLockItem";

        /// <summary>
        /// nowpaint variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string nowpaintKey = "nowpaint";

        /// <summary>
        /// temppaint variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string temppaintKey = "temppaint";

        /// <summary>
        /// nowwheel variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string nowwheelKey = "nowwheel";

        /// <summary>
        /// tempwheel variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string tempwheelKey = "tempwheel";

        /// <summary>
        /// current_master variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string current_masterKey = "current_master";

        /// <summary>
        /// temp_master variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string temp_masterKey = "temp_master";

        /// <summary>
        /// paint_list variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string paint_listKey = "paint_list";

        /// <summary>
        /// wheel_list variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string wheel_listKey = "wheel_list";

        /// <summary>
        /// trashmaster_list variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string trashmaster_listKey = "trashmaster_list";
        #endregion //Key Variable Names

        #region Public Variables
        /// <summary>
        /// Returns the _isunlcok value associated with this node.
        /// </summary>
        public bool isunlcok
        {
            get
            {
                return _isunlcok;
            }
            set
            {
                // The value is written to GDEDataManager only when it differs from the cached
                // field, so assigning the same value again never triggers a save.
                if (_isunlcok != value)
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
                }
            }
        }

        /// <summary>
        /// Returns the _upDateMoney value associated with this node.
        /// </summary>
        public int upDateMoney
        {
            get
            {
                return _upDateMoney;
            }
            set
            {
                if (_upDateMoney != value)
                {
                    _upDateMoney = value;
                    // Every setter follows this pattern: update the field first, then save under
                    // "<_key>_<field>". Writing to the private field directly skips the save.
                    GDEDataManager.SetInt(_key + "_" + upDateMoneyKey, _upDateMoney);
                }
            }
        }

        /// <summary>
        /// Returns the _nowLevel value associated with this node.
        /// </summary>
        public int nowLevel
        {
            get
            {
                return _nowLevel;
            }
            set
            {
                if (_nowLevel != value)
                {
                    _nowLevel = value;
                    GDEDataManager.SetInt(_key + "_" + nowLevelKey, _nowLevel);
                }
            }
        }

        /// <summary>
        /// Returns the _maxLevel value associated with this node.
        /// </summary>
        public int maxLevel
        {
            get
            {
                return _maxLevel;
            }
            set
            {
                if (_maxLevel != value)
                {
                    _maxLevel = value;
                    GDEDataManager.SetInt(_key + "_" + maxLevelKey, _maxLevel);
                }
            }
        }

        /// <summary>
        /// Returns the _speed value associated with this node.
        /// </summary>
        public float speed
        {
            get
            {
                return _speed;
            }
            set
            {
                // Float comparison is exact, so a value that differs only by rounding still counts
                // as a change and is saved.
                if (_speed != value)
                {
                    _speed = value;
                    GDEDataManager.SetFloat(_key + "_" + speedKey, _speed);
                }
            }
        }

        /// <summary>
        /// Returns the _handle value associated with this node.
        /// </summary>
        public float handle
        {
            get
            {
                return _handle;
            }
            set
            {
                if (_handle != value)
                {
                    _handle = value;
                    GDEDataManager.SetFloat(_key + "_" + handleKey, _handle);
                }
            }
        }

        /// <summary>
        /// Returns the _addspeed value associated with this node.
        /// </summary>
        public float addspeed
        {
            get
            {
                return _addspeed;
            }
            set
            {
                if (_addspeed != value)
                {
                    _addspeed = value;
                    GDEDataManager.SetFloat(_key + "_" + addspeedKey, _addspeed);
                }
            }
        }

        /// <summary>
        /// Returns the _addhandle value associated with this node.
        /// </summary>
        public float addhandle
        {
            get
            {
                return _addhandle;
            }
            set
            {
                if (_addhandle != value)
                {
                    _addhandle = value;
                    GDEDataManager.SetFloat(_key + "_" + addhandleKey, _addhandle);
                }
            }
        }

        /// <summary>
        /// Returns the _toshow value associated with this node.
        /// </summary>
        public string toshow
        {
            get
            {
                return _toshow;
            }
            set
            {
                // String inequality compares contents, so reassigning an equal string is not saved
                // again; changing between null and a value is saved.
                if (_toshow != value)
                {
                    _toshow = value;
                    GDEDataManager.SetString(_key + "_" + toshowKey, _toshow);
                }
            }
        }

        /// <summary>
        /// Returns the _unLockItem value associated with this node.
        /// </summary>
        public GDEUnLockItemData unLockItem
        {
            get
            {
                return _unLockItem;
            }
            set
            {
                // The comparison here is between references, so changing a property inside the
                // same GDEUnLockItemData object does not save anything through this setter.
                if (_unLockItem != value)
                {
                    _unLockItem = value;
                    GDEDataManager.SetCustom(_key + "_" + unLockItemKey, _unLockItem);
                }
            }
        }

        /// <summary>
        /// Returns the _nowpaint value associated with this node.
        /// </summary>
        public GDEItemData nowpaint
        {
            get
            {
                return _nowpaint;
            }
            set
            {
                if (_nowpaint != value)
                {
                    _nowpaint = value;
                    // SetCustom is given the whole referenced item; what it keeps (a reference key
                    // or a copy) is decided inside GDEDataManager.
                    GDEDataManager.SetCustom(_key + "_" + nowpaintKey, _nowpaint);
                }
            }
        }

        /// <summary>
        /// Returns the _temppaint value associated with this node.
        /// </summary>
        public GDEItemData temppaint
        {
            get
            {
                return _temppaint;
            }
            set
            {
                if (_temppaint != value)
                {
                    _temppaint = value;
                    GDEDataManager.SetCustom(_key + "_" + temppaintKey, _temppaint);
                }
            }
        }

        /// <summary>
        /// Returns the _nowwheel value associated with this node.
        /// </summary>
        public GDEItemData nowwheel
        {
            get
            {
                return _nowwheel;
            }
            set
            {
                if (_nowwheel != value)
                {
                    _nowwheel = value;
                    GDEDataManager.SetCustom(_key + "_" + nowwheelKey, _nowwheel);
                }
            }
        }

        /// <summary>
        /// Returns the _tempwheel value associated with this node.
        /// </summary>
        public GDEItemData tempwheel
        {
            get
            {
                return _tempwheel;
            }
            set
            {
                if (_tempwheel != value)
                {
                    _tempwheel = value;
                    GDEDataManager.SetCustom(_key + "_" + tempwheelKey, _tempwheel);
                }
            }
        }

        /// <summary>
        /// Returns the _current_master value associated with this node.
        /// </summary>
        public GDETrashmasterData current_master
        {
            get
            {
                return _current_master;
            }
            set
            {
                if (_current_master != value)
                {
                    _current_master = value;
                    GDEDataManager.SetCustom(_key + "_" + current_masterKey, _current_master);
                }
            }
        }

        /// <summary>
        /// Returns the _temp_master value associated with this node.
        /// </summary>
        public GDETrashmasterData temp_master
        {
            get
            {
                return _temp_master;
            }
            set
            {
                if (_temp_master != value)
                {
                    _temp_master = value;
                    GDEDataManager.SetCustom(_key + "_" + temp_masterKey, _temp_master);
                }
            }
        }

        /// <summary>
        /// Returns the paint_list value associated with this object.
        /// </summary>
        public List<GDEItemData> paint_list;

        /// <summary>
        /// Returns the wheel_list value associated with this object.
        /// </summary>
        public List<GDEItemData> wheel_list;

        /// <summary>
        /// Returns the trashmaster_list value associated with this object.
        /// </summary>
        public List<GDETrashmasterData> trashmaster_list;

        /// <summary>
        /// Refreshes the paint_list in GDEDataManger with the current values.
        /// </summary>
        public void Set_paint_list()
        {
            // Call this after changing paint_list; until then, saved data keeps the old list.
            GDEDataManager.SetCustomList(_key + "_" + paint_listKey, paint_list);
        }

        /// <summary>
        /// Refreshes the wheel_list in GDEDataManger with the current values.
        /// </summary>
        public void Set_wheel_list()
        {
            GDEDataManager.SetCustomList(_key + "_" + wheel_listKey, wheel_list);
        }

        /// <summary>
        /// Refreshes the trashmaster_list in GDEDataManger with the current values.
        /// </summary>
        public void Set_trashmaster_list()
        {
            GDEDataManager.SetCustomList(_key + "_" + trashmaster_listKey, trashmaster_list);
        }
        #endregion //Public Variables

        #region Initialization
        /// <summary>
        /// Will attempt to load values from the passed in dictionary.  If no dictionary is passed in
        /// then values will be loaded from the GDEDataManager.
        /// </summary>
        /// <param name="dataKey">Key.</param>
        /// <param name="dict">Dictionary.</param>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            // The key is assigned before the null check so that both paths save and read under the
            // same name.
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            // Values from dict are only starting defaults. The LoadFromSavedData call at the end
            // overwrites any field that has a saved value.
            dict.TryGetBool(isunlcokKey, out _isunlcok);
            dict.TryGetInt(upDateMoneyKey, out _upDateMoney);
            dict.TryGetInt(nowLevelKey, out _nowLevel);
            dict.TryGetInt(maxLevelKey, out _maxLevel);
            dict.TryGetFloat(speedKey, out _speed);
            dict.TryGetFloat(handleKey, out _handle);
            dict.TryGetFloat(addspeedKey, out _addspeed);
            dict.TryGetFloat(addhandleKey, out _addhandle);
            dict.TryGetString(toshowKey, out _toshow);

            // Custom fields are stored in dict as the key of another record. That key is resolved
            // through GDEDataManager.DataDictionary to get the object. If the key is missing or
            // unknown, the field ends up whatever TryGetCustom leaves in its out value.
            string unLockItem_Key;
            dict.TryGetString(unLockItemKey, out unLockItem_Key);
            GDEDataManager.DataDictionary.TryGetCustom(unLockItem_Key, out _unLockItem);

            string nowpaint_Key;
            dict.TryGetString(nowpaintKey, out nowpaint_Key);
            GDEDataManager.DataDictionary.TryGetCustom(nowpaint_Key, out _nowpaint);

            string temppaint_Key;
            dict.TryGetString(temppaintKey, out temppaint_Key);
            GDEDataManager.DataDictionary.TryGetCustom(temppaint_Key, out _temppaint);

            string nowwheel_Key;
            dict.TryGetString(nowwheelKey, out nowwheel_Key);
            GDEDataManager.DataDictionary.TryGetCustom(nowwheel_Key, out _nowwheel);

            string tempwheel_Key;
            dict.TryGetString(tempwheelKey, out tempwheel_Key);
            GDEDataManager.DataDictionary.TryGetCustom(tempwheel_Key, out _tempwheel);

            string current_master_Key;
            dict.TryGetString(current_masterKey, out current_master_Key);
            GDEDataManager.DataDictionary.TryGetCustom(current_master_Key, out _current_master);

            string temp_master_Key;
            dict.TryGetString(temp_masterKey, out temp_master_Key);
            GDEDataManager.DataDictionary.TryGetCustom(temp_master_Key, out _temp_master);

            // Lists are read straight from dict, not through a key lookup like the single custom
            // fields above.
            dict.TryGetCustomList(paint_listKey, out paint_list);

            dict.TryGetCustomList(wheel_listKey, out wheel_list);

            dict.TryGetCustomList(trashmaster_listKey, out trashmaster_list);

            // Must stay last: saved values take precedence over the values just read from dict.
            LoadFromSavedData(dataKey);
        }

        /// <summary>
        /// Gets the current saved values from GDEDataManager.  Generally you should choose LoadFromDict.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            // Each read passes the current field as the fallback, so a field with no saved value
            // keeps whatever LoadFromDict or a previous load put there.
            _key = dataKey;
            _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
            _upDateMoney = GDEDataManager.GetInt(_key + "_" + upDateMoneyKey, _upDateMoney);
            _nowLevel = GDEDataManager.GetInt(_key + "_" + nowLevelKey, _nowLevel);
            _maxLevel = GDEDataManager.GetInt(_key + "_" + maxLevelKey, _maxLevel);
            _speed = GDEDataManager.GetFloat(_key + "_" + speedKey, _speed);
            _handle = GDEDataManager.GetFloat(_key + "_" + handleKey, _handle);
            _addspeed = GDEDataManager.GetFloat(_key + "_" + addspeedKey, _addspeed);
            _addhandle = GDEDataManager.GetFloat(_key + "_" + addhandleKey, _addhandle);
            _toshow = GDEDataManager.GetString(_key + "_" + toshowKey, _toshow);
            _unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
            _nowpaint = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowpaintKey, _nowpaint);
            _temppaint = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + temppaintKey, _temppaint);
            _nowwheel = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowwheelKey, _nowwheel);
            _tempwheel = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + tempwheelKey, _tempwheel);
            _current_master = GDEDataManager.GetCustom<GDETrashmasterData>(_key + "_" + current_masterKey, _current_master);
            _temp_master = GDEDataManager.GetCustom<GDETrashmasterData>(_key + "_" + temp_masterKey, _temp_master);
            paint_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + paint_listKey, paint_list);
            wheel_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + wheel_listKey, wheel_list);
            trashmaster_list = GDEDataManager.GetCustomList<GDETrashmasterData>(_key + "_" + trashmaster_listKey, trashmaster_list);
        }
        #endregion //Initialization

        #region Resets to Defaults
        /// <summary>
        /// Resets isunlcok to it's default value.
        /// </summary>
        public void Reset_isunlcok()
        {
            // Order matters: clear the saved value first, then read the default back from the
            // record's own dict.
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // Only the cached field is refreshed. No setter runs, so nothing is saved again.
            dict.TryGetBool(isunlcokKey, out _isunlcok);
        }

        /// <summary>
        /// Resets upDateMoney to it's default value.
        /// </summary>
        public void Reset_upDateMoney()
        {
            GDEDataManager.ResetToDefault(_key, upDateMoneyKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(upDateMoneyKey, out _upDateMoney);
        }

        /// <summary>
        /// Resets nowLevel to it's default value.
        /// </summary>
        public void Reset_nowLevel()
        {
            GDEDataManager.ResetToDefault(_key, nowLevelKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(nowLevelKey, out _nowLevel);
        }

        /// <summary>
        /// Resets maxLevel to it's default value.
        /// </summary>
        public void Reset_maxLevel()
        {
            GDEDataManager.ResetToDefault(_key, maxLevelKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(maxLevelKey, out _maxLevel);
        }

        /// <summary>
        /// Resets speed to it's default value.
        /// </summary>
        public void Reset_speed()
        {
            GDEDataManager.ResetToDefault(_key, speedKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(speedKey, out _speed);
        }

        /// <summary>
        /// Resets handle to it's default value.
        /// </summary>
        public void Reset_handle()
        {
            GDEDataManager.ResetToDefault(_key, handleKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(handleKey, out _handle);
        }

        /// <summary>
        /// Resets addspeed to it's default value.
        /// </summary>
        public void Reset_addspeed()
        {
            GDEDataManager.ResetToDefault(_key, addspeedKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(addspeedKey, out _addspeed);
        }

        /// <summary>
        /// Resets addhandle to it's default value.
        /// </summary>
        public void Reset_addhandle()
        {
            GDEDataManager.ResetToDefault(_key, addhandleKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(addhandleKey, out _addhandle);
        }

        /// <summary>
        /// Resets toshow to it's default value.
        /// </summary>
        public void Reset_toshow()
        {
            GDEDataManager.ResetToDefault(_key, toshowKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(toshowKey, out _toshow);
        }

        /// <summary>
        /// Resets unLockItem to it's default value.
        /// </summary>
        public void Reset_unLockItem()
        {
            // Reset for a referenced item: clear the saved reference, resolve the default key
            // through DataDictionary, then let any saved value take precedence.
            GDEDataManager.ResetToDefault(_key, unLockItemKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);

            string targetKey;
            dict.TryGetString(unLockItemKey, out targetKey);
            GDEDataManager.DataDictionary.TryGetCustom(targetKey, out _unLockItem);
            // Assigned through the property, so a changed reference is saved again under this
            // car's key.
            unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
            // Also resets the referenced item's own fields. That item may be shared with other
            // records, so they see the reset too.
            unLockItem.ResetAll();
        }

        /// <summary>
        /// Resets nowpaint to it's default value.
        /// </summary>
        public void Reset_nowpaint()
        {
            GDEDataManager.ResetToDefault(_key, nowpaintKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);

            string targetKey;
            dict.TryGetString(nowpaintKey, out targetKey);
            GDEDataManager.DataDictionary.TryGetCustom(targetKey, out _nowpaint);
            nowpaint = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowpaintKey, _nowpaint);
            nowpaint.ResetAll();
        }

        /// <summary>
        /// Resets temppaint to it's default value.
        /// </summary>
        public void Reset_temppaint()
        {
            GDEDataManager.ResetToDefault(_key, temppaintKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);

            string targetKey;
            dict.TryGetString(temppaintKey, out targetKey);
            GDEDataManager.DataDictionary.TryGetCustom(targetKey, out _temppaint);
            temppaint = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + temppaintKey, _temppaint);
            temppaint.ResetAll();
        }

        /// <summary>
        /// Resets nowwheel to it's default value.
        /// </summary>
        public void Reset_nowwheel()
        {
            GDEDataManager.ResetToDefault(_key, nowwheelKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);

            string targetKey;
            dict.TryGetString(nowwheelKey, out targetKey);
            GDEDataManager.DataDictionary.TryGetCustom(targetKey, out _nowwheel);
            nowwheel = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowwheelKey, _nowwheel);
            nowwheel.ResetAll();
        }

        /// <summary>
        /// Resets tempwheel to it's default value.
        /// </summary>
        public void Reset_tempwheel()
        {
            GDEDataManager.ResetToDefault(_key, tempwheelKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);

            string targetKey;
            dict.TryGetString(tempwheelKey, out targetKey);
            GDEDataManager.DataDictionary.TryGetCustom(targetKey, out _tempwheel);
            tempwheel = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + tempwheelKey, _tempwheel);
            tempwheel.ResetAll();
        }

        /// <summary>
        /// Resets current_master to it's default value.
        /// </summary>
        public void Reset_current_master()
        {
            GDEDataManager.ResetToDefault(_key, current_masterKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);

            string targetKey;
            dict.TryGetString(current_masterKey, out targetKey);
            GDEDataManager.DataDictionary.TryGetCustom(targetKey, out _current_master);
            current_master = GDEDataManager.GetCustom<GDETrashmasterData>(_key + "_" + current_masterKey, _current_master);
            current_master.ResetAll();
        }

        /// <summary>
        /// Resets temp_master to it's default value.
        /// </summary>
        public void Reset_temp_master()
        {
            GDEDataManager.ResetToDefault(_key, temp_masterKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);

            string targetKey;
            dict.TryGetString(temp_masterKey, out targetKey);
            GDEDataManager.DataDictionary.TryGetCustom(targetKey, out _temp_master);
            temp_master = GDEDataManager.GetCustom<GDETrashmasterData>(_key + "_" + temp_masterKey, _temp_master);
            temp_master.ResetAll();
        }

        /// <summary>
        /// Resets paint_list to it's default value.
        /// </summary>
        public void Reset_paint_list()
        {
            GDEDataManager.ResetToDefault(_key, paint_listKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);

            // The default list comes from dict first; then GetCustomList replaces it with any
            // saved list, using the dict list as the fallback.
            dict.TryGetCustomList(paint_listKey, out paint_list);
            paint_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + paint_listKey, paint_list);
            // Resets every element's own saved fields as well. Elements can also be referenced
            // elsewhere, so those references see the reset too.
            paint_list.ForEach(x => x.ResetAll());
        }

        /// <summary>
        /// Resets wheel_list to it's default value.
        /// </summary>
        public void Reset_wheel_list()
        {
            GDEDataManager.ResetToDefault(_key, wheel_listKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);

            dict.TryGetCustomList(wheel_listKey, out wheel_list);
            wheel_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + wheel_listKey, wheel_list);
            wheel_list.ForEach(x => x.ResetAll());
        }

        /// <summary>
        /// Resets trashmaster_list to it's default value.
        /// </summary>
        public void Reset_trashmaster_list()
        {
            GDEDataManager.ResetToDefault(_key, trashmaster_listKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);

            dict.TryGetCustomList(trashmaster_listKey, out trashmaster_list);
            trashmaster_list = GDEDataManager.GetCustomList<GDETrashmasterData>(_key + "_" + trashmaster_listKey, trashmaster_list);
            trashmaster_list.ForEach(x => x.ResetAll());
        }

        /// <summary>
        /// Resets every field to its default value. Saves all the variables in GDEDataManager and
        /// reloads all the variables.
        /// </summary>
        public void ResetAll()
        {
            // Clears every saved field first, so the Reset_ calls and LoadFromDict below read
            // defaults rather than old saved values.
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            GDEDataManager.ResetToDefault(_key, unLockItemKey);
            GDEDataManager.ResetToDefault(_key, nowpaintKey);
            GDEDataManager.ResetToDefault(_key, temppaintKey);
            GDEDataManager.ResetToDefault(_key, upDateMoneyKey);
            GDEDataManager.ResetToDefault(_key, nowLevelKey);
            GDEDataManager.ResetToDefault(_key, maxLevelKey);
            GDEDataManager.ResetToDefault(_key, speedKey);
            GDEDataManager.ResetToDefault(_key, handleKey);
            GDEDataManager.ResetToDefault(_key, addspeedKey);
            GDEDataManager.ResetToDefault(_key, addhandleKey);
            GDEDataManager.ResetToDefault(_key, nowwheelKey);
            GDEDataManager.ResetToDefault(_key, tempwheelKey);
            GDEDataManager.ResetToDefault(_key, toshowKey);
            GDEDataManager.ResetToDefault(_key, paint_listKey);
            GDEDataManager.ResetToDefault(_key, wheel_listKey);
            GDEDataManager.ResetToDefault(_key, current_masterKey);
            GDEDataManager.ResetToDefault(_key, temp_masterKey);
            GDEDataManager.ResetToDefault(_key, trashmaster_listKey);
            // The custom and list fields need more than ResetToDefault: they must resolve their
            // default referenced objects and reset those objects' own fields as well.
            Reset_unLockItem();
            Reset_nowpaint();
            Reset_temppaint();
            Reset_nowwheel();
            Reset_tempwheel();
            Reset_current_master();
            Reset_temp_master();
            Reset_paint_list();
            Reset_wheel_list();
            Reset_trashmaster_list();
            #endregion //Resets to Defaults

            // Reloads all fields, scalars included, from the record's default dict. Because the
            // saved values were cleared above, LoadFromDict's final saved-data pass cannot bring
            // them back.
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}
