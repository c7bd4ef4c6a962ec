using UnityEngine;

/// <summary>
/// The cat room's way out: the menu button (MenuCascade, tap Menu ClickCascadeButton) and the
/// bottom buttons it slides in and out (CascadeUI_Listener with the clip "Cascade_BtmButton"),
/// which lead to the other scenes through ButtonManager (tap Managers GoToShopScene|
/// GoToInventoryScene|GoToCosmeticScene). The transition screen is every scene's (Scenes.Common).
/// </summary>
public static partial class CatScene
{
    static partial void BuildNavigation()
    {
        global::Build.Text("Menu", m_Canvas, "Menu").gameObject.AddComponent<MenuCascade>();

        GameObject buttons = global::Build.Obj("MenuButtons", m_Canvas);
        CascadeUI_Listener cascade = buttons.AddComponent<CascadeUI_Listener>();
        cascade.m_ScaleGrpAnim = global::Build.Anim(buttons, "Cascade_BtmButton");
        global::Build.Text("MenuShop", buttons, "Shop");
        global::Build.Text("MenuItems", buttons, "Items");
        global::Build.Text("MenuWardrobe", buttons, "Wardrobe");
    }
}
