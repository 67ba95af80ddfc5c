/*
 * Holds one scene record and keeps it in step with saved data. Values come first from the record's
 * dictionary and are then replaced by anything saved under the record's key. Each later change
 * through a property is saved at once, but only when the new value differs from the held one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// One map: whether it is unlocked and the offer that unlocks it.
    /// </summary>
    [System.SerializableAttribute]
    public class GDESceneData :
        IGDEData,
        IGDEPropertyIsunlcok,
        IGDEPropertyUnLockItem
    {
        [UnityEngine.SerializeField]
        private bool _isunlcok;

        [UnityEngine.SerializeField]
        private GDEUnLockItemData _unLockItem;

        /// <summary>
        /// These are the field suffixes of the saved keys: for a record keyed "A", the flag is
        /// saved as "A_isunlcok". Renaming one leaves values saved under the old name unread.
        /// </summary>
        static string isunlcokKey = "isunlcok";
        static string unLockItemKey = "unLockItem";

        public GDESceneData()
        {
            _key = string.Empty;
        }

        public GDESceneData(string key)
        {
            _key = key;
        }

        public bool isunlcok
        {
            get
            {
                return _isunlcok;
            }
            set
            {
                if (_isunlcok != value)
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
                }
            }
        }

        public GDEUnLockItemData unLockItem
        {
            get
            {
                return _unLockItem;
            }
            set
            {
                if (_unLockItem != value)
                {
                    _unLockItem = value;
                    GDEDataManager.SetCustom(_key + "_" + unLockItemKey, _unLockItem);
                }
            }
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            dict.TryGetBool(isunlcokKey, out _isunlcok);
            string unLockItem_Key;
            dict.TryGetString(unLockItemKey, out unLockItem_Key);
            // The dictionary holds only the linked record's key as a string, and the record itself
            // is looked up in DataDictionary.
            GDEDataManager.DataDictionary.TryGetCustom(unLockItem_Key, out _unLockItem);
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // Saved values win over the dictionary's, which are passed as the fallback when
            // nothing was saved.
            _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
            _unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
        }
    }
}
