/*
 * Flies a helicopter's Rigidbody on each call from the action list that PlayerPhysicsModel last
 * stored. Engine and lift levels are stepped and clamped, tilts and heading are eased and written
 * straight to the target's rotation, then lift and tilt forces are applied, both scaled by the
 * engine share. InitializeModel must run first, because it sets Target and Rigidbody and seeds the
 * heading. PhysicSettings must hold a HelicopterPhysicSettings, or Settings fails its cast.
 */
using UnityEngine;

namespace BelvaLia.PhysicsModel
{
    /// <summary>
    /// Flies the helicopter with the values of its HelicopterPhysicSettings: engine, lift, tilt,
    /// turn and slow mode, and measures the distance to the ground below.
    /// </summary>
    public class HelicopterPhysicsModel : PlayerPhysicsModel
    {
        public float EngineForce;
        public float CurrentHeightForce;
        /// <summary>
        /// When the downward ray misses, these keep the last hit's values.
        /// </summary>
        public float DistanceToGround;
        public Vector3 PointToGround;

        private float forwardTilt;
        private float rightTilt;
        private float heading;

        private HelicopterPhysicSettings Settings
        {
            get { return (HelicopterPhysicSettings) PhysicSettings; }
        }

        /// <summary>
        /// 0 with the engine off, 1 at EngineForceMax.
        /// </summary>
        public float EngineValue
        {
            // For example, EngineForce 50 with EngineForceMax 100 gives 0.5, which scales both
            // lift and drive.
            get { return EngineForce/Settings.EngineForceMax; }
        }

        public override void InitializeModel(Transform target)
        {
            base.InitializeModel(target);

            var forward = target.forward;
            // Yaw in degrees measured from world +z, so a forward of (1,0,0) gives 90 and the
            // first step keeps the spawn facing.
            heading = Mathf.Atan2(forward.x, forward.z)*Mathf.Rad2Deg;
        }

        public override void ProcessingPhysics()
        {
            var settings = Settings;
            var deltaTime = Time.deltaTime;

            // The engine steps once per physics step; the lift steps by a share of its maximum per
            // second.
            if (IsPressed(ActionCode.EngineUpSpeedPressed))
            {
                EngineForce += settings.EngineUpStep;
            }
            else if (IsPressed(ActionCode.EngineDownSpeedPressed))
            {
                EngineForce -= settings.EngineDownStep;
            }
            EngineForce = Mathf.Clamp(EngineForce, 0f, settings.EngineForceMax);

            if (IsPressed(ActionCode.SpeedUpPressed))
            {
                // For example, HeightForceUpStep 0.5, MaxHeigthUpForce 20 and a step of 0.02 s add
                // 0.2, crossing the full range in 2 s.
                CurrentHeightForce += settings.HeightForceUpStep*settings.MaxHeigthUpForce*deltaTime;
            }
            else if (IsPressed(ActionCode.SpeedDownPressed))
            {
                CurrentHeightForce -= settings.HeightForceDownStep*settings.MaxHeigthUpForce*deltaTime;
            }
            CurrentHeightForce = Mathf.Clamp(CurrentHeightForce, 0f, settings.MaxHeigthUpForce);

            forwardTilt = Tilt(forwardTilt, ActionCode.ForwardPressed, ActionCode.BackPressed, settings.FBTiltAngle,
                settings.SlowFBAngleSensitive);
            rightTilt = Tilt(rightTilt, ActionCode.RightPressed, ActionCode.LeftPressed, settings.LRTiltAngle,
                settings.SlowLRAngleSensitive);

            var turn = settings.TurnForce*settings.TurnForceSensitivity*deltaTime;
            if (IsPressed(ActionCode.TurnRightPressed))
            {
                heading += turn;
            }
            else if (IsPressed(ActionCode.TurnLeftPressed))
            {
                heading -= turn;
            }

            // The rotation is rebuilt from the three stored angles on each step, so turns and
            // tilts never accumulate drift.
            Target.rotation = Quaternion.Euler(forwardTilt, heading, -rightTilt);

            // Lift pushes along the body's up; the tilt pushes along the heading and across it.
            var headingRotation = Quaternion.Euler(0f, heading, 0f);
            var forward = headingRotation*Vector3.forward;
            var right = headingRotation*Vector3.right;
            Rigidbody.AddRelativeForce(Vector3.up*CurrentHeightForce*EngineValue);
            // Each tilt share lies in -1..1 and the push follows the flat heading, not the body:
            // full forward tilt at half engine gives half ForwardForce horizontally.
            Rigidbody.AddForce((forward*(forwardTilt/settings.FBTiltAngle) + right*(rightTilt/settings.LRTiltAngle))*
                               settings.ForwardForce*EngineValue);

            if (IsPressed(ActionCode.SlowTransform))
            {
                var velocity = Rigidbody.velocity;
                // Opposes only the horizontal speed along and across the heading, scaled by mass
                // so the Slow forces act as deceleration per unit speed; vertical speed is
                // untouched.
                Rigidbody.AddForce(-(forward*Vector3.Dot(velocity, forward)*settings.SlowFBForce +
                                     right*Vector3.Dot(velocity, right)*settings.SlowLRForce)*Rigidbody.mass);
            }

            RaycastHit hit;
            if (Physics.Raycast(Target.position, Vector3.down, out hit, Mathf.Infinity, settings.GroundLayerMask))
            {
                DistanceToGround = hit.distance;
                PointToGround = hit.point;
            }
        }

        /// <summary>
        /// Tilts toward maxAngle while a direction is held and back to level otherwise; slow mode
        /// levels faster.
        /// </summary>
        private float Tilt(float tilt, ActionCode positive, ActionCode negative, float maxAngle, float slowSensitive)
        {
            var target = IsPressed(positive) ? maxAngle : IsPressed(negative) ? -maxAngle : 0f;
            if (IsPressed(ActionCode.SlowTransform))
            {
                // The sensitivity is a fraction per step: 0.1 removes a tenth of the tilt before
                // the normal easing.
                tilt = Mathf.Lerp(tilt, 0f, slowSensitive);
            }
            // Moves at RotateForceSensitivity times maxAngle per second, so a sensitivity of 2
            // goes from level to full tilt in 0.5 s.
            return Mathf.MoveTowards(tilt, target, Settings.RotateForceSensitivity*maxAngle*Time.deltaTime);
        }
    }
}
