/*
 * Wraps one Test2 entry whose only field is a public list of nested GDETestData objects. Callers
 * edit the list and push it with Set_testlist. UpdateCustomItems and the clone and reset methods
 * also reach into each element, so work on this entry carries down to its children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    public class GDETest2Data : IGDEData
    {
    #region Variables
        public List< GDETestData > testlist;
    #endregion

        public GDETest2Data( string key ) : base(key)
        {
            GDEDataManager.RegisterItem( this.SchemaName(), key);
        }

    #region Properties
        public void Set_testlist() {
            GDEDataManager.SetCustomList< GDETestData >(_key, testlistKey, testlist);
        }
    #endregion

        public override Dictionary< string, object > SaveToDict()
        {
            var dict = new Dictionary< string, object >();
            dict.Add( "_gdeSchema", "Test2" );
            dict.Merge( true, testlist.ToGDEDict< GDETestData >(testlistKey) );
            return dict;
        }

        /// <summary>
        /// Hands each element to the manager's UpdateItem before recursing into that element, so
        /// nested items are processed parent first. A null list is skipped.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
            if (testlist!=null) {
                for (int i=0;i<testlist.Count;i++) {
                    GDEDataManager.UpdateItem(testlist[i], rebuildKeyList);
                    testlist[i].UpdateCustomItems(rebuildKeyList);
                }
            }
        }

        public override void LoadFromDict(string dataKey, Dictionary< string, object > dict)
        {
            _key = dataKey;

            if (dict==null)
                LoadFromSavedData(dataKey);

            if (dict!=null) {
                dict.TryGetCustomList< GDETestData >(testlistKey, out testlist);

                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;

            testlist = GDEDataManager.GetCustomList< GDETestData >(_key, testlistKey, testlist);
        }

    #region Data Accessors
        
        public GDETest2Data ShallowClone() {
            string tmp_key = System.Guid.NewGuid().ToString();
            var myClone = new GDETest2Data( tmp_key ) { 
            };
            // The clone gets a new list holding the same element objects, so both entries share
            // their GDETestData instances.
            myClone.testlist = this.testlist == null ? null : new List< GDETestData>(this.testlist);
            myClone.Set_testlist();

            return myClone;
        }

        public GDETest2Data DeepClone() {
            var clone = this.ShallowClone();
            // Unlike ShallowClone, this turns a null list into an empty list and replaces each
            // element with its own DeepClone before Set_testlist writes the list again.
            clone.testlist = new List< GDETestData>();
            if (testlist!=null) {
                foreach (var value in testlist) {
                    clone.testlist.Add(value.DeepClone());
                }
            }
            clone.Set_testlist();

            return clone;
        }

        public void Reset_testlist() {
            GDEDataManager.ResetToDefault(_key, testlistKey);
            Dictionary< string , object > outDict;
            GDEDataManager.Get(_key, out outDict);
            outDict.TryGetCustomList< GDETestData >(testlistKey, out testlist);
            // As in LoadFromDict, the list just read from the dictionary is passed to
            // GetCustomList with the key, and then every element's own ResetAll runs.
            testlist = GDEDataManager.GetCustomList< GDETestData >(_key, testlistKey, testlist);
            testlist?.ForEach(x => x.ResetAll());
        }


        public void ResetAll() {
            GDEDataManager.ResetToDefault(_key, testlistKey);
            // Reset_testlist resets the same key again and resets each element, and LoadFromDict
            // then reloads testlist from the fetched entry.
            Reset_testlist();

            Dictionary< string , object > outDict;
            GDEDataManager.Get(_key, out outDict);
            LoadFromDict(_key, outDict);
        }

    #endregion

    #region static keys
        static string testlistKey = "testlist";
    #endregion
    }
}
