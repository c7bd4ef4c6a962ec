using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prefabs of the shop and the item box: a stock slot of the slot machine, a set button, a
/// set's group, an item entry, and an icon per set. The item itself (Item/&lt;name&gt;) is put in
/// by the scripts.
/// </summary>
public static partial class Prefabs
{
    static partial void RegisterShopPrefabs()
    {
        Engine.RegisterPrefab("Shop_UI_Item", ShopItem);
        Engine.RegisterPrefab("Invt_TopBtn", InventoryTopButton);
        Engine.RegisterPrefab("InventorySet_GRP", () => Build.Obj("InventorySet_GRP"));
        Engine.RegisterPrefab("Invt_UI_Object", InventoryItem);
        foreach (string setName in Scenes.SetNames())
            Engine.RegisterPrefab("SetIcon/" + setName, () => Build.Sprite());
    }

    /// <summary>A stock slot: the rarity star behind it first; the item goes in as the second child.</summary>
    static GameObject ShopItem()
    {
        GameObject slot = Build.Obj("Shop_UI_Item");
        slot.AddComponent<Shop_Item>();
        Build.Image("ShopItemStar", slot);
        return slot;
    }

    /// <summary>A set button: the set's icon, its name, and the "new" badge.</summary>
    static GameObject InventoryTopButton()
    {
        GameObject button = Build.Obj("Invt_TopBtn");
        button.AddComponent<Image>().sprite = Build.Sprite();
        button.AddComponent<InventoryTopButton>();
        Build.Text("InvtTopBtnName", button);
        Build.Text("InvtTopBtnNew", button, "New");
        return button;
    }

    /// <summary>An item entry: its look while none is owned (unlit) and once owned (lit); the item goes in after.</summary>
    static GameObject InventoryItem()
    {
        GameObject entry = Build.Obj("Invt_UI_Object");
        entry.AddComponent<UI_InvtItem>();
        GameObject look = Build.Obj("InvtItemLook", entry);
        Build.Obj("InvtItemUnlit", look);
        Build.Obj("InvtItemLit", look, false);
        return entry;
    }
}
