using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The UI item objects spawned for one inventory set.
/// </summary>
[System.Serializable]
public class Inventory
{
    public List<GameObject> s_UI_ItemList;
}
