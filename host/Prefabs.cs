using System.Reflection;
using GameDataEditor;
using RootMotion.Dynamics;
using UnityEngine;

/// <summary>
/// The prefabs that src loads through Resources, built in code with the components and children
/// the scripts expect; art is blank.
/// </summary>
public static partial class Prefabs
{
    public static void Register()
    {
        Engine.RegisterPrefab("Cat_PuppetMaster", () => Cat("Cat_PuppetMaster"));
        Engine.RegisterPrefab("Heart_Grp", Heart);
        Engine.RegisterPrefab("GameGem", Gem);
        Engine.RegisterPrefab("CoinGet_Particle", () => Particle("CoinGet_Particle"));
        Engine.RegisterPrefab("Coin", () => Coin("Coin"));
        Engine.RegisterPrefab("GameCoin", () => Coin("GameCoin"));
        foreach (FieldInfo field in typeof(GDEItemKeys).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            if (!field.Name.StartsWith("Item_"))
                continue;
            string itemName = (string)field.GetValue(null);
            Engine.RegisterPrefab("Item/" + itemName, () => Item(itemName));
        }
        RegisterShopPrefabs();
        RegisterCosmeticPrefabs();
        RegisterMiniGamePrefabs();
    }

    // The prefabs of the other scenes, each group in its own Prefabs.*.cs part.
    static partial void RegisterShopPrefabs();
    static partial void RegisterCosmeticPrefabs();
    static partial void RegisterMiniGamePrefabs();

    /// <summary>
    /// The cat: movement, cosmetics and animator on the root; the mesh with its body and eye
    /// textures; the puppet with its bones (brushable), ear and eye joints; the drag handle.
    /// </summary>
    public static GameObject Cat(string name)
    {
        GameObject root = Build.Obj(name);
        CatEnterExitMovement movement = root.AddComponent<CatEnterExitMovement>();
        CatCosmeticSpawner cosmeticSpawner = root.AddComponent<CatCosmeticSpawner>();
        movement.m_Animator = root.AddComponent<Animator>();

        GameObject puppet = Build.Obj("Puppet", root);
        PuppetMaster puppetMaster = puppet.AddComponent<PuppetMaster>();
        puppetMaster.muscles = new Muscle[9];
        for (int i = 0; i < puppetMaster.muscles.Length; i++)
            puppetMaster.muscles[i] = new Muscle();
        puppet.AddComponent<PuppetMasterListener>();
        movement.m_PuppetMaster = puppetMaster;

        GameObject body = Bone("CatBody", puppet, new Vector3(0f, 0.2f, 0f), new Vector3(0.3f, 0.25f, 0.5f));
        GameObject head = Bone("CatHead", puppet, new Vector3(0f, 0.45f, -0.2f), new Vector3(0.25f, 0.25f, 0.25f));
        JointScale("CatEar", head, ECatJointType.Ear, cosmeticSpawner);
        JointScale("CatEye", head, ECatJointType.Eye, cosmeticSpawner);

        GameObject mesh = Build.Obj("CatMesh", root);
        SkinnedMeshRenderer skin = mesh.AddComponent<SkinnedMeshRenderer>();
        skin.bones = new Transform[] { body.transform, head.transform };
        cosmeticSpawner.m_ParentSkinMesh = mesh;
        cosmeticSpawner.m_CatMesh = mesh;
        CatTexture("CatBodyMesh", mesh, false, cosmeticSpawner);
        CatTexture("CatEyeMesh", mesh, true, cosmeticSpawner);

        GameObject anchor = Build.Obj("CatDragAnchor", root, new Vector3(0f, 0.3f, 0f));
        GameObject handle = Build.Obj("CatDragHandle", root, new Vector3(0f, 0.3f, 0f));
        handle.AddComponent<CatFollowCollider>();
        Build.Body(handle, true);
        Build.Box(handle, new Vector3(0.35f, 0.35f, 0.35f));
        handle.AddComponent<CharacterJoint>().connectedBody = body.GetComponent<Rigidbody>();
        FollowMouseAnchored follow = handle.AddComponent<FollowMouseAnchored>();
        follow.m_AnchoredObject = anchor;
        follow.m_FollowingObject = handle;
        follow.m_CanLieOnGround = true;
        return root;
    }

