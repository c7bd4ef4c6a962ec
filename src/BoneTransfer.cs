using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Rebinds the skinned mesh of this object's second child onto the bones of another skinned mesh,
/// so the outfit follows that skeleton.
/// </summary>
public class BoneTransfer : MonoBehaviour
{
    GameObject m_attached = null;

    // Use this for initialization
    void Start()
    {
    
    }

    void AttachToParent()
    {
        // store an accessor for the bone to become a parent
        SkinnedMeshRenderer boneMesh = m_attached.GetComponent<SkinnedMeshRenderer>();
        Dictionary<string, Transform> boneMap = new Dictionary<string, Transform>();
        
        // Bones are matched by name; if two share a name the later one wins.
        foreach (Transform bone in boneMesh.bones)
        {
            boneMap[bone.name] = bone;
        }
        
        // grab the skinned mesh of the second child
        SkinnedMeshRenderer boneChild = transform.GetChild(1).GetComponent<SkinnedMeshRenderer>();
        Transform[] boneMatrix = boneChild.bones;
        
        for (int i = 0; i < boneMatrix.Length; i++)
        {
            string boneName = boneMatrix[i].name;
            // Writes the matching bone straight into the array; a missing name leaves that slot
            // null and pauses the editor.
            if (!boneMap.TryGetValue(boneName, out boneMatrix[i]))
            {
                Debug.LogError("failed to get bone: " + boneName);
                Debug.Break();
            }
        }
        
        // reassign bone matrix for skinned mesh renderer
        boneChild.bones = boneMatrix;
    }
    
    void Detach()
    {
        // re-assign the same bone matrices will detach it from parent
        SkinnedMeshRenderer boneChild = transform.GetChild(1).GetComponent<SkinnedMeshRenderer>();
        boneChild.bones = boneChild.bones;
    }

    public void SetParentSkinMesh(GameObject skinMesh)
    {
        m_attached = skinMesh;
        // A null or destroyed object just clears the stored reference and leaves the current
        // binding as it is.
        if (m_attached)
        {
            AttachToParent();
        }
    }
}
