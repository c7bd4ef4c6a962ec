/*
 * Holds one cosmetic face record with ten fields (three flags, four integers, two strings and a
 * Vector4) and keeps them in step with GDEDataManager under the item's key. Each property setter
 * passes a changed value to the matching GDEDataManager setter. LoadFromDict and LoadFromSavedData
 * fill the backing fields directly, first from a supplied dictionary and then from
 * GDEDataManager's getters. SaveToDict goes the other way, building a schema-tagged dictionary
 * from the current values. The Reset methods restore defaults in GDEDataManager and then reread
 * the affected fields, and the clones copy the values into a new item under a fresh GUID key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// Derives from IGDEData, which receives the key in its constructor; the _key field used by
    /// every method here comes from that base type.
    /// </summary>
    public class GDECosmeticFaceData : IGDEData
    {
        
        /// <summary>
        /// Passes the key to the base constructor and then registers the item under the name
        /// returned by SchemaName(), so every new instance, each clone included, is registered
        /// under its own key.
        /// </summary>
        public GDECosmeticFaceData( string key ) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }
        
        /// <summary>
        /// SerializeField lets Unity serialize this private field; LoadFromDict, LoadFromSavedData
        /// and the Reset methods write it directly, skipping the setter and so making no
        /// GDEDataManager set call.
        /// </summary>
        [SerializeField] private bool _IsDailyBonus;
        /// <summary>
        /// Field name used for this value in the GDEDataManager calls, in SaveToDict and in the
        /// dictionary reads; every other property pairs with a key string the same way, and
        /// changing one of these strings would stop data stored under the old name from being
        /// found.
        /// </summary>
        private static string IsDailyBonusKey = "IsDailyBonus";
        public bool IsDailyBonus
        {
            get { return _IsDailyBonus; }
            set
            {
                // Writes only when the value changes, so assigning the current value makes no
                // GDEDataManager call; for example, setting true while the field is already true
                // does nothing, and the other setters guard the same way.
                if (_IsDailyBonus != value)
                {
                    _IsDailyBonus = value;
                    GDEDataManager.SetBool(_key, IsDailyBonusKey, _IsDailyBonus);
                }
            }
        }

        [SerializeField] private bool _IsLevelUnlocked;
        private static string IsLevelUnlockedKey = "IsLevelUnlocked";
        public bool IsLevelUnlocked
        {
            get { return _IsLevelUnlocked; }
            set
            {
                if (_IsLevelUnlocked != value)
                {
                    _IsLevelUnlocked = value;
                    GDEDataManager.SetBool(_key, IsLevelUnlockedKey, _IsLevelUnlocked);
                }
            }
        }

        [SerializeField] private bool _IsCodeUnlocked;
        private static string IsCodeUnlockedKey = "IsCodeUnlocked";
        public bool IsCodeUnlocked
        {
            get { return _IsCodeUnlocked; }
            set
            {
                if (_IsCodeUnlocked != value)
                {
                    _IsCodeUnlocked = value;
                    GDEDataManager.SetBool(_key, IsCodeUnlockedKey, _IsCodeUnlocked);
                }
            }
        }

        [SerializeField] private int _PriceHeart;
        private static string PriceHeartKey = "PriceHeart";
        public int PriceHeart
        {
            get { return _PriceHeart; }
            set
            {
                if (_PriceHeart != value)
                {
                    _PriceHeart = value;
                    GDEDataManager.SetInt(_key, PriceHeartKey, _PriceHeart);
                }
            }
        }

        [SerializeField] private int _PriceStar;
        private static string PriceStarKey = "PriceStar";
        public int PriceStar
        {
            get { return _PriceStar; }
            set
            {
                if (_PriceStar != value)
                {
                    _PriceStar = value;
                    GDEDataManager.SetInt(_key, PriceStarKey, _PriceStar);
                }
            }
        }

        [SerializeField] private int _ItemIndex;
        private static string ItemIndexKey = "ItemIndex";
        public int ItemIndex
        {
            get { return _ItemIndex; }
            set
            {
                if (_ItemIndex != value)
                {
                    _ItemIndex = value;
                    GDEDataManager.SetInt(_key, ItemIndexKey, _ItemIndex);
                }
            }
        }

        [SerializeField] private int _CodeUnlockIndex;
        private static string CodeUnlockIndexKey = "CodeUnlockIndex";
        public int CodeUnlockIndex
        {
            get { return _CodeUnlockIndex; }
            set
            {
                if (_CodeUnlockIndex != value)
                {
                    _CodeUnlockIndex = value;
                    GDEDataManager.SetInt(_key, CodeUnlockIndexKey, _CodeUnlockIndex);
                }
            }
        }

        [SerializeField] private string _Name;
        private static string NameKey = "Name";
        public string Name
        {
            get { return _Name; }
            set
            {
                // String inequality compares contents, so assigning an equal string built
                // elsewhere is not written, while a change to or from null is.
                if (_Name != value)
                {
                    _Name = value;
                    GDEDataManager.SetString(_key, NameKey, _Name);
                }
            }
        }

        [SerializeField] private string _UnlockRequirement;
        private static string UnlockRequirementKey = "UnlockRequirement";
        public string UnlockRequirement
        {
            get { return _UnlockRequirement; }
            set
            {
                if (_UnlockRequirement != value)
                {
                    _UnlockRequirement = value;
                    GDEDataManager.SetString(_key, UnlockRequirementKey, _UnlockRequirement);
                }
            }
        }

        [SerializeField] private Vector4 _UnlockData;
        private static string UnlockDataKey = "UnlockData";
        public Vector4 UnlockData
        {
            get { return _UnlockData; }
            set
            {
                // Unity's Vector4 inequality operator compares with a small tolerance, so a change
                // smaller than that tolerance leaves both the field and GDEDataManager untouched.
                if (_UnlockData != value)
                {
                    _UnlockData = value;
                    GDEDataManager.SetVector4(_key, UnlockDataKey, _UnlockData);
                }
            }
        }

        /// <summary>
        /// Builds a new dictionary from the public getters, so it reflects the in-memory values; it
        /// is tagged with the schema name under _gdeSchema, and each field is converted by
        /// ToGDEDict under the same key name used when reading.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            var dataDict = new Dictionary<string, object>();
            dataDict.Add("_gdeSchema", "CosmeticFace");
            dataDict.Merge(true, this.IsDailyBonus.ToGDEDict( IsDailyBonusKey ));
            dataDict.Merge(true, this.IsLevelUnlocked.ToGDEDict( IsLevelUnlockedKey ));
            dataDict.Merge(true, this.IsCodeUnlocked.ToGDEDict( IsCodeUnlockedKey ));
            dataDict.Merge(true, this.PriceHeart.ToGDEDict( PriceHeartKey ));
            dataDict.Merge(true, this.PriceStar.ToGDEDict( PriceStarKey ));
            dataDict.Merge(true, this.ItemIndex.ToGDEDict( ItemIndexKey ));
            dataDict.Merge(true, this.CodeUnlockIndex.ToGDEDict( CodeUnlockIndexKey ));
            dataDict.Merge(true, this.Name.ToGDEDict( NameKey ));
            dataDict.Merge(true, this.UnlockRequirement.ToGDEDict( UnlockRequirementKey ));
            dataDict.Merge(true, this.UnlockData.ToGDEDict( UnlockDataKey ));
            return dataDict;
        }

        /// <summary>
        /// Has no nested items to walk, so it does nothing; the inventory type calls it on each
        /// face in its list.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        /// <summary>
        /// The key is set first because LoadFromSavedData and later setter calls use it.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            this._key = dataKey;

            // Without a dictionary, the fields keep their current values and only the
            // GDEDataManager reads apply.
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
            }
            else
            {
                // Each TryGet writes straight into a backing field; these reads come before
                // LoadFromSavedData, so the values read here are the ones passed to
                // GDEDataManager's getters as their third argument.
                dict.TryGetBool( IsDailyBonusKey, out this._IsDailyBonus );
                dict.TryGetBool( IsLevelUnlockedKey, out this._IsLevelUnlocked );
                dict.TryGetBool( IsCodeUnlockedKey, out this._IsCodeUnlocked );
                dict.TryGetInt( PriceHeartKey, out this._PriceHeart );
                dict.TryGetInt( PriceStarKey, out this._PriceStar );
                dict.TryGetInt( ItemIndexKey, out this._ItemIndex );
                dict.TryGetInt( CodeUnlockIndexKey, out this._CodeUnlockIndex );
                dict.TryGetString( NameKey, out this._Name );
                dict.TryGetString( UnlockRequirementKey, out this._UnlockRequirement );
                dict.TryGetVector4( UnlockDataKey, out this._UnlockData );
                LoadFromSavedData(dataKey);
            }
        }

        /// <summary>
        /// Rereads every field from GDEDataManager, passing the field's current value as the third
        /// argument and storing what comes back; it makes no set call.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            this._key = dataKey;
			this._IsDailyBonus = GDEDataManager.GetBool( _key, IsDailyBonusKey, _IsDailyBonus );
			this._IsLevelUnlocked = GDEDataManager.GetBool( _key, IsLevelUnlockedKey, _IsLevelUnlocked );
			this._IsCodeUnlocked = GDEDataManager.GetBool( _key, IsCodeUnlockedKey, _IsCodeUnlocked );
			this._PriceHeart = GDEDataManager.GetInt( _key, PriceHeartKey, _PriceHeart );
			this._PriceStar = GDEDataManager.GetInt( _key, PriceStarKey, _PriceStar );
			this._ItemIndex = GDEDataManager.GetInt( _key, ItemIndexKey, _ItemIndex );
			this._CodeUnlockIndex = GDEDataManager.GetInt( _key, CodeUnlockIndexKey, _CodeUnlockIndex );
			this._Name = GDEDataManager.GetString( _key, NameKey, _Name );
			this._UnlockRequirement = GDEDataManager.GetString( _key, UnlockRequirementKey, _UnlockRequirement );
			this._UnlockData = GDEDataManager.GetVector4( _key, UnlockDataKey, _UnlockData );
        }

        public GDECosmeticFaceData ShallowClone()
        {
            // A new GUID gives the copy its own key, so the constructor registers it separately
            // and later writes to the copy go under that key, not this one.
            string newKeyName = System.Guid.NewGuid().ToString();
            // The object initializer runs each property setter after the constructor, so only
            // values that differ from the type defaults reach GDEDataManager: a PriceHeart of 0 or
            // a null Name equals the new field and is not written, while a PriceHeart of 3 is.
            var newCopy = new
            GDECosmeticFaceData( newKeyName ) {IsDailyBonus = IsDailyBonus, IsLevelUnlocked = IsLevelUnlocked, IsCodeUnlocked = IsCodeUnlocked, PriceHeart = PriceHeart, PriceStar = PriceStar, ItemIndex = ItemIndex, CodeUnlockIndex = CodeUnlockIndex, Name = Name, UnlockRequirement = UnlockRequirement, UnlockData = UnlockData };
            return newCopy;
        }

        /// <summary>
        /// Identical to ShallowClone, because every field is a value type or a string and there is
        /// nothing nested to copy.
        /// </summary>
        public GDECosmeticFaceData DeepClone()
        {
            var newCopy = this.ShallowClone();
            return newCopy;
        }

		/// <summary>
		/// Asks GDEDataManager to restore this field's default, then fetches the item's dictionary
		/// and reads the field into the backing field, bypassing the setter so the restored value
		/// is not written back; the other Reset_ methods follow the same three steps with their own
		/// key and type.
		/// </summary>
		public void Reset_IsDailyBonus()
		{
			GDEDataManager.ResetToDefault( _key, IsDailyBonusKey );
            Dictionary<string, object> thisData;
            GDEDataManager.Get( _key, out thisData );
            thisData.TryGetBool( IsDailyBonusKey, out this._IsDailyBonus);
		}

		public void Reset_IsLevelUnlocked()
		{
			GDEDataManager.ResetToDefault( _key, IsLevelUnlockedKey );
            Dictionary<string, object> thisData;
            GDEDataManager.Get( _key, out thisData );
            thisData.TryGetBool( IsLevelUnlockedKey, out this._IsLevelUnlocked);
		}

		public void Reset_IsCodeUnlocked()
		{
			GDEDataManager.ResetToDefault( _key, IsCodeUnlockedKey );
            Dictionary<string, object> thisData;
            GDEDataManager.Get( _key, out thisData );
            thisData.TryGetBool( IsCodeUnlockedKey, out this._IsCodeUnlocked);
		}

		public void Reset_PriceHeart()
		{
			GDEDataManager.ResetToDefault( _key, PriceHeartKey );
            Dictionary<string, object> thisData;
            GDEDataManager.Get( _key, out thisData );
            thisData.TryGetInt( PriceHeartKey, out this._PriceHeart);
		}

		public void Reset_PriceStar()
		{
			GDEDataManager.ResetToDefault( _key, PriceStarKey );
            Dictionary<string, object> thisData;
            GDEDataManager.Get( _key, out thisData );
            thisData.TryGetInt( PriceStarKey, out this._PriceStar);
		}

		public void Reset_ItemIndex()
		{
			GDEDataManager.ResetToDefault( _key, ItemIndexKey );
            Dictionary<string, object> thisData;
            GDEDataManager.Get( _key, out thisData );
            thisData.TryGetInt( ItemIndexKey, out this._ItemIndex);
		}

		public void Reset_CodeUnlockIndex()
		{
			GDEDataManager.ResetToDefault( _key, CodeUnlockIndexKey );
            Dictionary<string, object> thisData;
            GDEDataManager.Get( _key, out thisData );
            thisData.TryGetInt( CodeUnlockIndexKey, out this._CodeUnlockIndex);
		}

		public void Reset_Name()
		{
			GDEDataManager.ResetToDefault( _key, NameKey );
            Dictionary<string, object> thisData;
            GDEDataManager.Get( _key, out thisData );
            thisData.TryGetString( NameKey, out this._Name);
		}

		public void Reset_UnlockRequirement()
		{
			GDEDataManager.ResetToDefault( _key, UnlockRequirementKey );
            Dictionary<string, object> thisData;
            GDEDataManager.Get( _key, out thisData );
            thisData.TryGetString( UnlockRequirementKey, out this._UnlockRequirement);
		}

		public void Reset_UnlockData()
		{
			GDEDataManager.ResetToDefault( _key, UnlockDataKey );
            Dictionary<string, object> thisData;
            GDEDataManager.Get( _key, out thisData );
            thisData.TryGetVector4( UnlockDataKey, out this._UnlockData);
		}

        /// <summary>
        /// Resets all ten field keys in an order that differs from the declaration order, then
        /// reloads through LoadFromDict, which reads each field from the fetched dictionary and
        /// then from GDEDataManager's getters.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault( _key, NameKey );
            GDEDataManager.ResetToDefault( _key, PriceHeartKey );
            GDEDataManager.ResetToDefault( _key, PriceStarKey );
            GDEDataManager.ResetToDefault( _key, ItemIndexKey );
            GDEDataManager.ResetToDefault( _key, UnlockRequirementKey );
            GDEDataManager.ResetToDefault( _key, UnlockDataKey );
            GDEDataManager.ResetToDefault( _key, IsDailyBonusKey );
            GDEDataManager.ResetToDefault( _key, IsLevelUnlockedKey );
            GDEDataManager.ResetToDefault( _key, IsCodeUnlockedKey );
            GDEDataManager.ResetToDefault( _key, CodeUnlockIndexKey );
            Dictionary<string, object> thisData;
            GDEDataManager.Get( _key, out thisData );
            LoadFromDict(_key, thisData);
        }
    }
}
