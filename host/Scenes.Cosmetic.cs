using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The wardrobe (scene `cosmetic`): the every-scene objects, CameraZoom on the camera, and the
/// wardrobe (CCosmeticInventoryManager, tap Wardrobe CustomizeHeadMode|CustomizeFaceMode|
/// CustomizeBodyMode|CycleCosmetic ±1|BuyItem true|false|EquipCosmetic|ExitCusomizeMode) with its
/// three head, face and body button groups and the cats to dress (tap WardrobeCat{i} SwapCat).
/// Back to the room: tap Managers RestartGame.
/// </summary>
public static partial class Scenes
{
    static partial void RegisterCosmeticScene()
    {
        Engine.RegisterScene("cosmetic", BuildCosmetic);
    }

    static void BuildCosmetic()
    {
        Common(E_Scene.COSMETIC, "Music_Cosmetic");
        Camera.main.gameObject.AddComponent<CameraZoom>();

        GameObject wardrobe = Build.Obj("Wardrobe", m_Canvas);
        CCosmeticInventoryManager manager = wardrobe.AddComponent<CCosmeticInventoryManager>();
        manager.m_CatName = Build.Text("WardrobeName", wardrobe);
        manager.m_UnlockConditionText = Build.Text("WardrobeUnlockCondition", wardrobe);
        manager.m_BGLayerBottom = Build.Image("WardrobeBottomLayer", wardrobe).gameObject;
        manager.m_CloseBtn = Build.Text("WardrobeClose", wardrobe, "Close").gameObject;
        manager.m_ItemObtainedFX = Build.Add<ParticleSystem>("WardrobeItemFX", wardrobe);

        manager.m_CosmeticBtnGrp = Build.Obj("WardrobeModes", wardrobe);
        Build.Text("WardrobeHeadMode", manager.m_CosmeticBtnGrp, "Head");
        Build.Text("WardrobeFaceMode", manager.m_CosmeticBtnGrp, "Face");
        Build.Text("WardrobeBodyMode", manager.m_CosmeticBtnGrp, "Body");
        Build.Text("WardrobeBack", manager.m_CosmeticBtnGrp, "Back");

        manager.m_HeadBtnGrp = CosmeticButtons("WardrobeHead", wardrobe);
        manager.m_FaceBtnGrp = CosmeticButtons("WardrobeFace", wardrobe);
        manager.m_BodyBtnGrp = CosmeticButtons("WardrobeBody", wardrobe);

        manager.m_CatSwapBtnGrp = Build.Obj("WardrobeCats", wardrobe);
        for (int i = 0; i < 9; i++)
            WardrobeCat(i, manager.m_CatSwapBtnGrp);

        manager.m_CosmeticUnlockedTextGroup = Build.Text("WardrobeUnlocked", wardrobe, "Unlocked!").gameObject;
        manager.m_CosmeticUnlockedConditionText = Build.Text("WardrobeUnlockedCondition", manager.m_CosmeticUnlockedTextGroup);
    }

    /// <summary>One mode's buttons: previous and next, buy with hearts or stars (with the price), equip.</summary>
    static GameObject CosmeticButtons(string name, GameObject parent)
    {
        CosmeticButton buttons = Build.Add<CosmeticButton>(name, parent);
        Build.Text(name + "Previous", buttons.gameObject, "<");
        Build.Text(name + "Next", buttons.gameObject, ">");
        buttons.m_BuyWithHeartBtn = Build.Image(name + "BuyHearts", buttons.gameObject).gameObject;
        Build.Text(name + "HeartCost", buttons.m_BuyWithHeartBtn).gameObject.AddComponent<TextUpdate>().m_TextDataType = ETextType.HeartCost;
        buttons.m_BuyWithStarBtn = Build.Image(name + "BuyStars", buttons.gameObject).gameObject;
        Build.Text(name + "StarCost", buttons.m_BuyWithStarBtn).gameObject.AddComponent<TextUpdate>().m_TextDataType = ETextType.StarCost;
        buttons.m_EquipBtn = Build.Text(name + "Equip", buttons.gameObject, "Equip").gameObject;
        return buttons.gameObject;
    }

    /// <summary>A cat to dress: its face, eyes and name, or an empty slot.</summary>
    static void WardrobeCat(int index, GameObject parent)
    {
        string name = "WardrobeCat" + index;
        SwapCatButton slot = Build.Add<SwapCatButton>(name, parent);
        slot.m_CatIndex = index;
        slot.m_CatBtn = Build.Obj(name + "Cat", slot.gameObject);
        slot.m_CatFaceImage = Build.Image(name + "Face", slot.m_CatBtn);
        slot.m_CatEyeImage = Build.Image(name + "Eye", slot.m_CatBtn);
        slot.m_CatNameText = Build.Text(name + "Name", slot.m_CatBtn);
        slot.m_CatBtnOff = Build.Image(name + "Empty", slot.gameObject).gameObject;
    }
}
