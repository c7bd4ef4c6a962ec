/*
 * Builds the whole cat room in code. Build first sets up the shared scene, then copies the canvas
 * into m_Canvas and creates CGameMode with its rooms and top UI. The other parts then read
 * m_Canvas and m_GameMode, so those two must be set before any part runs. The parts run in a fixed
 * order, and later ones find objects made by earlier ones. Each partial method lacking an
 * implementing declaration is removed along with its call, so it does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cat room: the objects of every start (CGameMode and its room, bars and texts) here; the
/// objects of the other jobs in the CatScene.*.cs parts.
/// </summary>
public static partial class CatScene
{
    /// <summary>
    /// Static and shared with every CatScene part. It stays null until BuildGameMode runs.
    /// </summary>
    public static CGameMode m_GameMode;
    public static GameObject m_Canvas;

    public static void Build()
    {
        // Must come first, because the canvas, tutorial and heart spawner read below come from
        // Scenes.
        Scenes.Common(E_Scene.CAT, "Music_CatRoom");
        m_Canvas = Scenes.m_Canvas;
        BuildGameMode();
        // Runs after BuildGameMode, because that method creates the swipe image.
        Scenes.m_Tutorial.m_SwipeToStartImage = m_GameMode.m_SwipeToStartImage;
        // Petting runs before the shake-and-settings part, which looks up the StartBoc built here.
        BuildPetting();
        BuildCatManagement();
        BuildRewards();
        BuildNavigation();
        BuildShakeAndSettings();
    }

    // The objects of the other jobs, each in its own CatScene.*.cs part.
    static partial void BuildPetting();
    static partial void BuildCatManagement();
    static partial void BuildRewards();
    static partial void BuildNavigation();
    static partial void BuildShakeAndSettings();

    static void BuildGameMode()
    {
        // The game mode object is built at the scene root.
        GameObject gameModeObject = global::Build.Obj("GameMode");
        m_GameMode = gameModeObject.AddComponent<CGameMode>();
        m_GameMode.m_HeartSpawner = Scenes.m_HeartSpawner;
        // AP needed for each heart (AP level 0 to 10).
        m_GameMode.m_APLevelNextList = new List<float> { 100, 150, 200, 250, 300, 350, 400, 450, 500, 550, 600 };
        // Nine null entries, so indices 0 to 8 exist before any cat is assigned.
        m_GameMode.m_CatObjectGrp = new List<GameObject>(new GameObject[9]);
        m_GameMode.m_CatPurrAudio = global::Build.Add<AudioSource>("CatPurr", gameModeObject);
        m_GameMode.m_LevelUpParticle = global::Build.Add<ParticleSystem>("LevelUpParticle", gameModeObject);

        // The rooms share this parent. Other parts reach it through m_RoomModel1.transform.parent.
        GameObject rooms = global::Build.Obj("Rooms");
        m_GameMode.m_RoomModel1 = global::Build.Obj("RoomModel1", rooms);
        m_GameMode.m_RoomModel2 = global::Build.Obj("RoomModel2", rooms);
        m_GameMode.m_RoomModel3 = global::Build.Obj("RoomModel3", rooms);

        GameObject topUI = global::Build.Obj("TopUI", m_Canvas);
        m_GameMode.m_TopUIGrp = topUI;
        global::Build.Anim(topUI, "TopUI_Move");
        topUI.AddComponent<TopGameUIMovement>();
        m_GameMode.m_CatNameText = global::Build.Text("CatName", topUI);
        m_GameMode.m_LevelText = global::Build.Text("CatLevel", topUI);
        // The game timer, coin text and timer background start hidden. The hearts, bars and names
        // start shown.
        m_GameMode.m_TimerText = global::Build.Text("GameTimer", topUI, "", false);
        m_GameMode.m_CoinText = global::Build.Text("GameCoinText", topUI, "", false);
        m_GameMode.m_TimerBGImage = global::Build.Image("GameTimerBG", topUI, false).gameObject;
        m_GameMode.m_APBarImage = global::Build.Image("APBar", topUI);
        m_GameMode.m_EXPBarImage = global::Build.Image("EXPBar", topUI);
        // Ten children each: EmptyHeart0 to EmptyHeart9 and Heart0 to Heart9.
        m_GameMode.m_EmptyLoveIconGrp = global::Build.Group("EmptyHearts", topUI, 10, "EmptyHeart");
        m_GameMode.m_LoveIconGrp = global::Build.Group("Hearts", topUI, 10, "Heart");
        m_GameMode.m_RoomImage1 = global::Build.Image("RoomImage1", topUI).gameObject;
        m_GameMode.m_RoomImage2 = global::Build.Image("RoomImage2", topUI).gameObject;
        m_GameMode.m_RoomImage3 = global::Build.Image("RoomImage3", topUI).gameObject;
        // Placed on the canvas rather than the top UI, so it does not move with TopUI_Move.
        m_GameMode.m_SwipeToStartImage = global::Build.Image("SwipeToStart", m_Canvas).gameObject;
        // Where the hearts fly to: the heart counter, in the room's space.
        m_GameMode.m_HeartSpawnEndPoint = global::Build.Obj("HeartCounterPoint", null, new Vector3(-0.8f, 1.4f, 0.3f));
    }
}
