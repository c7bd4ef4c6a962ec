/*
 * Holds one cosmetic body record of ten fields (three flags, four integers, two strings and a
 * Vector4) and keeps each in step with GDEDataManager under the record's key. Property setters
 * store a changed value in the private field and pass it to GDEDataManager. LoadFromDict fills the
 * fields from a dictionary, then LoadFromSavedData reads each one back from GDEDataManager, so the
 * fields end up holding whatever GDEDataManager returns. SaveToDict builds the matching
 * dictionary, the Reset_ methods restore single fields, and ResetAll restores all ten and reloads.
 * Both clone methods give the copy a fresh GUID key.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;
namespace GameDataEditor
{
    public class GDECosmeticBodyData : IGDEData
    {
        /// <summary>
        /// Entry names under which each field is written to and read from GDEDataManager and
        /// SaveToDict's dictionary; the setter, loaders, Reset_ method and ResetAll for a field
        /// must all use the same name.
        /// </summary>
        private static string IsDailyBonusKey = "IsDailyBonus";
        private static string IsLevelUnlockedKey = "IsLevelUnlocked";
        private static string IsCodeUnlockedKey = "IsCodeUnlocked";
        private static string PriceHeartKey = "PriceHeart";
        private static string PriceStarKey = "PriceStar";
        private static string ItemIndexKey = "ItemIndex";
        private static string CodeUnlockIndexKey = "CodeUnlockIndex";
        private static string NameKey = "Name";
        private static string UnlockRequirementKey = "UnlockRequirement";
        private static string UnlockDataKey = "UnlockData";
        /// <summary>
        /// Backing fields. The loaders and Reset_ methods assign these directly and bypass the
        /// setters, so loading never calls the GDEDataManager Set methods.
        /// </summary>
        private bool _IsDailyBonus;
        private bool _IsLevelUnlocked;
        private bool _IsCodeUnlocked;
        private int _PriceHeart;
        private int _PriceStar;
        private int _ItemIndex;
        private int _CodeUnlockIndex;
        private string _Name;
        private string _UnlockRequirement;
		private Vector4 _UnlockData;

        /// <summary>
        /// The base constructor takes the key first, then the item is registered under its schema
        /// name; the clone methods rely on this to register each copy's new GUID key.
        /// </summary>
        public GDECosmeticBodyData(string key) : base(key)
        {
           GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public bool IsDailyBonus
        {
            get { return _IsDailyBonus; }
            set
            {
                // GDEDataManager is written to only when the value changes: setting IsDailyBonus
                // to true while it is already true makes no SetBool call. Every setter below
                // follows the same pattern.
                if(_IsDailyBonus != value)
                {
                    _IsDailyBonus = value;
                    GDEDataManager.SetBool(_key, IsDailyBonusKey, _IsDailyBonus);
                }
            }
        }

        public bool IsLevelUnlocked
        {
            get { return _IsLevelUnlocked; }
            set
            {
                if(_IsLevelUnlocked != value)
                {
                    _IsLevelUnlocked = value;
                    GDEDataManager.SetBool(_key, IsLevelUnlockedKey, _IsLevelUnlocked);
                }
            }
        }

        public bool IsCodeUnlocked
        {
            get { return _IsCodeUnlocked; }
            set
            {
                if(_IsCodeUnlocked != value)
                {
                    _IsCodeUnlocked = value;
                    GDEDataManager.SetBool(_key, IsCodeUnlockedKey, _IsCodeUnlocked);
                }
            }
        }

        public int PriceHeart
        {
            get { return _PriceHeart; }
            set
            {
                if(_PriceHeart != value)
                {
                    _PriceHeart = value;
                    GDEDataManager.SetInt(_key, PriceHeartKey, _PriceHeart);
                }
            }
        }

        public int PriceStar
        {
            get { return _PriceStar; }
            set
            {
                if(_PriceStar != value)
                {
                    _PriceStar = value;
                    GDEDataManager.SetInt(_key, PriceStarKey, _PriceStar);
                }
            }
        }

        public int ItemIndex
        {
            get { return _ItemIndex; }
            set
            {
                if(_ItemIndex != value)
                {
                    _ItemIndex = value;
                    GDEDataManager.SetInt(_key, ItemIndexKey, _ItemIndex);
                }
            }
        }

        public int CodeUnlockIndex
        {
            get { return _CodeUnlockIndex; }
            set
            {
                if(_CodeUnlockIndex != value)
                {
                    _CodeUnlockIndex = value;
                    GDEDataManager.SetInt(_key, CodeUnlockIndexKey, _CodeUnlockIndex);
                }
            }
        }

        public string Name
        {
            get { return _Name; }
            set
            {
                // String != compares contents, so assigning an equal but distinct string skips
                // SetString, and null to null also counts as no change.
                if(_Name != value)
                {
                    _Name = value;
                    GDEDataManager.SetString(_key, NameKey, _Name);
                }
            }
        }

        public string UnlockRequirement
        {
            get { return _UnlockRequirement; }
            set
            {
                if(_UnlockRequirement != value)
                {
                    _UnlockRequirement = value;
                    GDEDataManager.SetString(_key, UnlockRequirementKey, _UnlockRequirement);
                }
            }
        }

		public Vector4 UnlockData
		{
			get { return _UnlockData; }
			set
			{
				if(_UnlockData != value)
				{
					_UnlockData = value;
					GDEDataManager.SetVector4(_key, UnlockDataKey, _UnlockData);
				}
			}
		}

        /// <summary>
        /// Builds a dictionary from the current property values, starting with the _gdeSchema entry
        /// that names the schema, then merging one entry per field under its key constant. Reads go
        /// through the getters, so nothing is written to GDEDataManager.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "CosmeticBody");
            dict.Merge(true,IsDailyBonus.ToGDEDict(IsDailyBonusKey)); 
            dict.Merge(true,IsLevelUnlocked.ToGDEDict(IsLevelUnlockedKey)); 
            dict.Merge(true,IsCodeUnlocked.ToGDEDict(IsCodeUnlockedKey)); 
            dict.Merge(true,PriceHeart.ToGDEDict(PriceHeartKey)); 
            dict.Merge(true,PriceStar.ToGDEDict(PriceStarKey)); 
            dict.Merge(true,ItemIndex.ToGDEDict(ItemIndexKey)); 
            dict.Merge(true,CodeUnlockIndex.ToGDEDict(CodeUnlockIndexKey)); 
            dict.Merge(true,Name.ToGDEDict(NameKey)); 
            dict.Merge(true,UnlockRequirement.ToGDEDict(UnlockRequirementKey)); 
            dict.Merge(true,UnlockData.ToGDEDict(UnlockDataKey)); 
            return dict;
        }

        /// <summary>
        /// Left empty because this schema has no list or custom-typed fields to pass on, though the
        /// inventory class still calls it on each element.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
            
        }
        
        /// <summary>
        /// _key is set before either branch, so both the null and non-null paths leave the object
        /// bound to dataKey.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // A null dictionary skips the dictionary reads, so the fields go into
            // LoadFromSavedData with their current values.
            if(dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }
            // The callee must assign each out argument, so every field is overwritten here whether
            // or not its entry is present.
            dict.TryGetBool(IsDailyBonusKey, out _IsDailyBonus);
            dict.TryGetBool(IsLevelUnlockedKey, out _IsLevelUnlocked);
            dict.TryGetBool(IsCodeUnlockedKey, out _IsCodeUnlocked);
            dict.TryGetInt(PriceHeartKey, out _PriceHeart);
            dict.TryGetInt(PriceStarKey, out _PriceStar);
            dict.TryGetInt(ItemIndexKey, out _ItemIndex);
            dict.TryGetInt(CodeUnlockIndexKey, out _CodeUnlockIndex);
            dict.TryGetString(NameKey, out _Name);
            dict.TryGetString(UnlockRequirementKey, out _UnlockRequirement);
            dict.TryGetVector4(UnlockDataKey, out _UnlockData);
            // Runs after the dictionary reads, so each GDEDataManager Get call receives the value
            // just read from the dictionary as its third argument.
            LoadFromSavedData(dataKey);
        }
        /// <summary>
        /// Replaces every field with GDEDataManager's value for this key and passes the field's
        /// current value as the third argument. Each call touches a different field, so their order
        /// does not matter.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _IsDailyBonus = GDEDataManager.GetBool(_key, IsDailyBonusKey, _IsDailyBonus );
            _IsLevelUnlocked = GDEDataManager.GetBool(_key, IsLevelUnlockedKey, _IsLevelUnlocked );
            _IsCodeUnlocked = GDEDataManager.GetBool(_key, IsCodeUnlockedKey, _IsCodeUnlocked );
            _PriceHeart = GDEDataManager.GetInt(_key, PriceHeartKey, _PriceHeart );
            _PriceStar = GDEDataManager.GetInt(_key, PriceStarKey, _PriceStar );
            _ItemIndex = GDEDataManager.GetInt(_key, ItemIndexKey, _ItemIndex );
            _CodeUnlockIndex = GDEDataManager.GetInt(_key, CodeUnlockIndexKey, _CodeUnlockIndex );
            _Name = GDEDataManager.GetString(_key, NameKey, _Name );
            _UnlockRequirement = GDEDataManager.GetString(_key, UnlockRequirementKey, _UnlockRequirement );
			_UnlockData = GDEDataManager.GetVector4(_key, UnlockDataKey, _UnlockData );
        }

        public GDECosmeticBodyData ShallowClone()
		{
            var newKey = System.Guid.NewGuid().ToString();
            // The object initializer runs through the setters after the constructor, so only
            // values that differ from the new object's defaults reach GDEDataManager. A PriceHeart
            // of 0 matches the fresh 0 and makes no SetInt call, while a PriceHeart of 5 does.
            return new GDECosmeticBodyData(newKey) 
            {
                IsDailyBonus = this.IsDailyBonus,
                IsLevelUnlocked = this.IsLevelUnlocked,
                IsCodeUnlocked = this.IsCodeUnlocked,
                PriceHeart = this.PriceHeart,
                PriceStar = this.PriceStar,
                ItemIndex = this.ItemIndex,
                CodeUnlockIndex = this.CodeUnlockIndex,
                Name = this.Name,
                UnlockRequirement = this.UnlockRequirement,
                UnlockData = this.UnlockData,
            }; 
        }

        /// <summary>
        /// Same result as ShallowClone, since every field is a value type or an immutable string
        /// and there is nothing nested to copy.
        /// </summary>
        public GDECosmeticBodyData DeepClone()
        {
            var clone = ShallowClone();
            
            return clone; 
        }

        /// <summary>
        /// Resets the stored entry, then reads the field back from the dictionary that
        /// GDEDataManager.Get returns for this key, not through LoadFromSavedData. The other Reset_
        /// methods follow the same three steps for their own field.
        /// </summary>
        public void Reset_IsDailyBonus()
        {
            GDEDataManager.ResetToDefault(_key, IsDailyBonusKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetBool(IsDailyBonusKey, out _IsDailyBonus);
        }
        public void Reset_IsLevelUnlocked()
        {
            GDEDataManager.ResetToDefault(_key, IsLevelUnlockedKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetBool(IsLevelUnlockedKey, out _IsLevelUnlocked);
        }
        public void Reset_IsCodeUnlocked()
        {
            GDEDataManager.ResetToDefault(_key, IsCodeUnlockedKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetBool(IsCodeUnlockedKey, out _IsCodeUnlocked);
        }
        public void Reset_PriceHeart()
        {
            GDEDataManager.ResetToDefault(_key, PriceHeartKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(PriceHeartKey, out _PriceHeart);
        }
        public void Reset_PriceStar()
        {
            GDEDataManager.ResetToDefault(_key, PriceStarKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(PriceStarKey, out _PriceStar);
        }
        public void Reset_ItemIndex()
        {
            GDEDataManager.ResetToDefault(_key, ItemIndexKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(ItemIndexKey, out _ItemIndex);
        }
        public void Reset_CodeUnlockIndex()
        {
            GDEDataManager.ResetToDefault(_key, CodeUnlockIndexKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(CodeUnlockIndexKey, out _CodeUnlockIndex);
        }
        public void Reset_Name()
        {
            GDEDataManager.ResetToDefault(_key, NameKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(NameKey, out _Name);
        }
        public void Reset_UnlockRequirement()
        {
            GDEDataManager.ResetToDefault(_key, UnlockRequirementKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(UnlockRequirementKey, out _UnlockRequirement);
        }
        public void Reset_UnlockData()
        {
            GDEDataManager.ResetToDefault(_key, UnlockDataKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetVector4(UnlockDataKey, out _UnlockData);
        }

        /// <summary>
        /// Resets all ten entries, then reloads through LoadFromDict, which ends in
        /// LoadFromSavedData so every field is refreshed together. The reset order does not matter,
        /// since each call names a different key.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, NameKey);
            GDEDataManager.ResetToDefault(_key, PriceHeartKey);
            GDEDataManager.ResetToDefault(_key, PriceStarKey);
            GDEDataManager.ResetToDefault(_key, ItemIndexKey);
            GDEDataManager.ResetToDefault(_key, UnlockRequirementKey);
            GDEDataManager.ResetToDefault(_key, UnlockDataKey);
            GDEDataManager.ResetToDefault(_key, IsDailyBonusKey);
            GDEDataManager.ResetToDefault(_key, IsLevelUnlockedKey);
            GDEDataManager.ResetToDefault(_key, IsCodeUnlockedKey);
            GDEDataManager.ResetToDefault(_key, CodeUnlockIndexKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // If Get yields a null dictionary, LoadFromDict falls back to LoadFromSavedData alone.
            LoadFromDict(_key,dict);
        }
    }
}
