using UnityEngine;

/// <summary>
/// The mini-games' prefabs: the balancing and karate cats (the room cat with the mini-game
/// movement on its root), the karate board, and the balancing sushi the scene places.
/// </summary>
public static partial class Prefabs
{
    static partial void RegisterMiniGamePrefabs()
    {
        Engine.RegisterPrefab("Cat_PuppetMaster_Balancing", BalancingCat);
        Engine.RegisterPrefab("Cat_PuppetMaster_Karate", KarateCat);
        Engine.RegisterPrefab("Board_GRP", () => Board("Board_GRP"));
    }

    /// <summary>The cat that walks the beam: it sways, the player steers it, a fall restarts.</summary>
    static GameObject BalancingCat()
    {
        GameObject cat = Cat("Cat_PuppetMaster_Balancing");
        MiniGame_Balancing_CatMovement movement = cat.AddComponent<MiniGame_Balancing_CatMovement>();
        movement.m_IsCat = true;
        movement.m_CatAnimator = cat.GetComponent<Animator>();
        movement.m_PuppetMaster = cat.GetComponentInChildren<RootMotion.Dynamics.PuppetMaster>();
        movement.m_CatCollider = MiniGameCatBody(cat);
        return cat;
    }

    /// <summary>The karate cat: the same balance, and a paw that strikes the boards.</summary>
    static GameObject KarateCat()
    {
        GameObject cat = Cat("Cat_PuppetMaster_Karate");
        MiniGame_KarateCat movement = cat.AddComponent<MiniGame_KarateCat>();
        movement.m_IsCat = true;
        movement.m_CatAnimator = cat.GetComponent<Animator>();
        movement.m_PuppetMaster = cat.GetComponentInChildren<RootMotion.Dynamics.PuppetMaster>();
        movement.m_CatCollider = MiniGameCatBody(cat);
        GameObject paw = Build.Obj("CatPaw", movement.m_PuppetMaster.gameObject, new Vector3(0.1f, 0.3f, -0.35f));
        Build.Body(paw);
        Build.Box(paw, new Vector3(0.08f, 0.08f, 0.08f));
        return cat;
    }

    /// <summary>
    /// The body the mini-game movement moves: a Rigidbody and a collider on the root (what the
    /// sushi touch). Returns the drag handle, whose collider goes off with the root's on a fall.
    /// </summary>
    static GameObject MiniGameCatBody(GameObject cat)
    {
        Build.Body(cat);
        Build.Box(cat, new Vector3(0.3f, 0.5f, 0.5f)).center = new Vector3(0f, 0.25f, 0f);
        return cat.transform.Find("CatDragHandle").gameObject;
    }

    /// <summary>
    /// A board: the whole board (KarateCollision, its mesh and collider) and the two halves it
    /// splits into (shown on a break).
    /// </summary>
    public static GameObject Board(string name)
    {
        GameObject root = Build.Obj(name);
        GameObject board = Build.Obj("Board", root);
        board.AddComponent<MeshRenderer>();
        Build.Box(board, new Vector3(0.4f, 0.04f, 0.25f));
        KarateCollision collision = board.AddComponent<KarateCollision>();
        collision.m_SplitBoard = Build.Obj("BoardSplit", root, false);
        collision.m_BoardRB01 = Build.Body(Build.Obj("BoardHalf1", collision.m_SplitBoard, new Vector3(-0.1f, 0f, 0f)));
        collision.m_BoardRB02 = Build.Body(Build.Obj("BoardHalf2", collision.m_SplitBoard, new Vector3(0.1f, 0f, 0f)));
        return root;
    }

    /// <summary>A sushi on the beam: it comes toward the cat once the walk starts, and scores on touch.</summary>
    public static GameObject Sushi(string name, Vector3 position)
    {
        GameObject sushi = Build.Obj(name, null, position);
        Build.Box(sushi, new Vector3(0.15f, 0.1f, 0.15f)).isTrigger = true;
        sushi.AddComponent<MiniGame_Collide>().m_IsBalancingGameSushi = true;
        sushi.AddComponent<MiniGame_Balancing_CatMovement>();
        return sushi;
    }
}
