/*
 * Wraps one "Test" schema item that holds an int and a float list. It loads them from a
 * dictionary, then from saved data through GDEDataManager, and writes changes back under the
 * item's key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{		
	public class GDETestData : IGDEData
	{
		private static string test1Key = "test1";
		private int _test1 = 0;
		public int test1
		{
			set
			{
				// Only a real change is written to the manager, so assigning the same value causes
				// no save.
				if(_test1 != value)
				{				
					_test1 = value;
					GDEDataManager.SetInt(_key, test1Key, _test1);
				}
			}
			get
			{
				return _test1;
			}
		}

		private static string test2Key = "test2";
		/// <summary>
		/// Changing this list in place is not persisted; call Set_test2 afterwards.
		/// </summary>
		public List<float> test2;
		public void Set_test2()
		{
			GDEDataManager.SetFloatList(_key, test2Key, test2);
		}

		public GDETestData(string key): base(key)
		{
			GDEDataManager.RegisterItem(this.SchemaName(), key);
		}
		
		public override Dictionary<string, object> SaveToDict ()
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add("_gdeSchema", "Test");
			dict.Merge(true, this.test1.ToGDEDict(test1Key));
			dict.Merge(true, test2.ToGDEDict(test2Key));
			return dict;
		}

		public override void UpdateCustomItems (bool rebuildKeyList = true)
		{
		}
		
		public override void LoadFromDict (string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
			if (dict == null)
			{
				LoadFromSavedData(dataKey);
				return;
			}
			
			// Dictionary values serve as defaults; LoadFromSavedData then replaces them with any
			// saved values.
			dict.TryGetInt(test1Key, out _test1);
			dict.TryGetFloatList(test2Key, out test2);
			
			LoadFromSavedData(dataKey);
		}
		
		public override void LoadFromSavedData (string dataKey)
		{
			_key = dataKey;
			// The current field is the fallback, so a missing saved value keeps what the
			// dictionary supplied.
			_test1 = GDEDataManager.GetInt(_key, test1Key,_test1);
			test2 = GDEDataManager.GetFloatList (_key, test2Key, test2);
		}
		
		public GDETestData ShallowClone()
		{
			// A fresh GUID key keeps the clone's saved values apart from this item's.
			string uniqueKey = System.Guid.NewGuid().ToString();
			
			GDETestData clone = new GDETestData(uniqueKey);
			clone.test1 = test1;
			// Copying the list keeps the two items' lists independent, and Set_test2 saves it
			// because list assignment alone does not.
			clone.test2 = test2 == null ? null : new List<float>(test2);			
			clone.Set_test2();
			return clone;
		}		
		
		public GDETestData DeepClone()
		{
			GDETestData clone = ShallowClone();
			return clone;
		}		
		
		public void Reset_test1()
		{
			GDEDataManager.ResetToDefault(_key, test1Key);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key,out dict);
			// The field is reread from the manager after the reset so it matches the stored
			// default.
			dict.TryGetInt(test1Key, out _test1);
		}
		public void Reset_test2()
		{
			GDEDataManager.ResetToDefault(_key, test2Key);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key,out dict);
			dict.TryGetFloatList(test2Key, out test2);
		}
		
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(_key, test1Key);
			GDEDataManager.ResetToDefault(_key, test2Key);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key,out dict);
			LoadFromDict(_key, dict);
		}
	}
}
