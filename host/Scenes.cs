using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene builders, and the objects every scene of the game carries: the camera, the UI
/// canvas, CGameManager, CPlayerData, CCosmeticInventoryData, the pools, ButtonManager,
/// MusicPlayer, the tutorial, analytics, the heart and star counters and the transition screen.
/// </summary>
public static partial class Scenes
{
    /// <summary>Blank cat textures and sprites: one per body and eye texture index.</summary>
    const int m_CatTextureCount = 8;

    public static GameObject m_Canvas;
    public static HeartSpawner m_HeartSpawner;
    public static TutorialManager m_Tutorial;

    public static void Register()
    {
        Engine.RegisterScene("cat", CatScene.Build);
        RegisterShopScenes();
        RegisterCosmeticScene();
        RegisterMiniGameScenes();
    }

    // The other scenes, each group in its own Scenes.*.cs part.
    static partial void RegisterShopScenes();
    static partial void RegisterCosmeticScene();
    static partial void RegisterMiniGameScenes();

    // The purchase and watch-ad screens, which every scene that offers them carries (Common calls it).
    static partial void BuildPurchaseScreens();

    /// <summary>Builds the objects every scene has; the tutorial's panels go under TutorialPanels.</summary>
    public static void Common(E_Scene analyticsScene, string musicName)
    {
        GameObject cameraObject = Build.Obj("Main Camera", null, new Vector3(0f, 0.5f, -1.7f));
        cameraObject.tag = "MainCamera";
        cameraObject.AddComponent<Camera>().orthographicSize = 1f;

        m_Canvas = Build.Obj("Canvas");
        m_Canvas.AddComponent<Canvas>();

        GameObject managers = Build.Obj("Managers");
        managers.AddComponent<CGameManager>();
        CPlayerData playerData = managers.AddComponent<CPlayerData>();
        playerData.m_TextureListDisplay = new List<Texture2D>();
        for (int i = 0; i < m_CatTextureCount; i++)
            playerData.m_TextureListDisplay.Add(Build.Texture());
        playerData.m_CatFaceTextureListDisplay = Build.Sprites(m_CatTextureCount);
        playerData.m_CatEyeTextureListDisplay = Build.Sprites(m_CatTextureCount);
        managers.AddComponent<CCosmeticInventoryData>();
        managers.AddComponent<PoolingManager>();
        managers.AddComponent<ButtonManager>();
        managers.AddComponent<UnityAnalytic>().m_SceneIndex = (int)analyticsScene;

        MusicPlayer music = managers.AddComponent<MusicPlayer>();
        music.m_MusicName = musicName;
        music.m_TrackListAmount = 3;
        music.m_Text = Build.Add<TextMesh>("MusicTrack", managers);
        music.m_Text.text = "0";

        m_HeartSpawner = Build.Add<HeartSpawner>("HeartSpawner");

        GameObject counters = Build.Obj("Counters", m_Canvas);
        Build.Text("HeartCount", counters).gameObject.AddComponent<TextUpdate>().m_TextDataType = ETextType.Coin;
        Build.Text("StarCount", counters).gameObject.AddComponent<TextUpdate>().m_TextDataType = ETextType.Gem;

        GameObject tutorialObject = Build.Obj("Tutorial", m_Canvas);
        m_Tutorial = tutorialObject.AddComponent<TutorialManager>();
        m_Tutorial.m_ScreenGrp = Build.Obj("TutorialScreen", tutorialObject);
        m_Tutorial.m_ListGrp = Build.Obj("TutorialPanels", m_Tutorial.m_ScreenGrp);
        for (int i = 0; i <= 21; i++)
            Build.Text("TutorialStep" + i, m_Tutorial.m_ListGrp, "Tutorial step " + i);
        m_Tutorial.m_HeartSpawner = m_HeartSpawner;

        GameObject transitionObject = Build.Obj("Transition", m_Canvas);
        TransitionScreen transition = transitionObject.AddComponent<TransitionScreen>();
        transition.m_ScreenGrp = Build.Obj("TransitionScreenGrp", transitionObject);
        transition.m_TransitionScreen = Build.Image("TransitionCover", transition.m_ScreenGrp).gameObject;
        transition.m_FullScreenBlocker = Build.Image("TransitionBlocker", transition.m_ScreenGrp).gameObject;
        transition.m_MiniGame = Build.Obj("TransitionMiniGame", transition.m_ScreenGrp);
        TransitionMiniGame miniGame = transitionObject.AddComponent<TransitionMiniGame>();
        miniGame.m_CatIcons = Build.Children(Build.Group("TransitionCatIcons", transition.m_MiniGame, 5, "TransitionCatIcon"));
        miniGame.m_GemIcon = Build.Image("TransitionStar", transition.m_MiniGame).gameObject;
        miniGame.m_CoinIcon = Build.Image("TransitionHeart", transition.m_MiniGame).gameObject;

        BuildPurchaseScreens();
    }
}
