/*
 * Holds a list of cosmetic body records, stored as one custom-list entry under this item's key.
 * The public CosmeticBodyList field can be edited freely, but only Set_CosmeticBodyList hands it
 * to GDEDataManager, so callers must call it after editing the list. Loading follows the same
 * dictionary-then-GDEDataManager order as the element class, and UpdateCustomItems and
 * Reset_CosmeticBodyList reach into each element.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;
namespace GameDataEditor
{
    public class GDECosmeticBodyInventoryData : IGDEData
    {
        private static string CosmeticBodyListKey = "CosmeticBodyList";
        public List<GDECosmeticBodyData> CosmeticBodyList;
        public GDECosmeticBodyInventoryData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);

        }
        public void Set_CosmeticBodyList()
        {
            GDEDataManager.SetCustomList<GDECosmeticBodyData>(_key, CosmeticBodyListKey, CosmeticBodyList);
        }

        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "CosmeticBodyInventory");
            dict.Merge(true,CosmeticBodyList.ToGDEDict<GDECosmeticBodyData>(CosmeticBodyListKey)); 
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {
            // A null list is skipped; otherwise each element goes to GDEDataManager.UpdateItem and
            // then updates its own custom items, which for GDECosmeticBodyData does nothing.
            if (CosmeticBodyList != null) {
                for ( int i = 0; i < CosmeticBodyList.Count; i++) {
                    GDEDataManager.UpdateItem(CosmeticBodyList[i], rebuildKeyList);
                    CosmeticBodyList[i].UpdateCustomItems(rebuildKeyList);
                }
            }
        }
        
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if(dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }
            dict.TryGetCustomList(CosmeticBodyListKey, out CosmeticBodyList);
            LoadFromSavedData(dataKey);
        }
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            CosmeticBodyList = GDEDataManager.GetCustomList<GDECosmeticBodyData>(_key, CosmeticBodyListKey, CosmeticBodyList );
        }

        public GDECosmeticBodyInventoryData ShallowClone()
		{
            var newKey = System.Guid.NewGuid().ToString();
            var clone = new GDECosmeticBodyInventoryData(newKey); 
            // Copies only the list container, so both inventories hold the same element objects
            // and a change to an element shows in both.
            clone.CosmeticBodyList = CosmeticBodyList == null ? null : new List<GDECosmeticBodyData>(CosmeticBodyList);
            clone.Set_CosmeticBodyList();
            return clone; 
        }

        public GDECosmeticBodyInventoryData DeepClone()
        {
            var clone = ShallowClone();
            // Replaces the shared list with element copies that each get their own GUID key. A
            // null source list becomes an empty list here, whereas ShallowClone keeps it null.
            clone.CosmeticBodyList = new List<GDECosmeticBodyData>();
            if (CosmeticBodyList != null) {
                foreach (var d in CosmeticBodyList) {
                    clone.CosmeticBodyList.Add(d.DeepClone());
                }
            }
            // Writes again because ShallowClone already stored the shared list under the new key.
            clone.Set_CosmeticBodyList();
            return clone; 
        }

        public void Reset_CosmeticBodyList()
        {
            GDEDataManager.ResetToDefault(_key, CosmeticBodyListKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetCustomList(CosmeticBodyListKey, out CosmeticBodyList);
            CosmeticBodyList = GDEDataManager.GetCustomList<GDECosmeticBodyData>(_key, CosmeticBodyListKey, CosmeticBodyList );
            // Each element's ResetAll restores that element's own ten fields, and the ?. skips
            // this step when the list is null.
            CosmeticBodyList?.ForEach(x => x.ResetAll());
        }

        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, CosmeticBodyListKey);
            Reset_CosmeticBodyList();
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key,dict);
        }
    }
}
