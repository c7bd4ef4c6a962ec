/*
 * Holds a list of GDEInventoryData records, each of which holds its own item list.
 * UpdateCustomItems, DeepClone and Reset_InventoryList therefore reach two levels down through the
 * children's matching methods. The list lives in a public field and is stored only by
 * Set_InventoryList.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEInventoryListData : IGDEData
    {
        private static string InventoryListKey = "InventoryList";

        /// <summary>
        /// Edits to this list are not persisted until Set_InventoryList is called.
        /// </summary>
        public List<GDEInventoryData> InventoryList;

        public GDEInventoryListData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName<GDEInventoryListData>(), key);
        }

        public void Set_InventoryList()
        {
            GDEDataManager.SetCustomList(_key, InventoryListKey, InventoryList);
        }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "InventoryList");
            dict.Merge(true, InventoryList.ToGDEDict(InventoryListKey));
            return dict;
        }

        /// <summary>
        /// Updates each inventory and then lets it cascade into its items, so one call walks the
        /// whole tree. A null list is skipped.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
            if (InventoryList != null)
            {
                for (int i = 0; i < InventoryList.Count; i++)
                {
                    GDEDataManager.UpdateItem(InventoryList[i], rebuildKeyList);
                    InventoryList[i].UpdateCustomItems(rebuildKeyList);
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

            dict.TryGetCustomList(InventoryListKey, out InventoryList);
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            InventoryList = GDEDataManager.GetCustomList<GDEInventoryData>(_key, InventoryListKey, InventoryList);
        }

        public GDEInventoryListData ShallowClone()
        {
            string newKey = Guid.NewGuid().ToString();
            GDEInventoryListData newGDE = new GDEInventoryListData(newKey)
            {
                InventoryList = this.InventoryList == null ? null : new List<GDEInventoryData>(this.InventoryList),
            };
            newGDE.Set_InventoryList();
            return newGDE;
        }

        public GDEInventoryListData DeepClone()
        {
            GDEInventoryListData cloneGDE = ShallowClone();
            // Each inventory's DeepClone also deep-clones its items, so every record in the copied
            // tree gets a new GUID key. A null source list becomes an empty list.
            cloneGDE.InventoryList = new List<GDEInventoryData>();
            if (this.InventoryList != null)
            {
                foreach(GDEInventoryData item in this.InventoryList)
                {
                    cloneGDE.InventoryList.Add(item.DeepClone());
                }
            }
            cloneGDE.Set_InventoryList();
            return cloneGDE;
        }

        public void Reset_InventoryList()
        {
            GDEDataManager.ResetToDefault(_key, InventoryListKey);
            Dictionary<string, object> dataDict;
            GDEDataManager.Get(_key, out dataDict);
            dataDict.TryGetCustomList(InventoryListKey, out InventoryList);
            InventoryList = GDEDataManager.GetCustomList<GDEInventoryData>(_key, InventoryListKey, InventoryList);
            // Cascades ResetAll to every inventory, which in turn resets each inventory's items.
            InventoryList?.ForEach(x => x.ResetAll());
        }

        /// <summary>
        /// Resets the key, runs the cascading Reset_InventoryList, then reloads the list through
        /// LoadFromDict.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, InventoryListKey);
            Reset_InventoryList();
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}
