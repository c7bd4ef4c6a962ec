/// <summary>
/// Scene indices that UnityAnalytic counts time for (its m_SceneIndex).
/// </summary>
public enum E_Scene
{
    CAT,
    SHOP,
    COSMETIC,
    INVENTORY
}
