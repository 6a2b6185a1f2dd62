/*
 * Hides every exhaust particle object when the engine value is exactly zero and shows them all
 * otherwise; only the first system's active flag is checked before the whole array is switched
 * back on.
 */
using UnityEngine;

namespace BelvaLia.Controllers
{
    public class ExhaustController : MonoBehaviour
    {
        public ParticleSystem[] Exhaust;

        public void VisualizeExhaustAir(float engineValue)
        {
            if (Exhaust == null || Exhaust.Length == 0)
            {
                return;
            }

            if (engineValue == 0)
            {
                foreach (var exhaust in Exhaust)
                {
                    exhaust.gameObject.SetActive(false);
                }
                return;
            }

            // Checking one flag avoids calling SetActive on every system each frame once they are
            // all already on.
            if (!Exhaust[0].gameObject.activeSelf)
            {
                foreach (var exhaust in Exhaust)
                {
                    exhaust.gameObject.SetActive(true);
                }
            }
        }
    }
}
