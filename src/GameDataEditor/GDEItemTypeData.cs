using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// Item type data loaded from the data table and overridden by saved data.
    /// </summary>
    [System.Serializable]
    public class GDEItemTypeData : IGDEData
	 	 , IGDEPropertyTypeName
    {
		[SerializeField]
		private string _TypeName;

		/// <summary>
        /// Initializes a new instance of the <see cref="GDEItemTypeData"/> class.
        /// </summary>
		public GDEItemTypeData ()
		{
			// With an empty key, saved values are read and written under "_TypeName" until
			// LoadFromDict or LoadFromSavedData sets a real key.
			_key = string.Empty;
		}

		/// <summary>
        /// Initializes a new instance of the <see cref="GDEItemTypeData"/> class.
		/// <param name="key">Key.</param>
        /// </summary>
		public GDEItemTypeData (string key)
		{
			_key = key;
		}

		
		/// <summary>
		/// This is the field name in the data table. Saved data stores the value under the item
		/// key, an underscore and this name, so for item "Vehicle" it is saved as
		/// "Vehicle_TypeName".
		/// </summary>
		private static string TypeNameKey = "TypeName";
		/// <summary>
		/// Gets or sets the <see cref="_TypeName"/> field from data.
		/// When set, this will trigger an update to the saved data via <see cref="GameDataEditor.GDEDataManager"/>.
		/// </summary>
	    public string TypeName
	    {
            get { return _TypeName; }
            set
            {
                // Writing only when the value changes avoids a save-data write each time the same
                // value is assigned again.
                if(_TypeName != value)
                {
                    _TypeName = value;
                    GDEDataManager.SetString( _key + "_" + TypeNameKey, _TypeName );
                }
            }
        }


#region IGDEData Implementation

		/// <summary>
        /// Loads a data object with values from <paramref name="dict"/>.
		/// Override this method to add custom initialization work.
        /// </summary>
		/// <param name="dict">Data dictionary.</param>
		public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
		{
			_key = dataKey;
			// With no dictionary, the field keeps its current value and can be replaced only by a
			// saved value.
			if( dict == null )
			{
				LoadFromSavedData( dataKey );
			}
			else
			{dict.TryGetString(TypeNameKey, out _TypeName);

				// Saved data is read after the table values, so a saved player change overrides
				// the table default and a missing saved value keeps the default.
				LoadFromSavedData( dataKey );
			}
		}

        /// <summary>
        /// Loads data from saved data in <see cref="GameDataEditor.GDEDataManager"/>.
        /// </summary>
        /// <param name="dataKey">Data key.</param>
		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey;
            // The current field value is passed as the fallback, so a missing saved entry leaves
            // it as it is.
            _TypeName = GDEDataManager.GetString( _key + "_" + TypeNameKey, _TypeName);
		} 
		
		/// <summary>
        /// Resets <see cref="_TypeName"/> to the value from the data table.
        /// This resets its saved value in <see cref="GameDataEditor.GDEDataManager"/>.
        /// If you just want to reset all the data in this class, use <see cref="ResetAll"/> instead.
        /// </summary>
		public void Reset_TypeName()
        {
            // The saved value is cleared first. Without that, the next load would bring the
            // player's value back.
            GDEDataManager.ResetToDefault( _key, TypeNameKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // With no record for the key there is no table value, and the field keeps its value.
            if (dict != null)
            {
                dict.TryGetString(TypeNameKey, out _TypeName);
            }
        }

		/// <summary>
        /// Resets data to its default values from the data table.
        /// </summary>
        public void ResetAll()
        {
            // Only TypeName is reset here because it is the class's only field. Any added field
            // needs its own reset before the reload.
            GDEDataManager.ResetToDefault( _key, TypeNameKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // LoadFromDict also rereads saved data. Since the saved value was just cleared, the
            // table default is the one that remains.
            LoadFromDict( _key, dict );
        }
#endregion
    }
}
