/*
 * Makes this jointed object turn along with its spring joint's connected body. At start it records
 * both rotations, and each frame it applies the body's rotation change since then on top of this
 * object's starting rotation.
 */
using UnityEngine;

public class ParentSpringJointRotation : MonoBehaviour
{
    SpringJoint MyJoint;
    private Quaternion OriginalRotation;
    private Quaternion InverseParentRotation;

    void Start()
    {
        MyJoint = this.gameObject.GetComponent<SpringJoint>();
        OriginalRotation = MyJoint.transform.rotation;
        InverseParentRotation = Quaternion.Inverse(MyJoint.connectedBody.transform.rotation);

    }
    void Update()
    {
        // This is the body's turn since start; for example, if the body has turned 30 degrees
        // about y, the offset is that 30-degree turn.
        Quaternion offset = MyJoint.connectedBody.transform.rotation * InverseParentRotation;
        MyJoint.transform.rotation = offset * OriginalRotation;
    }
}
