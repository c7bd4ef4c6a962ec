/// <summary>
/// A saved rotation in Euler degrees (the save file keeps it inside S_ItemBoxData).
/// </summary>
[System.Serializable]
public class Rotation
{
    public float m_RotX, m_RotY, m_RotZ;
}
