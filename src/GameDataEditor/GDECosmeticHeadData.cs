/*
 * Holds one CosmeticHead record from the game-data store: four flags, four integers, two strings
 * and a Vector4, each kept in a private field and stored under a matching key string. The property
 * setters write a change straight through GDEDataManager under this record's _key. LoadFromDict
 * and LoadFromSavedData pull values back into the fields without going through the setters.
 * SaveToDict builds the schema-tagged dictionary form, the clone methods create a new registered
 * record under a fresh GUID key, and the Reset methods reset stored values and then refresh the
 * matching fields.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;

namespace GameDataEditor
{
    public class GDECosmeticHeadData : IGDEData
    {
        /// <summary>
        /// These field-name strings are shared by the setters, SaveToDict, both load methods and
        /// the Reset methods. Changing one renames that value everywhere it is stored and looked
        /// up.
        /// </summary>
        private static string IsHideEarKey = "IsHideEar";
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
        /// The load and Reset methods write these backing fields directly and bypass the setters,
        /// so those refreshes never trigger a write back to the store.
        /// </summary>
        private bool _IsHideEar;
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
        /// The base constructor receives the key, and the record is then registered under its
        /// schema name, so the manager has the key before any setter writes under it.
        /// </summary>
        public GDECosmeticHeadData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName<GDECosmeticHeadData>(), key);
        }

        public bool IsHideEar
        {
            get
            {
                return _IsHideEar;
            }
            set
            {
                // The write-through happens only on a real change: assigning the value already
                // held skips the SetBool call entirely.
                if (_IsHideEar != value)
                {
                    _IsHideEar = value;
                    GDEDataManager.SetBool(_key, IsHideEarKey, _IsHideEar);
                }
            }
        }

        public bool IsDailyBonus
        {
            get
            {
                return _IsDailyBonus;
            }
            set
            {
                if (_IsDailyBonus != value)
                {
                    _IsDailyBonus = value;
                    GDEDataManager.SetBool(_key, IsDailyBonusKey, _IsDailyBonus);
                }
            }
        }

        public bool IsLevelUnlocked
        {
            get
            {
                return _IsLevelUnlocked;
            }
            set
            {
                if (_IsLevelUnlocked != value)
                {
                    _IsLevelUnlocked = value;
                    GDEDataManager.SetBool(_key, IsLevelUnlockedKey, _IsLevelUnlocked);
                }
            }
        }

        public bool IsCodeUnlocked
        {
            get
            {
                return _IsCodeUnlocked;
            }
            set
            {
                if (_IsCodeUnlocked != value)
                {
                    _IsCodeUnlocked = value;
                    GDEDataManager.SetBool(_key, IsCodeUnlockedKey, _IsCodeUnlocked);
                }
            }
        }

        /// <summary>
        /// Integers follow the same change-only pattern through SetInt. For example, setting
        /// PriceHeart to 50 when it already holds 50 writes nothing.
        /// </summary>
        public int PriceHeart
        {
            get
            {
                return _PriceHeart;
            }
            set
            {
                if (_PriceHeart != value)
                {
                    _PriceHeart = value;
                    GDEDataManager.SetInt(_key, PriceHeartKey, _PriceHeart);
                }
            }
        }

        public int PriceStar
        {
            get
            {
                return _PriceStar;
            }
            set
            {
                if (_PriceStar != value)
                {
                    _PriceStar = value;
                    GDEDataManager.SetInt(_key, PriceStarKey, _PriceStar);
                }
            }
        }

        public int ItemIndex
        {
            get
            {
                return _ItemIndex;
            }
            set
            {
                if (_ItemIndex != value)
                {
                    _ItemIndex = value;
                    GDEDataManager.SetInt(_key, ItemIndexKey, _ItemIndex);
                }
            }
        }

        public int CodeUnlockIndex
        {
            get
            {
                return _CodeUnlockIndex;
            }
            set
            {
                if (_CodeUnlockIndex != value)
                {
                    _CodeUnlockIndex = value;
                    GDEDataManager.SetInt(_key, CodeUnlockIndexKey, _CodeUnlockIndex);
                }
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // String inequality compares by value, so assigning an equal string skips
                // SetString, and assigning null over null also counts as no change.
                if (_Name != value)
                {
                    _Name = value;
                    GDEDataManager.SetString(_key, NameKey, _Name);
                }
            }
        }

        public string UnlockRequirement
        {
            get
            {
                return _UnlockRequirement;
            }
            set
            {
                if (_UnlockRequirement != value)
                {
                    _UnlockRequirement = value;
                    GDEDataManager.SetString(_key, UnlockRequirementKey, _UnlockRequirement);
                }
            }
        }

        public Vector4 UnlockData
        {
            get
            {
                return _UnlockData;
            }
            set
            {
                // Unity's Vector4 inequality treats vectors that are extremely close as equal, so
                // a change smaller than that tolerance is neither kept nor written.
                if (_UnlockData != value)
                {
                    _UnlockData = value;
                    GDEDataManager.SetVector4(_key, UnlockDataKey, _UnlockData);
                }
            }
        }

        /// <summary>
        /// Starts with a "_gdeSchema" entry naming the CosmeticHead schema, then merges one entry
        /// set per property for all eleven keys, read through the public getters.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "CosmeticHead");
            dict.Merge(true, IsHideEar.ToGDEDict(IsHideEarKey));
            dict.Merge(true, IsDailyBonus.ToGDEDict(IsDailyBonusKey));
            dict.Merge(true, IsLevelUnlocked.ToGDEDict(IsLevelUnlockedKey));
            dict.Merge(true, IsCodeUnlocked.ToGDEDict(IsCodeUnlockedKey));
            dict.Merge(true, PriceHeart.ToGDEDict(PriceHeartKey));
            dict.Merge(true, PriceStar.ToGDEDict(PriceStarKey));
            dict.Merge(true, ItemIndex.ToGDEDict(ItemIndexKey));
            dict.Merge(true, CodeUnlockIndex.ToGDEDict(CodeUnlockIndexKey));
            dict.Merge(true, Name.ToGDEDict(NameKey));
            dict.Merge(true, UnlockRequirement.ToGDEDict(UnlockRequirementKey));
            dict.Merge(true, UnlockData.ToGDEDict(UnlockDataKey));
            return dict;
        }

        /// <summary>
        /// There is nothing to cascade: every member is a value type or a string, so this record
        /// has no child records to push to the manager.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        /// <summary>
        /// _key is set first so the later LoadFromSavedData reads under the right key. A null dict
        /// means only saved data is consulted; otherwise each field is filled from dict first and
        /// LoadFromSavedData then runs over it.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            // The TryGet calls write into the fields through out parameters, and the fields carry
            // these values into LoadFromSavedData below.
            dict.TryGetBool(IsHideEarKey, out _IsHideEar);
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
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            // Each Get call receives the field's current value as its last argument. That is the
            // value LoadFromDict just read, or the field's previous contents when this method is
            // called on its own.
            _key = dataKey;
            _IsHideEar = GDEDataManager.GetBool(_key, IsHideEarKey, _IsHideEar);
            _IsDailyBonus = GDEDataManager.GetBool(_key, IsDailyBonusKey, _IsDailyBonus);
            _IsLevelUnlocked = GDEDataManager.GetBool(_key, IsLevelUnlockedKey, _IsLevelUnlocked);
            _IsCodeUnlocked = GDEDataManager.GetBool(_key, IsCodeUnlockedKey, _IsCodeUnlocked);
            _PriceHeart = GDEDataManager.GetInt(_key, PriceHeartKey, _PriceHeart);
            _PriceStar = GDEDataManager.GetInt(_key, PriceStarKey, _PriceStar);
            _ItemIndex = GDEDataManager.GetInt(_key, ItemIndexKey, _ItemIndex);
            _CodeUnlockIndex = GDEDataManager.GetInt(_key, CodeUnlockIndexKey, _CodeUnlockIndex);
            _Name = GDEDataManager.GetString(_key, NameKey, _Name);
            _UnlockRequirement = GDEDataManager.GetString(_key, UnlockRequirementKey, _UnlockRequirement);
            _UnlockData = GDEDataManager.GetVector4(_key, UnlockDataKey, _UnlockData);
        }

        /// <summary>
        /// A fresh GUID string keys the copy, so the clone is registered as a record separate from
        /// the source.
        /// </summary>
        public GDECosmeticHeadData ShallowClone()
        {
            string newKey = Guid.NewGuid().ToString();
            // The object initializer goes through the setters, so a copied value is written to the
            // store only if it differs from the new object's default. For example, PriceStar 0,
            // IsHideEar false or a null Name are not written for the clone, while PriceStar 120
            // is.
            GDECosmeticHeadData newGDE = new GDECosmeticHeadData(newKey)
            {
                IsHideEar = this.IsHideEar,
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
            return newGDE;
        }

        /// <summary>
        /// Identical to ShallowClone, because every copied member is a value type or an immutable
        /// string and there is no shared reference to duplicate.
        /// </summary>
        public GDECosmeticHeadData DeepClone()
        {
            GDECosmeticHeadData cloneGDE = ShallowClone();
            return cloneGDE;
        }

        /// <summary>
        /// Resets the stored value, then fetches the record's dictionary from the manager and
        /// copies that key's value into the field directly, so no setter write follows the reset.
        /// </summary>
        public void Reset_IsHideEar()
        {
            GDEDataManager.ResetToDefault(_key, IsHideEarKey);
            Dictionary<string, object> dataDict;
            GDEDataManager.Get(_key, out dataDict);
            dataDict.TryGetBool(IsHideEarKey, out _IsHideEar);
        }

        public void Reset_IsDailyBonus()
        {
            GDEDataManager.ResetToDefault(_key, IsDailyBonusKey);
            Dictionary<string, object> dataDict;
            GDEDataManager.Get(_key, out dataDict);
            dataDict.TryGetBool(IsDailyBonusKey, out _IsDailyBonus);
        }

        public void Reset_IsLevelUnlocked()
        {
            GDEDataManager.ResetToDefault(_key, IsLevelUnlockedKey);
            Dictionary<string, object> dataDict;
            GDEDataManager.Get(_key, out dataDict);
            dataDict.TryGetBool(IsLevelUnlockedKey, out _IsLevelUnlocked);
        }

        public void Reset_IsCodeUnlocked()
        {
            GDEDataManager.ResetToDefault(_key, IsCodeUnlockedKey);
            Dictionary<string, object> dataDict;
            GDEDataManager.Get(_key, out dataDict);
            dataDict.TryGetBool(IsCodeUnlockedKey, out _IsCodeUnlocked);
        }

        /// <summary>
        /// The order matters: ResetToDefault runs before Get, so the field picks up the stored
        /// value after the reset rather than before it.
        /// </summary>
        public void Reset_PriceHeart()
        {
            GDEDataManager.ResetToDefault(_key, PriceHeartKey);
            Dictionary<string, object> dataDict;
            GDEDataManager.Get(_key, out dataDict);
            dataDict.TryGetInt(PriceHeartKey, out _PriceHeart);
        }

        public void Reset_PriceStar()
        {
            GDEDataManager.ResetToDefault(_key, PriceStarKey);
            Dictionary<string, object> dataDict;
            GDEDataManager.Get(_key, out dataDict);
            dataDict.TryGetInt(PriceStarKey, out _PriceStar);
        }

        public void Reset_ItemIndex()
        {
            GDEDataManager.ResetToDefault(_key, ItemIndexKey);
            Dictionary<string, object> dataDict;
            GDEDataManager.Get(_key, out dataDict);
            dataDict.TryGetInt(ItemIndexKey, out _ItemIndex);
        }

        public void Reset_CodeUnlockIndex()
        {
            GDEDataManager.ResetToDefault(_key, CodeUnlockIndexKey);
            Dictionary<string, object> dataDict;
            GDEDataManager.Get(_key, out dataDict);
            dataDict.TryGetInt(CodeUnlockIndexKey, out _CodeUnlockIndex);
        }

        public void Reset_Name()
        {
            GDEDataManager.ResetToDefault(_key, NameKey);
            Dictionary<string, object> dataDict;
            GDEDataManager.Get(_key, out dataDict);
            dataDict.TryGetString(NameKey, out _Name);
        }

        public void Reset_UnlockRequirement()
        {
            GDEDataManager.ResetToDefault(_key, UnlockRequirementKey);
            Dictionary<string, object> dataDict;
            GDEDataManager.Get(_key, out dataDict);
            dataDict.TryGetString(UnlockRequirementKey, out _UnlockRequirement);
        }

        public void Reset_UnlockData()
        {
            GDEDataManager.ResetToDefault(_key, UnlockDataKey);
            Dictionary<string, object> dataDict;
            GDEDataManager.Get(_key, out dataDict);
            dataDict.TryGetVector4(UnlockDataKey, out _UnlockData);
        }

        /// <summary>
        /// Resets all eleven keys in the store, then reloads the whole record through LoadFromDict
        /// with the dictionary the manager now returns. LoadFromDict in turn runs
        /// LoadFromSavedData.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, NameKey);
            GDEDataManager.ResetToDefault(_key, PriceHeartKey);
            GDEDataManager.ResetToDefault(_key, PriceStarKey);
            GDEDataManager.ResetToDefault(_key, ItemIndexKey);
            GDEDataManager.ResetToDefault(_key, UnlockRequirementKey);
            GDEDataManager.ResetToDefault(_key, IsHideEarKey);
            GDEDataManager.ResetToDefault(_key, UnlockDataKey);
            GDEDataManager.ResetToDefault(_key, IsDailyBonusKey);
            GDEDataManager.ResetToDefault(_key, IsLevelUnlockedKey);
            GDEDataManager.ResetToDefault(_key, IsCodeUnlockedKey);
            GDEDataManager.ResetToDefault(_key, CodeUnlockIndexKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}
