using UnityEngine;

namespace BelvaLia.Controllers
{
    /// <summary>
    /// Shows the dust at the ground point while the engine runs and the ground is within reach.
    /// </summary>
    public class DustAirController : MonoBehaviour
    {
        public ParticleSystem Dust;
        public float MaxDistanceToGround = 10f;

        private float engineValue;

        public void ProgressEngineValue(float value)
        {
            engineValue = value;
        }

        public void VisualizeDustGround(float distanceToGround, Vector3 pointToGround)
        {
            var isVisible = engineValue > 0f && distanceToGround <= MaxDistanceToGround;

            Dust.gameObject.SetActive(isVisible);
            if (isVisible)
            {
                Dust.transform.position = pointToGround;
            }
        }
    }
}
