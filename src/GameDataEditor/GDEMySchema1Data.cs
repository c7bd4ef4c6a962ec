/*
 * Wraps one MySchema1 entry: a flag cached in a private field behind a change-checking setter, and
 * a public list of scene objects that callers edit directly and then push with Set_objectList.
 * Loading, resetting and cloning follow the same dictionary-then-manager steps as the other data
 * classes in this namespace.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    public class GDEMySchema1Data : IGDEData
    {
    #region Variables
        private bool _isVisible;
        /// <summary>
        /// This field is public and has no setter logic, so changes to the list reach the manager
        /// only when Set_objectList is called.
        /// </summary>
        public List< GameObject > objectList;
    #endregion

        public GDEMySchema1Data( string key ) : base(key)
        {
            GDEDataManager.RegisterItem( this.SchemaName(), key);
        }

    #region Properties
        /// <summary>
        /// Setting the same value again makes no SetBool call.
        /// </summary>
        public bool isVisible 
        { 
            get { return _isVisible; }
            set { 
                if (_isVisible != value) {
                    _isVisible = value;
                    GDEDataManager.SetBool(_key, isVisibleKey, _isVisible);
                }
            }
        }

        public void Set_objectList() {
            // Writes the list as it stands under this entry's key.
            GDEDataManager.SetUnityObjectList(_key, objectListKey, objectList);
        }
    #endregion

        public override Dictionary< string, object > SaveToDict()
        {
            var dict = new Dictionary< string, object >();
            dict.Add( "_gdeSchema", "MySchema1" );
            dict.Merge( true, isVisible.ToGDEDict(isVisibleKey) );
            dict.Merge( true, objectList.ToGDEDict(objectListKey) );
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        public override void LoadFromDict(string dataKey, Dictionary< string, object > dict)
        {
            _key = dataKey;

            if (dict==null)
                LoadFromSavedData(dataKey);

            if (dict!=null) {
                dict.TryGetBool(isVisibleKey, out _isVisible);
                dict.TryGetGameObjectList(objectListKey, out objectList);

                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;

            _isVisible = GDEDataManager.GetBool(_key, isVisibleKey, _isVisible);
            objectList = GDEDataManager.GetUnityObjectList< GameObject >(_key, objectListKey, objectList);
        }

    #region Data Accessors
        
        /// <summary>
        /// Copies the flag through its setter and copies the stored string list for objectList from
        /// this entry to the clone's key. It then gives the clone a new list holding the same
        /// GameObject references and writes it with Set_objectList.
        /// </summary>
        public GDEMySchema1Data ShallowClone() {
            string tmp_key = System.Guid.NewGuid().ToString();
            var myClone = new GDEMySchema1Data( tmp_key );
            myClone.isVisible = this.isVisible;
            Dictionary< string , object > outDict;
            GDEDataManager.Get(_key, out outDict);
            List< string > outList;
            outDict.TryGetStringList(objectListKey, out outList);
            GDEDataManager.SetStringList(myClone.Key, objectListKey, outList);
            // A null list stays null. Otherwise only the list object is new, so both entries point
            // at the same scene objects.
            myClone.objectList = this.objectList == null ? null : new List< GameObject>(this.objectList);
            myClone.Set_objectList();

            return myClone;
        }

        public GDEMySchema1Data DeepClone() {
            var clone = this.ShallowClone();

            return clone;
        }

        public void Reset_isVisible() {
            GDEDataManager.ResetToDefault(_key, isVisibleKey);
            Dictionary< string , object > outDict;
            GDEDataManager.Get(_key, out outDict);
            outDict.TryGetBool(isVisibleKey, out _isVisible);
        }

        /// <summary>
        /// Reads the restored list straight into the public field, so the previous list object is
        /// replaced rather than cleared.
        /// </summary>
        public void Reset_objectList() {
            GDEDataManager.ResetToDefault(_key, objectListKey);
            Dictionary< string , object > outDict;
            GDEDataManager.Get(_key, out outDict);
            outDict.TryGetGameObjectList(objectListKey, out objectList);
        }


        /// <summary>
        /// Resets both keys, then reloads every field through LoadFromDict.
        /// </summary>
        public void ResetAll() {
            GDEDataManager.ResetToDefault(_key, isVisibleKey);
            GDEDataManager.ResetToDefault(_key, objectListKey);

            Dictionary< string , object > outDict;
            GDEDataManager.Get(_key, out outDict);
            LoadFromDict(_key, outDict);
        }

    #endregion

    #region static keys
        static string isVisibleKey = "isVisible";
        static string objectListKey = "objectList";
    #endregion
    }
}
