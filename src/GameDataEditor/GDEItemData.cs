using System.Collections.Generic;
using UnityEngine;
using System;


namespace GameDataEditor
{
    /// <summary>
    /// Saved record for one cosmetic item (paint, wheel and similar). Like GDECarData, it stores
    /// each field under "&lt;_key&gt;_&lt;fieldName&gt;" in GDEDataManager.
    /// </summary>
    [System.SerializableAttribute]
    public class GDEItemData :
        IGDEData,
        IGDEPropertyIcon,
        IGDEPropertyIsunlcok,
        IGDEPropertyPaintcolor,
        IGDEPropertyResouce,
        IGDEPropertyUnLockItem
    {
        /// <summary>
        /// Property _isunlcok variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private bool _isunlcok;

        /// <summary>
        /// Property _resouce variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private string _resouce;

        /// <summary>
        /// Property _icon variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private string _icon;

        /// <summary>
        /// Property _paintcolor variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private Color _paintcolor;

        /// <summary>
        /// Property _unLockItem variable.
        /// </summary>
        [UnityEngine.SerializeField]
        private GDEUnLockItemData _unLockItem;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public GDEItemData()
        {
            // Until a load assigns a real key, saved names begin with "_" and collide across items
            // built with this constructor.
            _key = string.Empty;
        }

        public GDEItemData(string key)
        {
            _key = key;
        }

        #region Key Variable Names
        /// <summary>
        /// isunlcok variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string isunlcokKey = "isunlcok";

        /// <summary>
        /// resouce variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string resouceKey = "resouce";

        /// <summary>
        /// icon variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string iconKey = "icon";

        /// <summary>
        /// paintcolor variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string paintcolorKey = "paintcolor";

        /// <summary>
        /// unLockItem variable name, used when setting the value in the dictionary of GDEDataManager.cs.
        /// </summary>
        static string unLockItemKey = "unLockItem";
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
                // The value is saved only when it actually changes; repeating the same assignment
                // does nothing.
                if (_isunlcok != value)
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
                }
            }
        }

        /// <summary>
        /// Returns the _resouce value associated with this node.
        /// </summary>
        public string resouce
        {
            get
            {
                return _resouce;
            }
            set
            {
                if (_resouce != value)
                {
                    _resouce = value;
                    GDEDataManager.SetString(_key + "_" + resouceKey, _resouce);
                }
            }
        }

        /// <summary>
        /// Returns the _icon value associated with this node.
        /// </summary>
        public string icon
        {
            get
            {
                return _icon;
            }
            set
            {
                if (_icon != value)
                {
                    _icon = value;
                    GDEDataManager.SetString(_key + "_" + iconKey, _icon);
                }
            }
        }

        /// <summary>
        /// Returns the _paintcolor value associated with this node.
        /// </summary>
        public Color paintcolor
        {
            get
            {
                return _paintcolor;
            }
            set
            {
                // Color equality is approximate in Unity, so a very small color change may not
                // count as a change and is not saved.
                if (_paintcolor != value)
                {
                    _paintcolor = value;
                    GDEDataManager.SetColor(_key + "_" + paintcolorKey, _paintcolor);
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
                // Compares references only. Edits made inside the same GDEUnLockItemData object
                // are not saved by this setter.
                if (_unLockItem != value)
                {
                    _unLockItem = value;
                    GDEDataManager.SetCustom(_key + "_" + unLockItemKey, _unLockItem);
                }
            }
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
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            // These dict values are starting defaults; the LoadFromSavedData call below overrides
            // them with any saved values.
            dict.TryGetBool(isunlcokKey, out _isunlcok);
            dict.TryGetString(resouceKey, out _resouce);
            dict.TryGetString(iconKey, out _icon);
            dict.TryGetColor(paintcolorKey, out _paintcolor);

            // The unlock item is stored by key and resolved through DataDictionary, so the object
            // you get is the shared instance registered under that key.
            string unLockItem_Key;
            dict.TryGetString(unLockItemKey, out unLockItem_Key);
            GDEDataManager.DataDictionary.TryGetCustom(unLockItem_Key, out _unLockItem);

            LoadFromSavedData(dataKey);
        }

        /// <summary>
        /// Gets the current saved values from GDEDataManager.  Generally you should choose LoadFromDict.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            // Current field values act as fallbacks, so fields with nothing saved keep what
            // LoadFromDict set.
            _key = dataKey;
            _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
            _resouce = GDEDataManager.GetString(_key + "_" + resouceKey, _resouce);
            _icon = GDEDataManager.GetString(_key + "_" + iconKey, _icon);
            _paintcolor = GDEDataManager.GetColor(_key + "_" + paintcolorKey, _paintcolor);
            _unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
        }
        #endregion //Initialization

        #region Resets to Defaults
        /// <summary>
        /// Resets isunlcok to it's default value.
        /// </summary>
        public void Reset_isunlcok()
        {
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetBool(isunlcokKey, out _isunlcok);
        }

        /// <summary>
        /// Resets resouce to it's default value.
        /// </summary>
        public void Reset_resouce()
        {
            GDEDataManager.ResetToDefault(_key, resouceKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(resouceKey, out _resouce);
        }

        /// <summary>
        /// Resets icon to it's default value.
        /// </summary>
        public void Reset_icon()
        {
            GDEDataManager.ResetToDefault(_key, iconKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(iconKey, out _icon);
        }

        /// <summary>
        /// Resets paintcolor to it's default value.
        /// </summary>
        public void Reset_paintcolor()
        {
            GDEDataManager.ResetToDefault(_key, paintcolorKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetColor(paintcolorKey, out _paintcolor);
        }

        /// <summary>
        /// Resets unLockItem to it's default value.
        /// </summary>
        public void Reset_unLockItem()
        {
            // Clears the saved reference, restores the default target, saves it back through the
            // property, then resets that target's own fields.
            GDEDataManager.ResetToDefault(_key, unLockItemKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);

            string targetKey;
            dict.TryGetString(unLockItemKey, out targetKey);
            GDEDataManager.DataDictionary.TryGetCustom(targetKey, out _unLockItem);
            unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
            // The unlock item may be shared, so every holder of the same instance sees this reset.
            if (unLockItem != null)
            {
                unLockItem.ResetAll();
            }
        }

        /// <summary>
        /// Resets every field to its default value. Saves all the variables in GDEDataManager and
        /// reloads all the variables.
        /// </summary>
        public void ResetAll()
        {
            // Clears all saved fields before the reload, so LoadFromDict reads defaults instead of
            // the previous saved values.
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            GDEDataManager.ResetToDefault(_key, unLockItemKey);
            GDEDataManager.ResetToDefault(_key, resouceKey);
            GDEDataManager.ResetToDefault(_key, iconKey);
            GDEDataManager.ResetToDefault(_key, paintcolorKey);
            // Only the reference field needs an explicit reset; the plain fields are restored by
            // the reload below.
            Reset_unLockItem();
            #endregion //Resets to Defaults

            // A final full reload brings every cached field back in line with the default record.
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}
