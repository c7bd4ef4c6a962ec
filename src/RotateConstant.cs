using UnityEngine;

/// <summary>
/// Rotate an object around its Y axis every frame.
/// </summary>
public class RotateConstant : MonoBehaviour
{
    public float m_SpeedMultiplier = 1.0f;

    void Update ()
    {
        // Rotation is per frame, not per second, so speed depends on frame rate; 1 means one
        // degree each frame.
        transform.Rotate(new Vector3(0, 1  * m_SpeedMultiplier, 0));
    }
}
