using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The slot-machine shop (cat_slot) and the item box (inventoryTest), each on the objects every
/// scene carries (Common): the shop's machine, its scrolling strip and texts; the box scene's
/// inventory manager with its two sliders, set buttons, the box, the touch controls and the
/// tutorial's hints.
/// </summary>
public static partial class Scenes
{
    /// <summary>Stars shown for an item: the data's items give at most 7.</summary>
    const int m_ItemStarCount = 7;

    static partial void RegisterShopScenes()
    {
        Engine.RegisterScene("cat_slot", BuildShop);
        Engine.RegisterScene("inventoryTest", BuildInventory);
    }

    /// <summary>
    /// The slot machine: one button (the machine itself) rolls, stops and collects; the strip of
    /// stock scrolls under a frame whose animation plays as it stops.
    /// </summary>
    static void BuildShop()
    {
        Common(E_Scene.SHOP, "Music_Shop");

        GameObject machineObject = Build.Obj("SlotMachine", m_Canvas);
        SlotMachine machine = machineObject.AddComponent<SlotMachine>();
        machine.m_RarityText = Build.Text("SlotRarity", machineObject);
        machine.m_ItemNameText = Build.Text("SlotItemName", machineObject);
        machine.m_ShopRefreshText = Build.Text("SlotRestockTime", machineObject);
        machine.m_RollCostText = Build.Text("SlotRollCost", machineObject);
        machine.m_ItemObtainedFX = Build.Add<ParticleSystem>("SlotItemObtainedFX", machineObject);
        machine.m_StarGrp = Build.Obj("SlotStars", machineObject);
        machine.m_StarFullGrp = Build.Group("SlotFullStars", machine.m_StarGrp, m_ItemStarCount, "SlotStar");
        machine.m_TapTextBG = Build.Image("SlotTapBG", machineObject).gameObject;
        machine.m_TapStartText = Build.Text("SlotTapStart", machine.m_TapTextBG, "Tap to roll").gameObject;
        machine.m_TapStopText = Build.Text("SlotTapStop", machine.m_TapTextBG, "Tap to stop", false).gameObject;
        machine.m_SoldOutSign = Build.Text("SlotSoldOut", machineObject, "Sold out").gameObject;

        // The strip of stock in the room in front of the camera; its frame shakes as it stops.
        GameObject frame = Build.Obj("SlotFrame", null, new Vector3(0f, 0.8f, 0f));
        Build.Anim(frame, "SlotMachine_Stop");
        GameObject strip = Build.Obj("SlotStrip", frame);
        strip.AddComponent<ScrollLoop>();
        machine.m_UI_ItemGrp = strip;
    }

    /// <summary>
    /// The item box: the inventory manager with the item slider (items in the room) and the set
    /// slider (buttons on the screen), a button per set, the box for each box level, the touch
    /// controls, and the tutorial's tap and swipe hints.
    /// </summary>
    static void BuildInventory()
    {
        Common(E_Scene.INVENTORY, "Music_Inventory");

        GameObject managerObject = Build.Obj("InventoryManager", m_Canvas);
        CInventoryManager manager = managerObject.AddComponent<CInventoryManager>();
        manager.m_ItemName_Txt = Build.Text("InvtItemName", managerObject);
        manager.m_CurrentItemAmount_Txt = Build.Text("InvtItemAmount", managerObject);
        manager.m_CurrentItemAmountMax_Txt = Build.Text("InvtItemAmountMax", managerObject);
        manager.m_ItemObtainedAmount_Txt = Build.Text("InvtSetObtained", managerObject);
        manager.m_ItemListAmount_Txt = Build.Text("InvtSetSize", managerObject);
        manager.m_NewItemIndicator = Build.Text("InvtNewItem", managerObject, "New").gameObject;
        manager.m_StarFullGrp = Build.Group("InvtStars", managerObject, m_ItemStarCount, "InvtStar");
        manager.m_ItemObtainedFX = Build.Add<ParticleSystem>("InvtItemObtainedFX", managerObject);

        // The buy button shows while none of the item is at hand, with the item's price.
        manager.m_IAPBtn = Build.Image("InvtBuyButton", managerObject).gameObject;
        Build.Text("InvtBuyPrice", manager.m_IAPBtn).gameObject.AddComponent<TextUpdate>().m_TextDataType = ETextType.ItemCost;

        // The items of the shown set, in the room above the box; the set buttons along the top.
        manager.m_UI_Slider = Build.Obj("InvtItemSlider", null, new Vector3(0f, 1f, 0f));
        manager.m_UI_Slider.AddComponent<LerpSlider>();
        manager.m_UI_TopBtn_Slider = Build.Obj("InvtSetSlider", m_Canvas);
        manager.m_UI_TopBtn_Slider.AddComponent<LerpSlider>();

        GameObject setButtons = Build.Obj("InvtSetButtons", m_Canvas);
        for (int i = 0; i < SetNames().Count; i++)
            Build.Image("InvtSetButton" + i, setButtons).gameObject.AddComponent<InvtSetButton>().m_SetButtonIndex = i;

        // The box: one model per box level, under where the items drop; it shakes with the phone.
        GameObject box = Build.Obj("InventoryBox", null, new Vector3(0f, 0.3f, 1f));
        BoxScaling boxScaling = box.AddComponent<BoxScaling>();
        boxScaling.m_IsInventory = true;
        boxScaling.m_BoxList = Build.Children(Build.Group("InventoryBoxModels", box, 6, "InventoryBoxLevel"));
        Build.Anim(box, "InventoryBox_Shake");
        box.AddComponent<InventoryBoxShake>();
        Build.Image("InventoryShakeButton", m_Canvas).gameObject.AddComponent<AccelerometerShake>();

        // The finger: the input script (drags of the sliders) and the full-screen swipe control
        // (a swipe down drops the item into the box).
        Build.Add<CInputManager>("InventoryInput");
        SwipeDetection swipe = Build.Image("InventoryTouchScreen", m_Canvas).gameObject.AddComponent<SwipeDetection>();
        GameHost.OnPointerDown(swipe.gameObject, swipe.TouchScreenButton);

        // The tutorial's hints over the won item: tap it, or swipe it into the box.
        m_Tutorial.m_TutorialItemGrp = Build.Obj("TutorialItemGrp", m_Canvas, false);
        m_Tutorial.m_TapIndicator = Build.Text("TutorialTapHint", m_Tutorial.m_TutorialItemGrp, "Tap", false).gameObject;
        m_Tutorial.m_SwipeIndicator = Build.Text("TutorialSwipeHint", m_Tutorial.m_TutorialItemGrp, "Swipe down", false).gameObject;
    }

    /// <summary>The item sets' names, in the data file's order.</summary>
    public static List<string> SetNames()
    {
        GameDataEditor.GDEDataManager.Init("gde_data", false);
        List<string> names = new List<string>();
        foreach (GameDataEditor.GDEInventoryData set in new GameDataEditor.GDEInventoryListData(GameDataEditor.GDEItemKeys.InventoryList_InventoryList).InventoryList)
            names.Add(set.Name);
        return names;
    }
}
