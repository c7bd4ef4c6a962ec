/*
 * Holds one Inventory record: a Name string with a write-through setter and a list of GDEItemData
 * records held in a public field. Name changes reach GDEDataManager immediately, while the list is
 * written only by Set_ItemList. The update, deep-clone and reset methods recurse into each item in
 * the list.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEInventoryData : IGDEData
    {
        private static string NameKey = "Name";
        private static string ItemListKey = "ItemList";

        private string _Name;
        /// <summary>
        /// Public field with no setter, so list edits are stored only when Set_ItemList is called.
        /// </summary>
        public List<GDEItemData> ItemList;

        public GDEInventoryData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName<GDEInventoryData>(), key);
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    GDEDataManager.SetString(_key, NameKey, _Name);
                }
            }
        }

        public void Set_ItemList()
        {
            GDEDataManager.SetCustomList(_key, ItemListKey, ItemList);
        }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Inventory");
            dict.Merge(true, Name.ToGDEDict(NameKey));
            dict.Merge(true, ItemList.ToGDEDict(ItemListKey));
            return dict;
        }

        /// <summary>
        /// For each item, the manager updates the item and the item then cascades into its own
        /// children. A null list is skipped.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
            if (ItemList != null)
            {
                for (int i = 0; i < ItemList.Count; i++)
                {
                    GDEDataManager.UpdateItem(ItemList[i], rebuildKeyList);
                    ItemList[i].UpdateCustomItems(rebuildKeyList);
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

            // Name and ItemList are read from dict first, and LoadFromSavedData then runs with
            // those values already in the fields.
            dict.TryGetString(NameKey, out _Name);
            dict.TryGetCustomList(ItemListKey, out ItemList);
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _Name = GDEDataManager.GetString(_key, NameKey, _Name);
            ItemList = GDEDataManager.GetCustomList<GDEItemData>(_key, ItemListKey, ItemList);
        }

        public GDEInventoryData ShallowClone()
        {
            string newKey = Guid.NewGuid().ToString();
            GDEInventoryData newGDE = new GDEInventoryData(newKey)
            {
                Name = this.Name,
                ItemList = this.ItemList == null ? null : new List<GDEItemData>(this.ItemList),
            };
            newGDE.Set_ItemList();
            return newGDE;
        }

        public GDEInventoryData DeepClone()
        {
            GDEInventoryData cloneGDE = ShallowClone();
            // Builds a new list of item DeepClones, each with its own new key, and stores it
            // again. A null source list becomes an empty list.
            cloneGDE.ItemList = new List<GDEItemData>();
            if (this.ItemList != null)
            {
                foreach(GDEItemData item in this.ItemList)
                {
                    cloneGDE.ItemList.Add(item.DeepClone());
                }
            }
            cloneGDE.Set_ItemList();
            return cloneGDE;
        }

        public void Reset_Name()
        {
            GDEDataManager.ResetToDefault(_key, NameKey);
            Dictionary<string, object> dataDict;
            GDEDataManager.Get(_key, out dataDict);
            dataDict.TryGetString(NameKey, out _Name);
        }

        public void Reset_ItemList()
        {
            GDEDataManager.ResetToDefault(_key, ItemListKey);
            Dictionary<string, object> dataDict;
            GDEDataManager.Get(_key, out dataDict);
            dataDict.TryGetCustomList(ItemListKey, out ItemList);
            ItemList = GDEDataManager.GetCustomList<GDEItemData>(_key, ItemListKey, ItemList);
            // Cascades the reset into every item after the list itself has been reloaded.
            ItemList?.ForEach(x => x.ResetAll());
        }

        /// <summary>
        /// Resets both keys, runs the cascading list reset, then reloads Name and ItemList through
        /// LoadFromDict.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, NameKey);
            GDEDataManager.ResetToDefault(_key, ItemListKey);
            Reset_ItemList();
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}
