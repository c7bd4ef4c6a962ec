/*
 * Builds the cat room's cat management UI and wires each script's fields to freshly built child
 * objects. BuildCatManagement runs its five builders in a fixed order. The slots, room bar and
 * manager hang under m_Canvas. The rename button goes under m_GameMode.m_TopUIGrp, so
 * CatScene.Build must run BuildGameMode first. The adopt and abandon screens have no parent and
 * sit at the scene root. Parts the scripts reveal later are built inactive.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cat scene's cat management: the room's three cat slots (SwapCatButton) with the adopt
/// timer and the rename button, the room bar (RoomChangeBar), the cat manager (CatManager_Screen
/// and its 9 CatManageButtons), and the adopt and abandon screens.
/// </summary>
public static partial class CatScene
{
    /// <summary>
    /// Relies on m_Canvas and m_GameMode already being set by CatScene.Build.
    /// </summary>
    static partial void BuildCatManagement()
    {
        BuildCatSlots();
        BuildRoomBar();
        BuildCatManager();
        BuildAdoptScreen();
        BuildAbandonScreen();
    }

    /// <summary>
    /// The room's three slots: slot i shows the room's cat i (tap GameMode ChangeCatDataButton i)
    /// or, when empty, an adopt button (tap CatSlot{i} NotCatAvailable i).
    /// </summary>
    static void BuildCatSlots()
    {
        GameObject slots = global::Build.Obj("CatSlots", m_Canvas);
        // i runs 0 to 2. m_CatIndex equals the name's suffix, so a command naming CatSlot1 reaches
        // the slot for cat index 1.
        for (int i = 0; i < 3; i++)
        {
            SwapCatButton slot = global::Build.Add<SwapCatButton>("CatSlot" + i, slots);
            slot.m_CatIndex = i;
            slot.m_IsGameMode = true;
            // The face, eye and name sit under m_CatBtn. The Adopt label is its sibling, so the
            // two can be shown and hidden independently.
            slot.m_CatBtn = global::Build.Obj("CatSlot" + i + "Cat", slot.gameObject);
            slot.m_CatFaceImage = global::Build.Image("CatSlot" + i + "Face", slot.m_CatBtn);
            slot.m_CatEyeImage = global::Build.Image("CatSlot" + i + "Eye", slot.m_CatBtn);
            slot.m_CatNameText = global::Build.Text("CatSlot" + i + "Name", slot.m_CatBtn);
            slot.m_CatBtnOff = global::Build.Text("CatSlot" + i + "Adopt", slot.gameObject, "Adopt").gameObject;
        }

        // The timer lives under the slots group. Its m_TextObject is the same object that holds
        // m_TimerText.
        AdoptCatTimer timer = global::Build.Add<AdoptCatTimer>("AdoptTimer", slots);
        timer.m_TextBG = global::Build.Image("AdoptTimerBG", timer.gameObject).gameObject;
        timer.m_ImageObject = global::Build.Image("AdoptTimerIcon", timer.gameObject).gameObject;
        timer.m_TimerText = global::Build.Text("AdoptTimerText", timer.gameObject);
        timer.m_TextObject = timer.m_TimerText.gameObject;

        // This button goes on the game mode's top UI group, not the slots, so it moves with that
        // group.
        global::Build.Text("RenameButton", m_GameMode.m_TopUIGrp, "Rename").gameObject.AddComponent<RenameCatName>();
    }

    /// <summary>The room bar: tap RoomBar ChangeRoomButton 0|1|2.</summary>
    static void BuildRoomBar()
    {
        RoomChangeBar bar = global::Build.Add<RoomChangeBar>("RoomBar", m_Canvas);
        bar.m_ScreenGrp = global::Build.Obj("RoomBarScreen", bar.gameObject);
        GameObject scale = global::Build.Obj("RoomBarScale", bar.m_ScreenGrp);
        bar.m_ScaleGrpAnim = global::Build.Anim(scale, "Bar_Open");
        // The room labels are not stored in any field; only the lock labels are wired.
        global::Build.Text("RoomBarRoom1", scale, "Room 1");
        global::Build.Text("RoomBarRoom2", scale, "Room 2");
        global::Build.Text("RoomBarRoom3", scale, "Room 3");
        // Lock labels are named after rooms 2 and 3 but fill m_LockedImage1 and m_LockedImage2.
        // The field number is the room number minus one, and room 1 has no lock.
        bar.m_LockedImage1 = global::Build.Text("RoomBarLocked2", scale, "Locked").gameObject;
        bar.m_LockedImage2 = global::Build.Text("RoomBarLocked3", scale, "Locked").gameObject;
    }

    /// <summary>
    /// The cat manager: tap CatManager UnlockRoom 1|2, tap CatManager CloseScreen, and per slot
    /// tap CatManageSlot{i} AdoptButton|AbandonButton|SwapButton|SwapCancelButton|PlaceButton.
    /// </summary>
    static void BuildCatManager()
    {
        // The black screen and the screen group start inactive. The scale child is active but
        // hidden until its group is shown.
        CatManager_Screen manager = global::Build.Add<CatManager_Screen>("CatManager", m_Canvas);
        manager.m_BlackScreenGrp = global::Build.Image("CatManagerBlackScreen", manager.gameObject, false).gameObject;
        manager.m_ScreenGrp = global::Build.Obj("CatManagerScreen", manager.gameObject, false);
        GameObject scale = global::Build.Obj("CatManagerScale", manager.m_ScreenGrp);
        manager.m_ScaleGrpAnim = global::Build.Anim(scale, "IAP_Open");
        // Index 0 to 8, the same count as the nine entries of m_GameMode.m_CatObjectGrp.
        for (int i = 0; i < 9; i++)
            BuildCatManageButton(i, scale);
        // Same numbering as the room bar: the "Room 2" group goes into m_UnlockRoomGrp1.
        manager.m_UnlockRoomGrp1 = global::Build.Text("CatManagerUnlockRoom2", scale, "Unlock Room 2").gameObject;
        manager.m_UnlockRoomGrp2 = global::Build.Text("CatManagerUnlockRoom3", scale, "Unlock Room 3").gameObject;
    }

    /// <summary>
    /// Every piece is built inactive except the face, eye and name. Those stay hidden anyway
    /// because their parent m_CatBtn is inactive.
    /// </summary>
    static void BuildCatManageButton(int index, GameObject parent)
    {
        string name = "CatManageSlot" + index;
        CatManageButton slot = global::Build.Add<CatManageButton>(name, parent);
        slot.m_CatIndex = index;
        slot.m_CatBtn = global::Build.Obj(name + "Cat", slot.gameObject, false);
        slot.m_CatFaceImage = global::Build.Image(name + "Face", slot.m_CatBtn);
        slot.m_CatEyeImage = global::Build.Image(name + "Eye", slot.m_CatBtn);
        slot.m_CatNameText = global::Build.Text(name + "Name", slot.m_CatBtn);
        slot.m_CatBtnOff = global::Build.Text(name + "Empty", slot.gameObject, "Empty", false).gameObject;
        slot.m_SwapHighlight = global::Build.Image(name + "Highlight", slot.gameObject, false).gameObject;
        slot.m_AdoptBtn = global::Build.Text(name + "Adopt", slot.gameObject, "Adopt", false).gameObject;
        slot.m_AbandonBtn = global::Build.Text(name + "Abandon", slot.gameObject, "Abandon", false).gameObject;
        slot.m_SwapBtn = global::Build.Text(name + "Swap", slot.gameObject, "Swap", false).gameObject;
        slot.m_SwapCancelBtn = global::Build.Text(name + "Cancel", slot.gameObject, "Cancel", false).gameObject;
        slot.m_PlaceBtn = global::Build.Text(name + "Place", slot.gameObject, "Place", false).gameObject;
        // Unlike the other buttons, which are Text labels, the second place control is an Image.
        slot.m_PlaceBtn2 = global::Build.Image(name + "PlaceArrow", slot.gameObject, false).gameObject;
    }

    /// <summary>
    /// The adopt screen: the kitten on offer (a cat model whose body and eye meshes show the
    /// adopt textures), tap AdoptKitty AdoptCatButton then type the name; tap AdoptKitty CloseScreen.
    /// </summary>
    static void BuildAdoptScreen()
    {
        // Built with no parent, so the screen sits at the scene root rather than on the canvas.
        AdoptKittyScreen adopt = global::Build.Add<AdoptKittyScreen>("AdoptKitty");
        adopt.m_ScreenGrp = global::Build.Obj("AdoptKittyScreen", adopt.gameObject, false);
        GameObject scale = global::Build.Obj("AdoptKittyScale", adopt.m_ScreenGrp);
        adopt.m_ScaleGrpAnim = global::Build.Anim(scale, "RandomEventScreenOpen");
        adopt.m_AdoptGrp = global::Build.Text("AdoptKittyOffer", scale, "Adopt this kitty?").gameObject;
        adopt.m_NoKittyGrp = global::Build.Text("AdoptKittyNoKitty", scale, "No kitty").gameObject;
        // The preview starts inactive. Its two meshes are built active and show once the preview
        // is enabled.
        adopt.m_CatPreview = global::Build.Obj("AdoptKittyPreview", scale, false);
        PreviewMesh("AdoptKittyPreviewBody", adopt.m_CatPreview, false);
        PreviewMesh("AdoptKittyPreviewEye", adopt.m_CatPreview, true);
    }

    /// <summary>
    /// The body and eye meshes get the same m_CatIndex and differ only in m_IsEyeMesh. The
    /// SkinnedMeshRenderer is added before SetCatTexture, so the renderer is already on the object.
    /// </summary>
    static void PreviewMesh(string name, GameObject parent, bool isEye)
    {
        GameObject mesh = global::Build.Obj(name, parent);
        mesh.AddComponent<SkinnedMeshRenderer>();
        SetCatTexture texture = mesh.AddComponent<SetCatTexture>();
        texture.m_CatIndex = -1;
        texture.m_IsEyeMesh = isEye;
    }

    /// <summary>The abandon screen: tap AbandonKitty AbandonCatButton|CancelAbandonCatButton.</summary>
    static void BuildAbandonScreen()
    {
        // Only the question text is built. The screen has no separate button objects.
        AbandonKittyScreen abandon = global::Build.Add<AbandonKittyScreen>("AbandonKitty");
        abandon.m_ScreenGrp = global::Build.Obj("AbandonKittyScreen", abandon.gameObject, false);
        GameObject scale = global::Build.Obj("AbandonKittyScale", abandon.m_ScreenGrp);
        abandon.m_ScaleGrpAnim = global::Build.Anim(scale, "RandomEventScreenOpen");
        global::Build.Text("AbandonKittyAsk", scale, "Abandon this cat?");
    }
}
