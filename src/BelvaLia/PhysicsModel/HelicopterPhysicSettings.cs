/*
 * Holds Inspector-tunable values for the helicopter physics: force magnitudes, tilt angles,
 * per-step rates for height force and engine change, low-speed correction values and the ground
 * layer mask.
 */
using System;
using UnityEngine;

namespace BelvaLia.PhysicsModel
{
    public class HelicopterPhysicSettings : PhysicSettings
    {
        public float TurnForce = 15f;
        public float ForwardForce = 70f;

        /// <summary>
        /// Range only constrains the Inspector slider, not values assigned from code.
        /// </summary>
        [Range(1, 3)]
        public float TurnForceSensitivity = 1.5f;
        [Range(1, 10)]
        public float RotateForceSensitivity = 1.3f;

        public float FBTiltAngle = 20f;
        public float LRTiltAngle = 30f;

        public float MaxHeigthUpForce = 500;

        public float EngineForceMax = 60f;

        public float HeightForceUpStep = 0.2f;
        public float HeightForceDownStep = 0.22f;

        public float EngineUpStep = 0.2f;
        public float EngineDownStep = 0.5f;

        public float SlowFBAngleSensitive = 0.1f;
        public float SlowLRAngleSensitive = 0.1f;

        public float SlowFBForce = 8f;
        public float SlowLRForce = 3f;

        /// <summary>
        /// Bit 0 selects only layer 0, Unity's Default layer.
        /// </summary>
        public LayerMask GroundLayerMask = 1 << 0; //Default
    }
}
