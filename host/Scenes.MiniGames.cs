using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mini-game scenes: MiniGame_Balancing (walk the cat along the beam to six sushi) and
/// MiniGame_Karate (break ten boards against the clock). Both return to the cat scene.
/// </summary>
public static partial class Scenes
{
    /// <summary>UnityAnalytic counts scene time for the four E_Scene values only; the mini-games have none.</summary>
    const E_Scene m_MiniGameAnalyticsScene = (E_Scene)(-1);

    static partial void RegisterMiniGameScenes()
    {
        Engine.RegisterScene("MiniGame_Balancing", BuildBalancing);
        Engine.RegisterScene("MiniGame_Karate", BuildKarate);
    }

    /// <summary>
    /// What both mini-games have: the every-scene objects, the finger's input (touches start the
    /// game) and the full-screen control that reads a swipe down.
    /// </summary>
    static void MiniGameCommon(string prefix)
    {
        Common(m_MiniGameAnalyticsScene, "Music_MiniGame");
        Build.Add<CInputManager>(prefix + "Input");
        SwipeDetection swipe = Build.Image(prefix + "TouchScreen", m_Canvas).gameObject.AddComponent<SwipeDetection>();
        GameHost.OnPointerDown(swipe.gameObject, swipe.TouchScreenButton);
    }

    /// <summary>
    /// The balancing game: its controller (it spawns the cat), six sushi along the beam ahead of
    /// the cat, and the left and right hints.
    /// </summary>
    static void BuildBalancing()
    {
        MiniGameCommon("Balancing");
        CGameMode_Balancing gameMode = Build.Add<CGameMode_Balancing>("BalancingGameMode");
        gameMode.m_CatObjectGrp = new List<GameObject>(new GameObject[9]);
        for (int i = 0; i < 6; i++)
            Prefabs.Sushi("BalancingSushi" + i, new Vector3(0f, 0.25f, 1f + i));

        MiniGame_Balancing_Tutorial hints = Build.Add<MiniGame_Balancing_Tutorial>("BalancingHints", m_Canvas);
        hints.m_ImageLeft = Build.Image("BalancingHintLeft", hints.gameObject);
        hints.m_TextLeft = Build.Text("BalancingHintLeftText", hints.gameObject, "Left");
        hints.m_ImageRight = Build.Image("BalancingHintRight", hints.gameObject);
        hints.m_TextRight = Build.Text("BalancingHintRightText", hints.gameObject, "Right");
    }

    /// <summary>
    /// The karate game: its controller (it spawns the cat and the next boards), the ten board and
    /// broken-board icons, the timer, the best time, and the first board.
    /// </summary>
    static void BuildKarate()
    {
        MiniGameCommon("Karate");
        CGameMode_Karate gameMode = Build.Add<CGameMode_Karate>("KarateGameMode");
        gameMode.m_CatObjectGrp = new List<GameObject>(new GameObject[9]);
        GameObject ui = Build.Obj("KarateUI", m_Canvas);
        gameMode.m_BoardIconGrp = Build.Group("KarateBoardIcons", ui, 10, "KarateBoardIcon");
        gameMode.m_BoardBreakIconGrp = Build.Group("KarateBrokenIcons", ui, 10, "KarateBrokenIcon", false);
        gameMode.m_TimerText = Build.Text("KarateTimer", ui);
        gameMode.m_BestTimeText = Build.Text("KarateBestTime", ui);
        Prefabs.Board("Board_GRP").transform.position = new Vector3(0f, 0.5f, -0.6f);
    }
}
