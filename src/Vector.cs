/// <summary>
/// A saved position (the save file keeps it inside S_ItemBoxData).
/// </summary>
[System.Serializable]
public class Vector
{
    public float m_PosX, m_PosY, m_PosZ;
}
