/*
 * Turns this object toward Target each LateUpdate, either at once with LookAt or by slerping
 * damping times deltaTime of the way; at 6 and 0.016 that is about 0.1 per frame.
 */
using UnityEngine;

public class LookAtTargetController : MonoBehaviour
{
    public Transform Target;
    public bool smooth = true;
    public float damping = 6.0f;


    private void Start()
    {
    }

    private void LateUpdate()
    {
        if (Target != null)
        {
            if (smooth)
            {
                var lookPos = Target.position - transform.position;
                var rotation = Quaternion.LookRotation(lookPos);
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime*damping);
            }
            else
            {
                transform.LookAt(Target);
            }
        }
    }
}
