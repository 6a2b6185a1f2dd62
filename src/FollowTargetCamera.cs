/*
 * Eases this object toward the target's position and turns it to face the target's heading,
 * flattened onto the horizontal plane so that pitch and roll are ignored. SetPlayer and
 * DeletePlayer just set or clear the target.
 */
using BelvaLia.Controllers;
using UnityEngine;

public class FollowTargetCamera : MonoBehaviour, IPlayerGhost
{
    public Transform Target;
    public float PositionFolowForce = 5f;
    public float RotationFolowForce = 5f;

    public void SetPlayer(PlayerController player)
    {
        Target = player.transform;
    }

    public void DeletePlayer(PlayerController player)
    {
        Target = null;
    }

    private void FixedUpdate()
    {
        if (Target == null)
        {
            return;
        }

        var forwardTarget = Vector3.forward;
        var positionForce = PositionFolowForce*Time.deltaTime;
        var target = Target.rotation*Vector3.forward;
        target.y = 0f;

        // When the target points straight up or down the flattened vector is zero, so world
        // forward is kept instead.
        if (target.magnitude > 0f)
        {
            forwardTarget = target/target.magnitude;
        }

        transform.position = Vector3.Lerp(transform.position, Target.position, positionForce);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(forwardTarget),
            RotationFolowForce*Time.deltaTime);
    }
}
