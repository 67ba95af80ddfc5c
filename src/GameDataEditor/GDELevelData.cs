using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// Level data loaded from the data table and overridden by saved data.
    /// </summary>
    [System.Serializable]
    public class GDELevelData : IGDEData
	 	 	 , IGDEPropertyBelongscene
	 	 , IGDEPropertyBest
	 	 , IGDEPropertyBounsRatio
	 	 , IGDEPropertyFreeModeRewarRatio
	 	 , IGDEPropertyG1st
	 	 , IGDEPropertyG2st
	 	 , IGDEPropertyG3st
	 	 , IGDEPropertyHp
	 	 , IGDEPropertyIsunlcok
	 	 , IGDEPropertyMoney
	 	 , IGDEPropertyNowStars
	 	 , IGDEPropertyTime
    {
		/// <summary>
		/// Each field's spelling must match its data table field and its save key. Renaming
		/// "isunlcok" or "bounsRatio" to correct the spelling would stop existing saved values from
		/// loading.
		/// </summary>
		[SerializeField]
		private bool _isunlcok;
		[SerializeField]
		private int _hp;
		[SerializeField]
		private int _nowStars;
		[SerializeField]
		private int _money;
		[SerializeField]
		private int _freeModeRewarRatio;
		[SerializeField]
		private float _Time;
		[SerializeField]
		private float _g3st;
		[SerializeField]
		private float _g2st;
		[SerializeField]
		private float _g1st;
		[SerializeField]
		private float _best;
		[SerializeField]
		private float _bounsRatio;
		[SerializeField]
		private string _belongscene;

		/// <summary>
        /// Initializes a new instance of the <see cref="GDELevelData"/> class.
        /// </summary>
		public GDELevelData ()
		{
			// With an empty key, save entries are named "_hp", "_money" and so on until a load
			// assigns the real level key.
			_key = string.Empty;
		}

		/// <summary>
        /// Initializes a new instance of the <see cref="GDELevelData"/> class.
		/// <param name="key">Key.</param>
        /// </summary>
		public GDELevelData (string key)
		{
			_key = key;
		}

		
		/// <summary>
		/// Save entries use the level key, an underscore and the field name, so the unlock flag of
		/// "level3" is stored as "level3_isunlcok".
		/// </summary>
		private static string isunlcokKey = "isunlcok";
		/// <summary>
		/// Gets or sets the <see cref="_isunlcok"/> field from data.
		/// When set, this will trigger an update to the saved data via <see cref="GameDataEditor.GDEDataManager"/>.
		/// </summary>
	    public bool isunlcok
	    {
            get { return _isunlcok; }
            set
            {
                // Each setter writes to saved data only when the value actually changes, so
                // setting the same value again costs nothing.
                if(_isunlcok != value)
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool( _key + "_" + isunlcokKey, _isunlcok );
                }
            }
        }

		private static string hpKey = "hp";
		/// <summary>
		/// Gets or sets the <see cref="_hp"/> field from data.
		/// When set, this will trigger an update to the saved data via <see cref="GameDataEditor.GDEDataManager"/>.
		/// </summary>
	    public int hp
	    {
            get { return _hp; }
            set
            {
                if(_hp != value)
                {
                    _hp = value;
                    GDEDataManager.SetInt( _key + "_" + hpKey, _hp );
                }
            }
        }

		private static string nowStarsKey = "nowStars";
		/// <summary>
		/// Gets or sets the <see cref="_nowStars"/> field from data.
		/// When set, this will trigger an update to the saved data via <see cref="GameDataEditor.GDEDataManager"/>.
		/// </summary>
	    public int nowStars
	    {
            get { return _nowStars; }
            set
            {
                if(_nowStars != value)
                {
                    _nowStars = value;
                    GDEDataManager.SetInt( _key + "_" + nowStarsKey, _nowStars );
                }
            }
        }

		private static string moneyKey = "money";
		/// <summary>
		/// Gets or sets the <see cref="_money"/> field from data.
		/// When set, this will trigger an update to the saved data via <see cref="GameDataEditor.GDEDataManager"/>.
		/// </summary>
	    public int money
	    {
            get { return _money; }
            set
            {
                if(_money != value)
                {
                    _money = value;
                    GDEDataManager.SetInt( _key + "_" + moneyKey, _money );
                }
            }
        }

		private static string freeModeRewarRatioKey = "freeModeRewarRatio";
		/// <summary>
		/// Gets or sets the <see cref="_freeModeRewarRatio"/> field from data.
		/// When set, this will trigger an update to the saved data via <see cref="GameDataEditor.GDEDataManager"/>.
		/// </summary>
	    public int freeModeRewarRatio
	    {
            get { return _freeModeRewarRatio; }
            set
            {
                if(_freeModeRewarRatio != value)
                {
                    _freeModeRewarRatio = value;
                    GDEDataManager.SetInt( _key + "_" + freeModeRewarRatioKey, _freeModeRewarRatio );
                }
            }
        }

		private static string TimeKey = "Time";
		/// <summary>
		/// Gets or sets the <see cref="_Time"/> field from data.
		/// When set, this will trigger an update to the saved data via <see cref="GameDataEditor.GDEDataManager"/>.
		/// </summary>
	    public float Time
	    {
            get { return _Time; }
            set
            {
                // Floats are compared exactly here. A tiny change from arithmetic still counts as
                // a change and is saved.
                if(_Time != value)
                {
                    _Time = value;
                    GDEDataManager.SetFloat( _key + "_" + TimeKey, _Time );
                }
            }
        }

		private static string g3stKey = "g3st";
		/// <summary>
		/// Gets or sets the <see cref="_g3st"/> field from data.
		/// When set, this will trigger an update to the saved data via <see cref="GameDataEditor.GDEDataManager"/>.
		/// </summary>
	    public float g3st
	    {
            get { return _g3st; }
            set
            {
                if(_g3st != value)
                {
                    _g3st = value;
                    GDEDataManager.SetFloat( _key + "_" + g3stKey, _g3st );
                }
            }
        }

		private static string g2stKey = "g2st";
		/// <summary>
		/// Gets or sets the <see cref="_g2st"/> field from data.
		/// When set, this will trigger an update to the saved data via <see cref="GameDataEditor.GDEDataManager"/>.
		/// </summary>
	    public float g2st
	    {
            get { return _g2st; }
            set
            {
                if(_g2st != value)
                {
                    _g2st = value;
                    GDEDataManager.SetFloat( _key + "_" + g2stKey, _g2st );
                }
            }
        }

		private static string g1stKey = "g1st";
		/// <summary>
		/// Gets or sets the <see cref="_g1st"/> field from data.
		/// When set, this will trigger an update to the saved data via <see cref="GameDataEditor.GDEDataManager"/>.
		/// </summary>
	    public float g1st
	    {
            get { return _g1st; }
            set
            {
                if(_g1st != value)
                {
                    _g1st = value;
                    GDEDataManager.SetFloat( _key + "_" + g1stKey, _g1st );
                }
            }
        }

		private static string bestKey = "best";
		/// <summary>
		/// Gets or sets the <see cref="_best"/> field from data.
		/// When set, this will trigger an update to the saved data via <see cref="GameDataEditor.GDEDataManager"/>.
		/// </summary>
	    public float best
	    {
            get { return _best; }
            set
            {
                if(_best != value)
                {
                    _best = value;
                    GDEDataManager.SetFloat( _key + "_" + bestKey, _best );
                }
            }
        }

		private static string bounsRatioKey = "bounsRatio";
		/// <summary>
		/// Gets or sets the <see cref="_bounsRatio"/> field from data.
		/// When set, this will trigger an update to the saved data via <see cref="GameDataEditor.GDEDataManager"/>.
		/// </summary>
	    public float bounsRatio
	    {
            get { return _bounsRatio; }
            set
            {
                if(_bounsRatio != value)
                {
                    _bounsRatio = value;
                    GDEDataManager.SetFloat( _key + "_" + bounsRatioKey, _bounsRatio );
                }
            }
        }

		private static string belongsceneKey = "belongscene";
		/// <summary>
		/// Gets or sets the <see cref="_belongscene"/> field from data.
		/// When set, this will trigger an update to the saved data via <see cref="GameDataEditor.GDEDataManager"/>.
		/// </summary>
	    public string belongscene
	    {
            get { return _belongscene; }
            set
            {
                if(_belongscene != value)
                {
                    _belongscene = value;
                    GDEDataManager.SetString( _key + "_" + belongsceneKey, _belongscene );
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
			// If the level has no table record, the fields keep their current values and only
			// saved data can change them.
			if( dict == null )
			{
				LoadFromSavedData( dataKey );
			}
			else
			{dict.TryGetBool(isunlcokKey, out _isunlcok);
			dict.TryGetInt(hpKey, out _hp);
			dict.TryGetInt(nowStarsKey, out _nowStars);
			dict.TryGetInt(moneyKey, out _money);
			dict.TryGetInt(freeModeRewarRatioKey, out _freeModeRewarRatio);
			dict.TryGetFloat(TimeKey, out _Time);
			dict.TryGetFloat(g3stKey, out _g3st);
			dict.TryGetFloat(g2stKey, out _g2st);
			dict.TryGetFloat(g1stKey, out _g1st);
			dict.TryGetFloat(bestKey, out _best);
			dict.TryGetFloat(bounsRatioKey, out _bounsRatio);
			dict.TryGetString(belongsceneKey, out _belongscene);

				// Saved data is read last so that player progress such as stars, best result and
				// unlock state overrides the table defaults.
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
            // Each saved read passes the table value just loaded as its fallback, so fields with
            // nothing saved keep their defaults.
            _isunlcok = GDEDataManager.GetBool( _key + "_" + isunlcokKey, _isunlcok);
            _hp = GDEDataManager.GetInt( _key + "_" + hpKey, _hp);
            _nowStars = GDEDataManager.GetInt( _key + "_" + nowStarsKey, _nowStars);
            _money = GDEDataManager.GetInt( _key + "_" + moneyKey, _money);
            _freeModeRewarRatio = GDEDataManager.GetInt( _key + "_" + freeModeRewarRatioKey, _freeModeRewarRatio);
            _Time = GDEDataManager.GetFloat( _key + "_" + TimeKey, _Time);
            _g3st = GDEDataManager.GetFloat( _key + "_" + g3stKey, _g3st);
            _g2st = GDEDataManager.GetFloat( _key + "_" + g2stKey, _g2st);
            _g1st = GDEDataManager.GetFloat( _key + "_" + g1stKey, _g1st);
            _best = GDEDataManager.GetFloat( _key + "_" + bestKey, _best);
            _bounsRatio = GDEDataManager.GetFloat( _key + "_" + bounsRatioKey, _bounsRatio);
            _belongscene = GDEDataManager.GetString( _key + "_" + belongsceneKey, _belongscene);
		} 
		
		/// <summary>
        /// Resets <see cref="_isunlcok"/> to the value from the data table.
        /// This resets its saved value in <see cref="GameDataEditor.GDEDataManager"/>.
        /// If you just want to reset all the data in this class, use <see cref="ResetAll"/> instead.
        /// </summary>
		public void Reset_isunlcok()
        {
            // The saved entry must be cleared before the table value is reread. Otherwise
            // LoadFromSavedData would later restore the player's old value.
            GDEDataManager.ResetToDefault( _key, isunlcokKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // Only this one field is refreshed. The other fields keep their current values,
            // including any unsaved ones.
            dict.TryGetBool(isunlcokKey, out _isunlcok);
        }

		/// <summary>
        /// Resets <see cref="_hp"/> to the value from the data table.
        /// This resets its saved value in <see cref="GameDataEditor.GDEDataManager"/>.
        /// If you just want to reset all the data in this class, use <see cref="ResetAll"/> instead.
        /// </summary>
		public void Reset_hp()
        {
            GDEDataManager.ResetToDefault( _key, hpKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // This fails if the level key has no table record, because Get leaves dict null.
            dict.TryGetInt(hpKey, out _hp);
        }

		/// <summary>
        /// Resets <see cref="_nowStars"/> to the value from the data table.
        /// This resets its saved value in <see cref="GameDataEditor.GDEDataManager"/>.
        /// If you just want to reset all the data in this class, use <see cref="ResetAll"/> instead.
        /// </summary>
		public void Reset_nowStars()
        {
            GDEDataManager.ResetToDefault( _key, nowStarsKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetInt(nowStarsKey, out _nowStars);
        }

		/// <summary>
        /// Resets <see cref="_money"/> to the value from the data table.
        /// This resets its saved value in <see cref="GameDataEditor.GDEDataManager"/>.
        /// If you just want to reset all the data in this class, use <see cref="ResetAll"/> instead.
        /// </summary>
		public void Reset_money()
        {
            GDEDataManager.ResetToDefault( _key, moneyKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetInt(moneyKey, out _money);
        }

		/// <summary>
        /// Resets <see cref="_freeModeRewarRatio"/> to the value from the data table.
        /// This resets its saved value in <see cref="GameDataEditor.GDEDataManager"/>.
        /// If you just want to reset all the data in this class, use <see cref="ResetAll"/> instead.
        /// </summary>
		public void Reset_freeModeRewarRatio()
        {
            GDEDataManager.ResetToDefault( _key, freeModeRewarRatioKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetInt(freeModeRewarRatioKey, out _freeModeRewarRatio);
        }

		/// <summary>
        /// Resets <see cref="_Time"/> to the value from the data table.
        /// This resets its saved value in <see cref="GameDataEditor.GDEDataManager"/>.
        /// If you just want to reset all the data in this class, use <see cref="ResetAll"/> instead.
        /// </summary>
		public void Reset_Time()
        {
            GDEDataManager.ResetToDefault( _key, TimeKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetFloat(TimeKey, out _Time);
        }

		/// <summary>
        /// Resets <see cref="_g3st"/> to the value from the data table.
        /// This resets its saved value in <see cref="GameDataEditor.GDEDataManager"/>.
        /// If you just want to reset all the data in this class, use <see cref="ResetAll"/> instead.
        /// </summary>
		public void Reset_g3st()
        {
            GDEDataManager.ResetToDefault( _key, g3stKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetFloat(g3stKey, out _g3st);
        }

		/// <summary>
        /// Resets <see cref="_g2st"/> to the value from the data table.
        /// This resets its saved value in <see cref="GameDataEditor.GDEDataManager"/>.
        /// If you just want to reset all the data in this class, use <see cref="ResetAll"/> instead.
        /// </summary>
		public void Reset_g2st()
        {
            GDEDataManager.ResetToDefault( _key, g2stKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetFloat(g2stKey, out _g2st);
        }

		/// <summary>
        /// Resets <see cref="_g1st"/> to the value from the data table.
        /// This resets its saved value in <see cref="GameDataEditor.GDEDataManager"/>.
        /// If you just want to reset all the data in this class, use <see cref="ResetAll"/> instead.
        /// </summary>
		public void Reset_g1st()
        {
            GDEDataManager.ResetToDefault( _key, g1stKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetFloat(g1stKey, out _g1st);
        }

		/// <summary>
        /// Resets <see cref="_best"/> to the value from the data table.
        /// This resets its saved value in <see cref="GameDataEditor.GDEDataManager"/>.
        /// If you just want to reset all the data in this class, use <see cref="ResetAll"/> instead.
        /// </summary>
		public void Reset_best()
        {
            GDEDataManager.ResetToDefault( _key, bestKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetFloat(bestKey, out _best);
        }

		/// <summary>
        /// Resets <see cref="_bounsRatio"/> to the value from the data table.
        /// This resets its saved value in <see cref="GameDataEditor.GDEDataManager"/>.
        /// If you just want to reset all the data in this class, use <see cref="ResetAll"/> instead.
        /// </summary>
		public void Reset_bounsRatio()
        {
            GDEDataManager.ResetToDefault( _key, bounsRatioKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetFloat(bounsRatioKey, out _bounsRatio);
        }

		/// <summary>
        /// Resets <see cref="_belongscene"/> to the value from the data table.
        /// This resets its saved value in <see cref="GameDataEditor.GDEDataManager"/>.
        /// If you just want to reset all the data in this class, use <see cref="ResetAll"/> instead.
        /// </summary>
		public void Reset_belongscene()
        {
            GDEDataManager.ResetToDefault( _key, belongsceneKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString(belongsceneKey, out _belongscene);
        }

		/// <summary>
        /// Resets data to its default values from the data table.
        /// </summary>
        public void ResetAll()
        {
            // Every field must be reset before the reload. A field left out here would keep its
            // saved value, since LoadFromDict rereads saved data. The order of these calls does
            // not matter.
            GDEDataManager.ResetToDefault( _key, isunlcokKey);
            GDEDataManager.ResetToDefault( _key, belongsceneKey);
            GDEDataManager.ResetToDefault( _key, TimeKey);
            GDEDataManager.ResetToDefault( _key, g3stKey);
            GDEDataManager.ResetToDefault( _key, g2stKey);
            GDEDataManager.ResetToDefault( _key, g1stKey);
            GDEDataManager.ResetToDefault( _key, hpKey);
            GDEDataManager.ResetToDefault( _key, nowStarsKey);
            GDEDataManager.ResetToDefault( _key, moneyKey);
            GDEDataManager.ResetToDefault( _key, bestKey);
            GDEDataManager.ResetToDefault( _key, bounsRatioKey);
            GDEDataManager.ResetToDefault( _key, freeModeRewarRatioKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // The reload goes through the same path as a first load: table values, then saved
            // data, and none remains for the fields just reset.
            LoadFromDict( _key, dict );
        }
#endregion
    }
}
