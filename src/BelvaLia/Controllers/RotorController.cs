using UnityEngine;

namespace BelvaLia.Controllers
{
    /// <summary>
    /// Spins its transform about its own up axis at RotarSpeed degrees a second.
    /// </summary>
    public class RotorController : MonoBehaviour
    {
        public float RotarSpeed;

        private void Update()
        {
            transform.rotation = transform.rotation*Quaternion.AngleAxis(RotarSpeed*Time.deltaTime, Vector3.up);
        }
    }
}
