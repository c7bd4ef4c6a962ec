/*
 * Holds a list of CosmeticHead records stored under this record's single CosmeticHeadList key. The
 * list is a public field, so edits stay in memory until Set_CosmeticHeadList writes it through
 * GDEDataManager. The update, deep-clone and reset methods recurse into each contained record.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDECosmeticHeadInventoryData : IGDEData
    {
        private static string CosmeticHeadListKey = "CosmeticHeadList";

        /// <summary>
        /// This field has no setter logic, so adding, removing or replacing entries is not stored
        /// until Set_CosmeticHeadList is called.
        /// </summary>
        public List<GDECosmeticHeadData> CosmeticHeadList;

        public GDECosmeticHeadInventoryData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName<GDECosmeticHeadInventoryData>(), key);
        }

        public void Set_CosmeticHeadList()
        {
            GDEDataManager.SetCustomList(_key, CosmeticHeadListKey, CosmeticHeadList);
        }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "CosmeticHeadInventory");
            dict.Merge(true, CosmeticHeadList.ToGDEDict(CosmeticHeadListKey));
            return dict;
        }

        /// <summary>
        /// Asks the manager to update each child record, then lets the child cascade its own items.
        /// A null list does nothing.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
            if (CosmeticHeadList != null)
            {
                for (int i = 0; i < CosmeticHeadList.Count; i++)
                {
                    GDEDataManager.UpdateItem(CosmeticHeadList[i], rebuildKeyList);
                    CosmeticHeadList[i].UpdateCustomItems(rebuildKeyList);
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

            dict.TryGetCustomList(CosmeticHeadListKey, out CosmeticHeadList);
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            CosmeticHeadList = GDEDataManager.GetCustomList<GDECosmeticHeadData>(_key, CosmeticHeadListKey, CosmeticHeadList);
        }

        public GDECosmeticHeadInventoryData ShallowClone()
        {
            string newKey = Guid.NewGuid().ToString();
            GDECosmeticHeadInventoryData newGDE = new GDECosmeticHeadInventoryData(newKey)
            {
                CosmeticHeadList = this.CosmeticHeadList == null ? null : new List<GDECosmeticHeadData>(this.CosmeticHeadList),
            };
            newGDE.Set_CosmeticHeadList();
            return newGDE;
        }

        public GDECosmeticHeadInventoryData DeepClone()
        {
            GDECosmeticHeadInventoryData cloneGDE = ShallowClone();
            // Replaces the shallow copy with a new list of per-item DeepClones, each under its own
            // new GUID key. A null source list yields an empty list here, not null.
            cloneGDE.CosmeticHeadList = new List<GDECosmeticHeadData>();
            if (this.CosmeticHeadList != null)
            {
                foreach(GDECosmeticHeadData item in this.CosmeticHeadList)
                {
                    cloneGDE.CosmeticHeadList.Add(item.DeepClone());
                }
            }
            cloneGDE.Set_CosmeticHeadList();
            return cloneGDE;
        }

        /// <summary>
        /// After resetting the stored list, reads it back twice, once from the manager's dictionary
        /// and once through GetCustomList. It then calls ResetAll on every contained record, so the
        /// reset cascades into each child.
        /// </summary>
        public void Reset_CosmeticHeadList()
        {
            GDEDataManager.ResetToDefault(_key, CosmeticHeadListKey);
            Dictionary<string, object> dataDict;
            GDEDataManager.Get(_key, out dataDict);
            dataDict.TryGetCustomList(CosmeticHeadListKey, out CosmeticHeadList);
            CosmeticHeadList = GDEDataManager.GetCustomList<GDECosmeticHeadData>(_key, CosmeticHeadListKey, CosmeticHeadList);
            CosmeticHeadList?.ForEach(x => x.ResetAll());
        }

        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, CosmeticHeadListKey);
            Reset_CosmeticHeadList();
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}
