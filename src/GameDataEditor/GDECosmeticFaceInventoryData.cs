/*
 * Holds a list of cosmetic face items under one key and keeps that list in step with
 * GDEDataManager. Unlike the face type's properties, the list is a public field, so changes reach
 * GDEDataManager only when Set_CosmeticFaceList is called. Loading, saving, resetting and cloning
 * follow the face type's pattern, and each face is handled through its own methods.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDECosmeticFaceInventoryData : IGDEData
    {
        
        public GDECosmeticFaceInventoryData( string key ) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }
        
        /// <summary>
        /// Public field with no setter logic; after replacing or editing it, call
        /// Set_CosmeticFaceList to store it.
        /// </summary>
        [SerializeField] public  List<GDECosmeticFaceData> CosmeticFaceList;
        private static string CosmeticFaceListKey = "CosmeticFaceList";
                
        public  void Set_CosmeticFaceList()
		{
			GDEDataManager.SetCustomList<GDECosmeticFaceData>( _key, CosmeticFaceListKey, CosmeticFaceList );
		}

        public override Dictionary<string, object> SaveToDict()
        {
            var dataDict = new Dictionary<string, object>();
            dataDict.Add("_gdeSchema", "CosmeticFaceInventory");
            dataDict.Merge(true, ToGDEDictExtensions.ToGDEDict<GDECosmeticFaceData>( this.CosmeticFaceList, CosmeticFaceListKey ));
            return dataDict;
        }

        /// <summary>
        /// Passes each face to GDEDataManager.UpdateItem and then calls the face's own
        /// UpdateCustomItems; a null list is skipped.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
            if (CosmeticFaceList != null)
            {
                for (int i = 0; i < CosmeticFaceList.Count; i++)
                {
                    GDEDataManager.UpdateItem(CosmeticFaceList[i], rebuildKeyList);
                    CosmeticFaceList[i].UpdateCustomItems(rebuildKeyList);
                }
            }
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            this._key = dataKey;

            if (dict == null)
            {
                LoadFromSavedData(dataKey);
            }
            else
            {
                // The list is read from the dictionary before LoadFromSavedData, so it becomes the
                // third argument of GetCustomList.
                dict.TryGetCustomList<GDECosmeticFaceData>( CosmeticFaceListKey, out this.CosmeticFaceList );
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            this._key = dataKey;
			this.CosmeticFaceList = GDEDataManager.GetCustomList<GDECosmeticFaceData>( _key, CosmeticFaceListKey, CosmeticFaceList );
        }

        public GDECosmeticFaceInventoryData ShallowClone()
        {
            string newKeyName = System.Guid.NewGuid().ToString();
            var newCopy = new
            GDECosmeticFaceInventoryData( newKeyName );
			// Copies the list but not its faces, so both items share the same face objects; a null
			// list stays null.
			newCopy.CosmeticFaceList = CosmeticFaceList == null ? null : new List<GDECosmeticFaceData>(CosmeticFaceList);
			newCopy.Set_CosmeticFaceList();
            return newCopy;
        }

        public GDECosmeticFaceInventoryData DeepClone()
        {
            var newCopy = this.ShallowClone();
			// Starts from an empty list even when the original is null, so a deep copy of a null
			// list ends up empty, unlike ShallowClone; each face gets its own clone under a new
			// GUID key, and the replaced list is stored again.
			newCopy.CosmeticFaceList = new List<GDECosmeticFaceData>();
				if (CosmeticFaceList != null)
				{
					foreach (GDECosmeticFaceData origVal in CosmeticFaceList)
					{
						newCopy.CosmeticFaceList.Add(origVal.DeepClone());
					}
				}
			newCopy.Set_CosmeticFaceList();
            return newCopy;
        }

        public void Reset_CosmeticFaceList()
        {
            GDEDataManager.ResetToDefault( _key, CosmeticFaceListKey );
            Dictionary<string, object> thisData;
            GDEDataManager.Get( _key, out thisData );
            thisData.TryGetCustomList<GDECosmeticFaceData>( CosmeticFaceListKey, out this.CosmeticFaceList );
			// The list just read from the item's dictionary is passed to GetCustomList as its
			// third argument, and the result replaces it.
			this.CosmeticFaceList = GDEDataManager.GetCustomList<GDECosmeticFaceData>( _key, CosmeticFaceListKey, CosmeticFaceList );
            if (this.CosmeticFaceList != null)
            {
                // Each face then resets its own fields and reloads them.
                this.CosmeticFaceList.ForEach(x => x.ResetAll());
            }
        }

        public void ResetAll()
        {
            // The list key is reset here and again inside Reset_CosmeticFaceList before the final
            // reload through LoadFromDict.
            GDEDataManager.ResetToDefault( _key, CosmeticFaceListKey );
            Reset_CosmeticFaceList();
            Dictionary<string, object> thisData;
            GDEDataManager.Get( _key, out thisData );
            LoadFromDict(_key, thisData);
        }
    }
}