    static GameObject Bone(string name, GameObject parent, Vector3 position, Vector3 size)
    {
        GameObject bone = Build.Obj(name, parent, position);
        Build.Body(bone);
        Build.Box(bone, size);
        bone.AddComponent<CatPuppetCollisionLogic>();
        return bone;
    }

    static void JointScale(string name, GameObject parent, ECatJointType type, CatCosmeticSpawner spawner)
    {
        CatJointScaleListener listener = Build.Add<CatJointScaleListener>(name, parent);
        listener.m_CatJointType = type;
        listener.m_CosmeticSpawner = spawner;
    }

    static void CatTexture(string name, GameObject parent, bool isEye, CatCosmeticSpawner spawner)
    {
        GameObject meshObject = Build.Obj(name, parent);
        meshObject.AddComponent<SkinnedMeshRenderer>();
        SetCatTexture texture = meshObject.AddComponent<SetCatTexture>();
        texture.m_IsEyeMesh = isEye;
        texture.m_CosmeticSpawner = spawner;
    }

    /// <summary>A heart that flies to the counter: two sprites, normal and blurred.</summary>
    static GameObject Heart()
    {
        GameObject heart = Build.Obj("Heart_Grp");
        heart.AddComponent<HeartPieceMotion>();
        Build.Add<SpriteRenderer>("Heart", heart).sprite = Build.Sprite();
        Build.Add<SpriteRenderer>("HeartBlur", heart).sprite = Build.Sprite();
        return heart;
    }

    /// <summary>A star that drops in the room; tapped (or after a moment) it is collected.</summary>
    static GameObject Gem()
    {
        GameObject gem = Build.Obj("GameGem");
        Build.Body(gem);
        Build.Box(gem, new Vector3(0.15f, 0.15f, 0.15f));
        gem.AddComponent<CGem>();
        Build.Add<SpriteRenderer>("Star", gem).sprite = Build.Sprite();
        return gem;
    }

    static GameObject Particle(string name)
    {
        GameObject particle = Build.Obj(name);
        particle.AddComponent<ParticleSystem>();
        return particle;
    }

    static GameObject Coin(string name)
    {
        GameObject coin = Build.Obj(name);
        Build.Body(coin);
        Build.Box(coin, new Vector3(0.15f, 0.15f, 0.15f));
        coin.AddComponent<CCoin>();
        Build.Obj("CoinModel", coin);
        return coin;
    }

    /// <summary>
    /// A prop from the catalogue: CProp with the item's values, the pointer follower (off until
    /// grabbed), physics, and the held body as the second child.
    /// </summary>
    public static GameObject Item(string itemName)
    {
        GDEDataManager.Init("gde_data", false);
        GDEItemData data = new GDEItemData(itemName);
        GameObject item = Build.Obj(itemName);
        Build.Body(item);
        Build.Box(item, new Vector3(0.15f, 0.15f, 0.15f));
        FollowMouse follow = item.AddComponent<FollowMouse>();
        follow.enabled = false;
        follow.m_OffsetZ = 1.5f; // held in front of the cat (the camera is 2 from the cat), not on the camera
        item.AddComponent<CBoxItemLogic>().enabled = false;
        CProp prop = item.AddComponent<CProp>();
        prop.m_PropName = itemName;
        prop.m_PropPower = data.AffectionPoint;
        prop.m_LastingValue = data.LastingPoint;
        Build.Obj("Model", item);
        GameObject heldBody = Build.Obj("HeldBody", item);
        Build.Body(heldBody, true);
        heldBody.AddComponent<MeshRenderer>();
        item.AddComponent<AddForceOnShake>();
        return item;
    }
}
