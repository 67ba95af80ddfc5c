/*
 * Defines three serializable record types whose properties mirror entries in a GDEDataManager
 * store. Each setter writes a changed value straight back under a composite key: _key, an
 * underscore, then the field's key string. LoadFromDict reads values from an entry's dictionary
 * and then calls LoadFromSavedData, so the saved per-key lookups receive those values as their
 * second argument; LoadFromSavedData alone skips the dictionary. Reference fields are kept in the
 * dictionary as the name of another entry and resolved through GDEDataManager.DataDictionary,
 * which links GDETrashmasterData to GDEUnLockItemData and GDEItemData, and GDEUnLockItemData to
 * GDEUnlockTypeData and GDEItemTypeData. The Reset_ methods and ResetAll restore defaults with
 * ResetToDefault, re-read the dictionary and cascade ResetAll into nested records, so _key must be
 * set before any of them run.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;


namespace GameDataEditor
{
	/// <summary>
	/// Holds one GDETrashmaster entry: scalar settings, a link to an unlock record, two item links
	/// and a list of items, all persisted through GDEDataManager under names prefixed by _key.
	/// </summary>
	[Serializable]
	public class GDETrashmasterData : IGDEData, 
	IGDEPropertyAddCapacity, 
	IGDEPropertyCapacityLevel, 
	IGDEPropertyFullCapacity, 
	IGDEPropertyIsunlcok, 
	IGDEPropertyMaxCapacityLevel, 
	IGDEPropertyNowpaint, 
	IGDEPropertyTemppaint, 
	IGDEPropertyToshow, 
	IGDEPropertyUnLockItem
	{
		/// <summary>
		/// Field key strings serve twice: as the lookup name inside the entry's dictionary and as
		/// the suffix of the saved key _key + "_" + name, so renaming one changes both lookups at
		/// once.
		/// </summary>
		private static string isunlcokKey = "isunlcok";
		private static string capacityLevelKey = "capacityLevel";
		private static string maxCapacityLevelKey = "maxCapacityLevel";
		private static string fullCapacityKey = "fullCapacity";
		private static string addCapacityKey = "addCapacity";
		private static string toshowKey = "toshow";
		private static string unLockItemKey = "unLockItem";
		private static string nowpaintKey = "nowpaint";
		private static string temppaintKey = "temppaint";
		private static string paint_listKey = "paint_list";
		
		/// <summary>
		/// Backing fields are filled directly by LoadFromDict, LoadFromSavedData and most Reset_
		/// methods, which bypass the setters, so those paths do not write values back.
		/// </summary>
		[SerializeField]
		private bool _isunlcok;
		
		[SerializeField]
		private int _capacityLevel;
		
		[SerializeField]
		private int _maxCapacityLevel;
		
		[SerializeField]
		private float _fullCapacity;
		
		[SerializeField]
		private float _addCapacity;
		
		[SerializeField]
		private string _toshow;
		
		[SerializeField]
		private GDEUnLockItemData _unLockItem;
		
		[SerializeField]
		private GDEItemData _nowpaint;
		
		[SerializeField]
		private GDEItemData _temppaint;
		
		/// <summary>
		/// Unlike the other members, paint_list is a plain public field with no change check:
		/// adding, removing or replacing items writes nothing until Set_paint_list is called.
		/// </summary>
		public List<GDEItemData> paint_list;
		public bool isunlcok
		{
			get
			{
				return _isunlcok;
			}
			set
			{
				// Writes only when the value differs, so setting isunlcok to true while it already
				// holds true makes no SetBool call.
				if(_isunlcok != value)
				{
					_isunlcok = value;
					// With _key "trash1" this stores under "trash1_isunlcok"; every setter in this
					// class follows the same pattern with its own key string.
					GDEDataManager.SetBool( _key + "_" + isunlcokKey, _isunlcok );
				}
			}
		}
		
		public int capacityLevel
		{
			get
			{
				return _capacityLevel;
			}
			set
			{
				if(_capacityLevel != value)
				{
					_capacityLevel = value;
					GDEDataManager.SetInt( _key + "_" + capacityLevelKey, _capacityLevel );
				}
			}
		}
		
		public int maxCapacityLevel
		{
			get
			{
				return _maxCapacityLevel;
			}
			set
			{
				if(_maxCapacityLevel != value)
				{
					_maxCapacityLevel = value;
					GDEDataManager.SetInt( _key + "_" + maxCapacityLevelKey, _maxCapacityLevel );
				}
			}
		}
		
		public float fullCapacity
		{
			get
			{
				return _fullCapacity;
			}
			set
			{
				if(_fullCapacity != value)
				{
					_fullCapacity = value;
					GDEDataManager.SetFloat( _key + "_" + fullCapacityKey, _fullCapacity );
				}
			}
		}
		
		public float addCapacity
		{
			get
			{
				return _addCapacity;
			}
			set
			{
				if(_addCapacity != value)
				{
					_addCapacity = value;
					GDEDataManager.SetFloat( _key + "_" + addCapacityKey, _addCapacity );
				}
			}
		}
		
		public string toshow
		{
			get
			{
				return _toshow;
			}
			set
			{
				if(_toshow != value)
				{
					_toshow = value;
					GDEDataManager.SetString( _key + "_" + toshowKey, _toshow );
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
				if(_unLockItem != value)
				{
					_unLockItem = value;
					GDEDataManager.SetCustom<GDEUnLockItemData>( _key + "_" + unLockItemKey, _unLockItem );
				}
			}
		}
		
		public GDEItemData nowpaint
		{
			get
			{
				return _nowpaint;
			}
			set
			{
				if(_nowpaint != value)
				{
					_nowpaint = value;
					GDEDataManager.SetCustom<GDEItemData>( _key + "_" + nowpaintKey, _nowpaint );
				}
			}
		}
		
		public GDEItemData temppaint
		{
			get
			{
				return _temppaint;
			}
			set
			{
				if(_temppaint != value)
				{
					_temppaint = value;
					GDEDataManager.SetCustom<GDEItemData>( _key + "_" + temppaintKey, _temppaint );
				}
			}
		}
		
		
        public void Set_paint_list()
        {
            // Saves the whole list under _key + "_paint_list"; call this after any change to
            // paint_list, since nothing else in this class writes it.
            GDEDataManager.SetCustomList<GDEItemData>( _key + "_" + paint_listKey, paint_list );
        }
		
		/// <summary>
		/// An empty key means values are saved under names like "_capacityLevel" until LoadFromDict or
		/// LoadFromSavedData sets the real key.
		/// </summary>
		public GDETrashmasterData()
		{
			_key = string.Empty;
		}
		
		/// <summary>
		/// The key is the entry's name in the data store and the prefix of every saved value for
		/// this object.
		/// </summary>
		public GDETrashmasterData( string key )
		{
			_key = key;
		}
		
		/// <summary>
		/// Sets _key first so the dictionary read and the saved-data read use the same entry name;
		/// a null dict skips straight to the saved-data read.
		/// </summary>
		public override void LoadFromDict(string dataKey, Dictionary<string,object> dict)
		{
			_key = dataKey;
			if(dict == null)
			{
				LoadFromSavedData( dataKey );
				return;
			}
			// The TryGet extensions write into the backing fields through out parameters, so no
			// setter and no save call runs while loading.
			dict.TryGetBool( isunlcokKey, out _isunlcok );
			dict.TryGetInt( capacityLevelKey, out _capacityLevel );
			dict.TryGetInt( maxCapacityLevelKey, out _maxCapacityLevel );
			dict.TryGetFloat( fullCapacityKey, out _fullCapacity );
			dict.TryGetFloat( addCapacityKey, out _addCapacity );
			dict.TryGetString( toshowKey, out _toshow );
			string s_unLockItem;
			// A reference is stored in the dictionary as another entry's name; that string is then
			// turned into a full object through GDEDataManager.DataDictionary.
			dict.TryGetString( unLockItemKey, out s_unLockItem );
			GDEDataManager.DataDictionary.TryGetCustom<GDEUnLockItemData>( s_unLockItem, out _unLockItem );
			string s_nowpaint;
			dict.TryGetString( nowpaintKey, out s_nowpaint );
			GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>( s_nowpaint, out _nowpaint );
			string s_temppaint;
			dict.TryGetString( temppaintKey, out s_temppaint );
			GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>( s_temppaint, out _temppaint );
			// The list is read directly from this entry's dictionary rather than resolved by name
			// like the single references.
			dict.TryGetCustomList<GDEItemData>(paint_listKey, out paint_list);
			// Runs last so the saved-data lookups get the dictionary values just read as their
			// fallback argument.
			LoadFromSavedData( dataKey );
		}
		
        /// <summary>
        /// Each GDEDataManager.Get call receives the current field as its second argument; called
        /// alone, those are whatever the object already held, such as values from an earlier
        /// LoadFromDict.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _isunlcok = GDEDataManager.GetBool( _key + "_" + isunlcokKey, _isunlcok );
            _capacityLevel = GDEDataManager.GetInt( _key + "_" + capacityLevelKey, _capacityLevel );
            _maxCapacityLevel = GDEDataManager.GetInt( _key + "_" + maxCapacityLevelKey, _maxCapacityLevel );
            _fullCapacity = GDEDataManager.GetFloat( _key + "_" + fullCapacityKey, _fullCapacity );
            _addCapacity = GDEDataManager.GetFloat( _key + "_" + addCapacityKey, _addCapacity );
            _toshow = GDEDataManager.GetString( _key + "_" + toshowKey, _toshow );
            _unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>( _key + "_" + unLockItemKey, _unLockItem );
            _nowpaint = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + nowpaintKey, _nowpaint );
            _temppaint = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + temppaintKey, _temppaint );
            // The list follows the same pattern as the single values, under _key + "_paint_list".
            paint_list = GDEDataManager.GetCustomList<GDEItemData>( _key + "_" + paint_listKey, paint_list );
        }
		
        /// <summary>
        /// Resets the stored value first, then reloads only this field from the entry's dictionary
        /// obtained by GDEDataManager.Get; the other fields keep their in-memory values.
        /// </summary>
        public void Reset_isunlcok()
        {
            GDEDataManager.ResetToDefault( _key, isunlcokKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            data.TryGetBool( isunlcokKey, out _isunlcok );
        }
		
        public void Reset_capacityLevel()
        {
            GDEDataManager.ResetToDefault( _key, capacityLevelKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            data.TryGetInt( capacityLevelKey, out _capacityLevel );
        }
		
        public void Reset_maxCapacityLevel()
        {
            GDEDataManager.ResetToDefault( _key, maxCapacityLevelKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            data.TryGetInt( maxCapacityLevelKey, out _maxCapacityLevel );
        }
		
        public void Reset_fullCapacity()
        {
            GDEDataManager.ResetToDefault( _key, fullCapacityKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            data.TryGetFloat( fullCapacityKey, out _fullCapacity );
        }
		
        public void Reset_addCapacity()
        {
            GDEDataManager.ResetToDefault( _key, addCapacityKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            data.TryGetFloat( addCapacityKey, out _addCapacity );
        }
		
        public void Reset_toshow()
        {
            GDEDataManager.ResetToDefault( _key, toshowKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            data.TryGetString( toshowKey, out _toshow );
        }
		
        /// <summary>
        /// A reference reset has three steps: resolve the entry named in the dictionary, pass it as
        /// fallback to GetCustom on the saved key, then assign the result.
        /// </summary>
        public void Reset_unLockItem()
        {
            GDEDataManager.ResetToDefault( _key, unLockItemKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            string s_unLockItem;
            data.TryGetString( unLockItemKey, out s_unLockItem );
            GDEDataManager.DataDictionary.TryGetCustom<GDEUnLockItemData>( s_unLockItem, out _unLockItem );
            // Assigning through the property rather than the field lets the setter's comparison
            // decide whether SetCustom writes the result back.
            unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>( _key + "_" + unLockItemKey, _unLockItem );
			    // Cascades into the nested record, so resetting unLockItem also resets its fields
			    // and, through its own ResetAll, its unlockType and itemType.
			    unLockItem.ResetAll();
        }
		
        public void Reset_nowpaint()
        {
            GDEDataManager.ResetToDefault( _key, nowpaintKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            string s_nowpaint;
            data.TryGetString( nowpaintKey, out s_nowpaint );
            GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>( s_nowpaint, out _nowpaint );
            nowpaint = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + nowpaintKey, _nowpaint );
			    nowpaint.ResetAll();
        }
		
        public void Reset_temppaint()
        {
            GDEDataManager.ResetToDefault( _key, temppaintKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            string s_temppaint;
            data.TryGetString( temppaintKey, out s_temppaint );
            GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>( s_temppaint, out _temppaint );
            temppaint = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + temppaintKey, _temppaint );
			    temppaint.ResetAll();
        }
        /// <summary>
        /// The list is read from the dictionary, passed as fallback to GetCustomList, and then
        /// every list item has ResetAll called, so one call resets the items as well.
        /// </summary>
        public void Reset_paint_list()
        {
            GDEDataManager.ResetToDefault( _key, paint_listKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            data.TryGetCustomList<GDEItemData>(paint_listKey, out paint_list);
            paint_list = GDEDataManager.GetCustomList<GDEItemData>( _key + "_" + paint_listKey, paint_list );
			paint_list.ForEach(x => { x.ResetAll(); });
        }
        /// <summary>
        /// Resets every stored key for this entry, runs the four nested-object resets, then reloads
        /// all fields through LoadFromDict.
        /// </summary>
        public void ResetAll()
        {
            // These ten calls cover all ten field keys; a new field needs a line here as well as
            // its own Reset_ method.
            GDEDataManager.ResetToDefault( _key, isunlcokKey );
            GDEDataManager.ResetToDefault( _key, unLockItemKey );
            GDEDataManager.ResetToDefault( _key, nowpaintKey );
            GDEDataManager.ResetToDefault( _key, temppaintKey );
            GDEDataManager.ResetToDefault( _key, toshowKey );
            GDEDataManager.ResetToDefault( _key, paint_listKey );
            GDEDataManager.ResetToDefault( _key, fullCapacityKey );
            GDEDataManager.ResetToDefault( _key, addCapacityKey );
            GDEDataManager.ResetToDefault( _key, capacityLevelKey );
            GDEDataManager.ResetToDefault( _key, maxCapacityLevelKey );
            // These calls repeat ResetToDefault for their own keys, but they are what carries the
            // reset into the referenced objects' ResetAll.
            Reset_unLockItem();
            Reset_nowpaint();
            Reset_temppaint();
            Reset_paint_list();
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            // Reloads every field, including those the nested resets already set, from the entry's
            // dictionary and then from saved data.
            LoadFromDict( _key, data );
        }
		
	}
	/// <summary>
	/// Same structure as GDETrashmasterData for an unlock record: six scalar values plus two
	/// references, unlockType and itemType, resolved by entry name.
	/// </summary>
	[Serializable]
	public class GDEUnLockItemData : IGDEData, 
	IGDEPropertyCoin, 
	IGDEPropertyFirstPurchaseListOrder, 
	IGDEPropertyIcon, 
	IGDEPropertyInfo, 
	IGDEPropertyItemType, 
	IGDEPropertyPurchaseId, 
	IGDEPropertyUnlockType, 
	IGDEPropertyUsd
	{
		private static string firstPurchaseListOrderKey = "firstPurchaseListOrder";
		private static string coinKey = "coin";
		private static string usdKey = "usd";
		private static string purchaseIdKey = "purchaseId";
		private static string iconKey = "icon";
		private static string infoKey = "info";
		private static string unlockTypeKey = "unlockType";
		private static string itemTypeKey = "itemType";
		
		[SerializeField]
		private int _firstPurchaseListOrder;
		
		[SerializeField]
		private int _coin;
		
		[SerializeField]
		private string _usd;
		
		[SerializeField]
		private string _purchaseId;
		
		[SerializeField]
		private string _icon;
		
		[SerializeField]
		private string _info;
		
		[SerializeField]
		private GDEUnlockTypeData _unlockType;
		
		[SerializeField]
		private GDEItemTypeData _itemType;
		
		/// <summary>
		/// Setters follow the same change-check-then-save pattern; with _key "item7", setting coin
		/// to 50 stores under "item7_coin".
		/// </summary>
		public int firstPurchaseListOrder
		{
			get
			{
				return _firstPurchaseListOrder;
			}
			set
			{
				if(_firstPurchaseListOrder != value)
				{
					_firstPurchaseListOrder = value;
					GDEDataManager.SetInt( _key + "_" + firstPurchaseListOrderKey, _firstPurchaseListOrder );
				}
			}
		}
		
		public int coin
		{
			get
			{
				return _coin;
			}
			set
			{
				if(_coin != value)
				{
					_coin = value;
					GDEDataManager.SetInt( _key + "_" + coinKey, _coin );
				}
			}
		}
		
		public string usd
		{
			get
			{
				return _usd;
			}
			set
			{
				if(_usd != value)
				{
					_usd = value;
					GDEDataManager.SetString( _key + "_" + usdKey, _usd );
				}
			}
		}
		
		public string purchaseId
		{
			get
			{
				return _purchaseId;
			}
			set
			{
				if(_purchaseId != value)
				{
					_purchaseId = value;
					GDEDataManager.SetString( _key + "_" + purchaseIdKey, _purchaseId );
				}
			}
		}
		
		public string icon
		{
			get
			{
				return _icon;
			}
			set
			{
				if(_icon != value)
				{
					_icon = value;
					GDEDataManager.SetString( _key + "_" + iconKey, _icon );
				}
			}
		}
		
		public string info
		{
			get
			{
				return _info;
			}
			set
			{
				if(_info != value)
				{
					_info = value;
					GDEDataManager.SetString( _key + "_" + infoKey, _info );
				}
			}
		}
		
		public GDEUnlockTypeData unlockType
		{
			get
			{
				return _unlockType;
			}
			set
			{
				if(_unlockType != value)
				{
					_unlockType = value;
					GDEDataManager.SetCustom<GDEUnlockTypeData>( _key + "_" + unlockTypeKey, _unlockType );
				}
			}
		}
		
		public GDEItemTypeData itemType
		{
			get
			{
				return _itemType;
			}
			set
			{
				if(_itemType != value)
				{
					_itemType = value;
					GDEDataManager.SetCustom<GDEItemTypeData>( _key + "_" + itemTypeKey, _itemType );
				}
			}
		}
		
		
		/// <summary>
		/// An empty key leaves saved names starting with "_" until a load call supplies the real
		/// key.
		/// </summary>
		public GDEUnLockItemData()
		{
			_key = string.Empty;
		}
		
		public GDEUnLockItemData( string key )
		{
			_key = key;
		}
		
		/// <summary>
		/// Same order as GDETrashmasterData: key first, then dictionary values, then references
		/// resolved through DataDictionary, then saved data.
		/// </summary>
		public override void LoadFromDict(string dataKey, Dictionary<string,object> dict)
		{
			_key = dataKey;
			if(dict == null)
			{
				LoadFromSavedData( dataKey );
				return;
			}
			dict.TryGetInt( firstPurchaseListOrderKey, out _firstPurchaseListOrder );
			dict.TryGetInt( coinKey, out _coin );
			dict.TryGetString( usdKey, out _usd );
			dict.TryGetString( purchaseIdKey, out _purchaseId );
			dict.TryGetString( iconKey, out _icon );
			dict.TryGetString( infoKey, out _info );
			string s_unlockType;
			dict.TryGetString( unlockTypeKey, out s_unlockType );
			// The unlock type is looked up by the entry name stored in this record's dictionary,
			// not built from that dictionary.
			GDEDataManager.DataDictionary.TryGetCustom<GDEUnlockTypeData>( s_unlockType, out _unlockType );
			string s_itemType;
			dict.TryGetString( itemTypeKey, out s_itemType );
			GDEDataManager.DataDictionary.TryGetCustom<GDEItemTypeData>( s_itemType, out _itemType );
			LoadFromSavedData( dataKey );
		}
		
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _firstPurchaseListOrder = GDEDataManager.GetInt( _key + "_" + firstPurchaseListOrderKey, _firstPurchaseListOrder );
            _coin = GDEDataManager.GetInt( _key + "_" + coinKey, _coin );
            _usd = GDEDataManager.GetString( _key + "_" + usdKey, _usd );
            _purchaseId = GDEDataManager.GetString( _key + "_" + purchaseIdKey, _purchaseId );
            _icon = GDEDataManager.GetString( _key + "_" + iconKey, _icon );
            _info = GDEDataManager.GetString( _key + "_" + infoKey, _info );
            // References get the same treatment as scalars, with the objects resolved by
            // LoadFromDict passed as the fallback.
            _unlockType = GDEDataManager.GetCustom<GDEUnlockTypeData>( _key + "_" + unlockTypeKey, _unlockType );
            _itemType = GDEDataManager.GetCustom<GDEItemTypeData>( _key + "_" + itemTypeKey, _itemType );
        }
		
        /// <summary>
        /// As with every scalar reset here, only this one field is refreshed; the rest of the
        /// object keeps its in-memory values.
        /// </summary>
        public void Reset_firstPurchaseListOrder()
        {
            GDEDataManager.ResetToDefault( _key, firstPurchaseListOrderKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            data.TryGetInt( firstPurchaseListOrderKey, out _firstPurchaseListOrder );
        }
		
        public void Reset_coin()
        {
            GDEDataManager.ResetToDefault( _key, coinKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            data.TryGetInt( coinKey, out _coin );
        }
		
        public void Reset_usd()
        {
            GDEDataManager.ResetToDefault( _key, usdKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            data.TryGetString( usdKey, out _usd );
        }
		
        public void Reset_purchaseId()
        {
            GDEDataManager.ResetToDefault( _key, purchaseIdKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            data.TryGetString( purchaseIdKey, out _purchaseId );
        }
		
        public void Reset_icon()
        {
            GDEDataManager.ResetToDefault( _key, iconKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            data.TryGetString( iconKey, out _icon );
        }
		
        public void Reset_info()
        {
            GDEDataManager.ResetToDefault( _key, infoKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            data.TryGetString( infoKey, out _info );
        }
		
        public void Reset_unlockType()
        {
            GDEDataManager.ResetToDefault( _key, unlockTypeKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            string s_unlockType;
            data.TryGetString( unlockTypeKey, out s_unlockType );
            GDEDataManager.DataDictionary.TryGetCustom<GDEUnlockTypeData>( s_unlockType, out _unlockType );
            unlockType = GDEDataManager.GetCustom<GDEUnlockTypeData>( _key + "_" + unlockTypeKey, _unlockType );
			    // Calling ResetAll on the resolved object pushes the reset one level down into
			    // GDEUnlockTypeData.
			    unlockType.ResetAll();
        }
		
        public void Reset_itemType()
        {
            GDEDataManager.ResetToDefault( _key, itemTypeKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            string s_itemType;
            data.TryGetString( itemTypeKey, out s_itemType );
            GDEDataManager.DataDictionary.TryGetCustom<GDEItemTypeData>( s_itemType, out _itemType );
            itemType = GDEDataManager.GetCustom<GDEItemTypeData>( _key + "_" + itemTypeKey, _itemType );
			    itemType.ResetAll();
        }
        /// <summary>
        /// Resets all eight keys, cascades into the two references, then reloads the whole record;
        /// Reset_unlockType and Reset_itemType repeat their own ResetToDefault calls.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault( _key, unlockTypeKey );
            GDEDataManager.ResetToDefault( _key, itemTypeKey );
            GDEDataManager.ResetToDefault( _key, firstPurchaseListOrderKey );
            GDEDataManager.ResetToDefault( _key, coinKey );
            GDEDataManager.ResetToDefault( _key, usdKey );
            GDEDataManager.ResetToDefault( _key, purchaseIdKey );
            GDEDataManager.ResetToDefault( _key, iconKey );
            GDEDataManager.ResetToDefault( _key, infoKey );
            Reset_unlockType();
            Reset_itemType();
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            // If data comes back null, LoadFromDict goes straight to LoadFromSavedData.
            LoadFromDict( _key, data );
        }
		
	}
	/// <summary>
	/// Smallest record type: one TypeName string with the same load, save and reset cycle and no
	/// nested references, so its ResetAll ends the cascade.
	/// </summary>
	[Serializable]
	public class GDEUnlockTypeData : IGDEData, 
	IGDEPropertyTypeName
	{
		private static string TypeNameKey = "TypeName";
		
		[SerializeField]
		private string _TypeName;
		
		public string TypeName
		{
			get
			{
				return _TypeName;
			}
			set
			{
				if(_TypeName != value)
				{
					_TypeName = value;
					GDEDataManager.SetString( _key + "_" + TypeNameKey, _TypeName );
				}
			}
		}
		
		
		public GDEUnlockTypeData()
		{
			_key = string.Empty;
		}
		
		public GDEUnlockTypeData( string key )
		{
			_key = key;
		}
		
		public override void LoadFromDict(string dataKey, Dictionary<string,object> dict)
		{
			_key = dataKey;
			if(dict == null)
			{
				LoadFromSavedData( dataKey );
				return;
			}
			// Reads the name from the dictionary, then lets the saved value at _key + "_TypeName"
			// be looked up with it as fallback.
			dict.TryGetString( TypeNameKey, out _TypeName );
			LoadFromSavedData( dataKey );
		}
		
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _TypeName = GDEDataManager.GetString( _key + "_" + TypeNameKey, _TypeName );
        }
		
        public void Reset_TypeName()
        {
            GDEDataManager.ResetToDefault( _key, TypeNameKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            data.TryGetString( TypeNameKey, out _TypeName );
        }
        /// <summary>
        /// Unlike Reset_TypeName, this reloads through LoadFromDict, so saved data is consulted
        /// again after the reset.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault( _key, TypeNameKey );
            Dictionary<string,object> data;
            GDEDataManager.Get( _key, out data );
            LoadFromDict( _key, data );
        }
		
	}
}
