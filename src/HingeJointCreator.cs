/*
 * Builds a CharacterJoint once. On the first Update it moves this object to targetTransform's
 * pose, adds the joint to connectedBody with the set axis, anchor and fixed limits, and then
 * removes itself. Gizmos show the anchor as seen from both transforms.
 */
using UnityEngine;

public class HingeJointCreator : MonoBehaviour {
    public Transform targetTransform;
    public Rigidbody connectedBody;
    public Vector3 axis;
    public Vector3 anchor;

    protected void Start() {
        useGUILayout = false;
    }

    /// <summary>
    /// Destroy(this) removes only this component, so the joint added just before it stays on the
    /// object.
    /// </summary>
    protected void Update() {
        createJoint();
        Destroy(this);
    }

    private void createJoint() {
        transform.position = targetTransform.position;
        transform.rotation = targetTransform.rotation;
        CharacterJoint joint = gameObject.AddComponent<CharacterJoint>();
        joint.connectedBody = connectedBody;
        joint.axis = axis;
        joint.anchor = anchor;

        // Twist is limited to -20..20 degrees and each swing axis to 45 degrees.
        joint.lowTwistLimit = new SoftJointLimit() { limit = -20 };
        joint.highTwistLimit = new SoftJointLimit() { limit = 20 };

        joint.swing1Limit = new SoftJointLimit() { limit = 45 };
        joint.swing2Limit = new SoftJointLimit() { limit = 45 };
    }

    protected void OnDrawGizmos() {
        Gizmos.color = Color.green;
        Gizmos.DrawLine(targetTransform.position, targetTransform.TransformPoint(anchor));
        Gizmos.DrawSphere(targetTransform.TransformPoint(anchor), 0.03f);
        
        Gizmos.color = Color.yellow;
        // Green marks the anchor in targetTransform's space and yellow in this object's space; the
        // two coincide once createJoint has copied the pose.
        Vector3 toPoint = transform.TransformPoint(anchor);
        Gizmos.DrawSphere(toPoint, 0.03f);
        Gizmos.DrawLine(targetTransform.position, toPoint);
    }
}
