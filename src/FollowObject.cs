using UnityEngine;

/// <summary>
/// Copies the target's world position each frame; the rotation is left as it is.
/// </summary>
public class FollowObject : MonoBehaviour {

    public GameObject m_Target;

	// Update is called once per frame
	void Update () {
        transform.position = m_Target.transform.position;
    }
}
