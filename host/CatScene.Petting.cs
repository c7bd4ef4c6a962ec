using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The petting jobs' objects in the cat room: the finger's input script, the full-screen touch
/// control that reads the swipe to start, and the item box that pours the props. The cat, its bones
/// and drag handle come with the cat prefab; the swipe-to-start image and the hearts' end point are
/// CGameMode's (CatScene.cs).
/// </summary>
public static partial class CatScene
{
    /// <summary>Where the box stands and pours the props: up and to the right of the cat.</summary>
    static readonly Vector3 m_PettingBoxPosition = new Vector3(0.3f, 1f, 0.3f);

    static partial void BuildPetting()
    {
        global::Build.Add<CInputManager>("PettingInput");

        // The full-screen control under everything: its pointer-down starts a swipe.
        SwipeDetection swipe = global::Build.Image("PettingTouchScreen", m_Canvas).gameObject.AddComponent<SwipeDetection>();
        GameHost.OnPointerDown(swipe.gameObject, swipe.TouchScreenButton);

        global::Build.Obj("PettingItemSpawner", null, m_PettingBoxPosition).AddComponent<GameItemSpawner>();

        // The box the props start in: a floor, two sides and a back, open toward the player.
        GameObject box = global::Build.Obj("PettingStartBox", null, m_PettingBoxPosition);
        global::Build.Body(box, true).useGravity = false;
        StartBoc startBox = box.AddComponent<StartBoc>();
        startBox.m_ColliderList = new List<BoxCollider>
        {
            BoxWall("PettingStartBoxFloor", box, new Vector3(0f, -0.3f, 0f), new Vector3(0.6f, 0.05f, 0.5f)),
            BoxWall("PettingStartBoxLeft", box, new Vector3(-0.3f, 0f, 0f), new Vector3(0.05f, 0.6f, 0.5f)),
            BoxWall("PettingStartBoxRight", box, new Vector3(0.3f, 0f, 0f), new Vector3(0.05f, 0.6f, 0.5f)),
            BoxWall("PettingStartBoxBack", box, new Vector3(0f, 0f, 0.25f), new Vector3(0.6f, 0.6f, 0.05f)),
        };
    }

    static BoxCollider BoxWall(string name, GameObject box, Vector3 localPosition, Vector3 size)
    {
        return global::Build.Box(global::Build.Obj(name, box, localPosition), size);
    }
}
