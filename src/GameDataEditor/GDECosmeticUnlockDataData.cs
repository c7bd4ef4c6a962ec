/*
 * Holds one CosmeticUnlockData record with a single Vector4 value. The setter writes it through
 * GDEDataManager, and LoadFromDict and LoadFromSavedData reload it. It follows the same key, clone
 * and reset scheme as the other record types and has no child records to cascade.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;

namespace GameDataEditor
{
    public class GDECosmeticUnlockDataData : IGDEData
    {
        private static string UnlockDataKey = "UnlockData";

        private Vector4 _UnlockData;

        public GDECosmeticUnlockDataData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName<GDECosmeticUnlockDataData>(), key);
        }

        public Vector4 UnlockData
        {
            get
            {
                return _UnlockData;
            }
            // The value is written only on change. For example, assigning Vector4.zero to a
            // freshly built record, whose field starts at zero, stores nothing.
            set
            {
                if (_UnlockData != value)
                {
                    _UnlockData = value;
                    GDEDataManager.SetVector4(_key, UnlockDataKey, _UnlockData);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "CosmeticUnlockData");
            dict.Merge(true, UnlockData.ToGDEDict(UnlockDataKey));
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            // The value from dict, if present, lands in the field first and is then passed as the
            // last argument of GetVector4 in LoadFromSavedData.
            dict.TryGetVector4(UnlockDataKey, out _UnlockData);
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _UnlockData = GDEDataManager.GetVector4(_key, UnlockDataKey, _UnlockData);
        }

        public GDECosmeticUnlockDataData ShallowClone()
        {
            string newKey = Guid.NewGuid().ToString();
            // Because the copy goes through the setter, a zero UnlockData on the source is not
            // written for the clone.
            GDECosmeticUnlockDataData newGDE = new GDECosmeticUnlockDataData(newKey)
            {
                UnlockData = this.UnlockData,
            };
            return newGDE;
        }

        public GDECosmeticUnlockDataData DeepClone()
        {
            GDECosmeticUnlockDataData cloneGDE = ShallowClone();
            return cloneGDE;
        }

        /// <summary>
        /// The field is refreshed from the manager's dictionary after the reset, without going
        /// through the setter.
        /// </summary>
        public void Reset_UnlockData()
        {
            GDEDataManager.ResetToDefault(_key, UnlockDataKey);
            Dictionary<string, object> dataDict;
            GDEDataManager.Get(_key, out dataDict);
            dataDict.TryGetVector4(UnlockDataKey, out _UnlockData);
        }

        /// <summary>
        /// Resets the single key, then reloads the whole record from the manager's current
        /// dictionary.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, UnlockDataKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}
