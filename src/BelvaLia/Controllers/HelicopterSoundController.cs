/*
 * Sets the audio pitch to the engine value clamped between 0 and MaxPitch, so an engine value of
 * 1.5 plays at the default 1.2.
 */
using UnityEngine;

namespace BelvaLia.Controllers
{
    public class HelicopterSoundController : MonoBehaviour
    {
        public AudioSource HelicopterSound;
        public float MaxPitch = 1.2f;

        public void ProgressAudio(float engineValue)
        {
            HelicopterSound.pitch = Mathf.Clamp(engineValue, 0f, MaxPitch);
        }
    }
}
