/*
 * Bends a two-bone limb in LateUpdate, after the animation pose is applied, so that the wrist
 * reaches the target. Bone lengths are measured from the bone positions in Awake and again in
 * Start. Each frame the upper arm is aimed at the target, with the elbow weight as the up hint.
 * The elbow and shoulder angles come from the law of cosines, and the limb is set fully folded or
 * fully straight when the target is out of reach.
 */
using UnityEngine;

[AddComponentMenu("ELBERO/Animation/InverseKinematicLimb")]
public class InverseKinematicLimb : CachedMonoBehaviour
{
    // wrist position target
    public Transform target;

    // 2 bones
    public Transform upperArm;
    public Transform forearm;

    public Transform wrist;
    public Transform elbowWeight;

    public Transform offset;

    float foreArmLength;
    float upperArmLength;

    protected override void Awake()
    {
        if (wrist && forearm && upperArm)
        {
            upperArmLength = (upperArm.position - forearm.position).magnitude;
            foreArmLength = (wrist.position - forearm.position).magnitude;
        }
    }

    void Start()
    {
        upperArmLength = (upperArm.position - forearm.position).magnitude;
        foreArmLength = (wrist.position - forearm.position).magnitude;
    }

    void LateUpdate()
    {
        if (!wrist || !upperArm || !target)
            return;

        // context vars
        Vector3 targetPosition = target.position;

        if (offset)
        {
            // Shifts the target by the offset-to-wrist vector, so that the offset point lands on
            // the target rather than the wrist itself.
            targetPosition += (wrist.position - offset.position);
        }

        float length = (targetPosition - upperArm.position).magnitude;

        Quaternion rotA = Quaternion.identity;
        Quaternion rotB = Quaternion.identity;

        // rotation of upper arm looking at wrist with elbow weights
        rotB.SetLookRotation(targetPosition - upperArm.position, elbowWeight.position - upperArm.position);

        // upper arm is too short
        if (Mathf.Abs(upperArmLength - foreArmLength) > length)
        {
            Vector3 laux = forearm.localEulerAngles;
            laux.z = 180;
            forearm.localEulerAngles = laux;
            rotA.eulerAngles = new Vector3(0, -270, 0);
        }

        // upper arm too long
        else if (Mathf.Abs(upperArmLength + foreArmLength) < length)
        {
            Vector3 laux = forearm.localEulerAngles;
            laux.z = 0;
            forearm.localEulerAngles = laux;
            rotA.eulerAngles = new Vector3(0, -270, 0);
        }
        else
        {
            Vector3 laux = forearm.localEulerAngles;
            // The inner term is the cosine of the elbow angle C, and its asin plus 90 equals 180
            // minus C; lengths 3 and 2 with a distance of 5 give a cosine of -1, so C is 180 and z
            // is 0.
            laux.z = Mathf.Asin((upperArmLength * upperArmLength + foreArmLength * foreArmLength - length * length) / (2 * upperArmLength * foreArmLength)) * Mathf.Rad2Deg + 90;
            forearm.localEulerAngles = laux;

            // The z term works out to minus the shoulder angle between the upper arm and the
            // target line, tilting the bone off that line.
            rotA.eulerAngles = new Vector3(0, -270, Mathf.Asin((length * length + upperArmLength * upperArmLength - foreArmLength * foreArmLength) / (2 * length * upperArmLength)) * Mathf.Rad2Deg - 90);
        }

        // rotA is applied inside the look frame from rotB, so the bend lies in the plane set by
        // the elbow weight.
        upperArm.rotation = rotB * rotA;
    }
}
