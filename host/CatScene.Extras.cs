using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cat room's shake and settings: the accelerometer with its shake button, the room and item
/// box that shake, the touch cursor, the room's UI that photo mode hides, and the settings screen
/// (tap Managers OpenSettingScreen, then tap Settings SoundButton|MusicButton|CursorButton|
/// PhotoButton|ReplayTutorialButton|CloseScreen).
/// </summary>
public static partial class CatScene
{
    static partial void BuildShakeAndSettings()
    {
        // A shake of the phone, or the shake button (tap ShakeButton ShakeButton).
        GameObject shakeButton = global::Build.Image("ShakeButton", m_Canvas).gameObject;
        shakeButton.AddComponent<Button>();
        shakeButton.AddComponent<AccelerometerShake>();

        GameObject rooms = m_GameMode.m_RoomModel1.transform.parent.gameObject;
        global::Build.Anim(rooms, "Room_Shake");
        rooms.AddComponent<EnvironmentShake>();

        // The item box the props start in is the petting part's (CatScene.Petting.cs, built before this one).
        StartBoc box = Object.FindObjectOfType<StartBoc>();
        if (box != null)
        {
            global::Build.Anim(box.gameObject, "Box_Shake");
            box.gameObject.AddComponent<InventoryBoxShake>();
        }

        // The cursor under the finger: hidden until a touch shows it.
        SpriteRenderer cursor = global::Build.Add<SpriteRenderer>("TouchCursor");
        cursor.sprite = global::Build.Sprite();
        cursor.enabled = false;
        cursor.gameObject.AddComponent<TouchScreenVisibility>().m_EnableOnTouch = true;

        // The room's UI that photo mode hides.
        GameObject counters = m_Canvas.transform.Find("Counters").gameObject;
        foreach (GameObject ui in new GameObject[] { m_GameMode.m_CatNameText.gameObject, m_GameMode.m_LevelText.gameObject,
            m_GameMode.m_APBarImage.gameObject, m_GameMode.m_EXPBarImage.gameObject, counters.transform.GetChild(0).gameObject,
            counters.transform.GetChild(1).gameObject, shakeButton })
            ui.AddComponent<NoUIMode>();

        SettingScreen settings = global::Build.Add<SettingScreen>("Settings", m_Canvas);
        settings.m_ScreenGrp = global::Build.Obj("SettingsScreen", settings.gameObject, false);
        settings.m_SoundText = global::Build.Text("SettingsSound", settings.m_ScreenGrp);
        settings.m_MusicText = global::Build.Text("SettingsMusic", settings.m_ScreenGrp);
        settings.m_CursorText = global::Build.Text("SettingsCursor", settings.m_ScreenGrp);
        settings.m_PhotoText = global::Build.Text("SettingsPhoto", settings.m_ScreenGrp);
    }
}
