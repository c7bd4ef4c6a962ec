using GameDataEditor;
using UnityEngine;

/// <summary>
/// The wardrobe's prefabs: one `Cosmetic/Head|Face|Body/name` per cosmetic in the data file, each a
/// skinned outfit that CatCosmeticSpawner puts on the cat (BoneTransfer moves it onto the cat's bones).
/// </summary>
public static partial class Prefabs
{
    static partial void RegisterCosmeticPrefabs()
    {
        GDEDataManager.Init("gde_data", false);
        foreach (GDECosmeticHeadData head in new GDECosmeticHeadInventoryData(GDEItemKeys.CosmeticHeadInventory_CosmeticHeadList).CosmeticHeadList)
            RegisterCosmetic("Head", head.Name);
        foreach (GDECosmeticFaceData face in new GDECosmeticFaceInventoryData(GDEItemKeys.CosmeticFaceInventory_CosmeticFaceList).CosmeticFaceList)
            RegisterCosmetic("Face", face.Name);
        foreach (GDECosmeticBodyData body in new GDECosmeticBodyInventoryData(GDEItemKeys.CosmeticBodyInventory_CosmeticBodyList).CosmeticBodyList)
            RegisterCosmetic("Body", body.Name);
    }

    static void RegisterCosmetic(string type, string name)
    {
        Engine.RegisterPrefab("Cosmetic/" + type + "/" + name, () => Cosmetic(name));
    }

    /// <summary>
    /// BoneTransfer on the root; child 0 the outfit's own armature, with bones named as the cat's
    /// skinned mesh bones; child 1 the skinned mesh bound to that armature.
    /// </summary>
    static GameObject Cosmetic(string name)
    {
        GameObject root = Build.Obj(name);
        root.AddComponent<BoneTransfer>();
        GameObject armature = Build.Obj("Armature", root);
        Transform body = Build.Obj("CatBody", armature).transform;
        Transform head = Build.Obj("CatHead", armature).transform;
        Build.Obj(name + "Mesh", root).AddComponent<SkinnedMeshRenderer>().bones = new Transform[] { body, head };
        return root;
    }
}
