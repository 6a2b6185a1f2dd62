/*
 * Extends the base player with helicopter visuals and weapons. Each physics step runs the base
 * physics, then mirrors the helicopter model's state onto rotors, exhaust, engine sound, ground
 * dust and the on-screen flight readouts. Visualize casts the physics model directly, so the
 * assigned model must be a HelicopterPhysicsModel. Key actions go first to the physics model
 * through the base class and then to the weapon controller when one is attached.
 */
using BelvaLia.PhysicsModel;
using BelvaLia.Weapons;
using UnityEngine;

namespace BelvaLia.Controllers
{
    public class HelicopterPlayerController : PlayerController
    {
        public DustAirController DustAirController;
        public ExhaustController ExhaustController;
        public HelicopterSoundController HelicopterSound;
        public RotorController MainRotorController;
        public RotorController SubRotorController;
        public WeaponController WeaponController;

        protected override void Processing()
        {
            base.Processing();

            Visualize();
        }

        private void Visualize()
        {
            // A direct cast throws if PhysicsModel is a different PlayerPhysicsModel type.
            var physicsModel = (HelicopterPhysicsModel) PhysicsModel;

            //Rotor
            if (MainRotorController != null)
            {
                // The main rotor spins at 40 times the engine force and the tail rotor at 20
                // times, so an EngineForce of 10 gives speeds of 400 and 200.
                MainRotorController.RotarSpeed = physicsModel.EngineForce*40;
            }

            if (SubRotorController != null)
            {
                SubRotorController.RotarSpeed = physicsModel.EngineForce*20;
            }

            //Exhaust air
            if (ExhaustController != null)
            {
                ExhaustController.VisualizeExhaustAir(physicsModel.EngineValue);
            }

            //Rotor sounds
            if (HelicopterSound != null)
            {
                HelicopterSound.ProgressAudio(physicsModel.EngineValue);
            }

            if (DustAirController != null)
            {
                DustAirController.ProgressEngineValue(physicsModel.EngineValue);
                DustAirController.VisualizeDustGround(physicsModel.DistanceToGround, physicsModel.PointToGround);
            }
          
            // The readouts are reached through the static UIGameController.runtime, so a
            // UIGameController must have woken before this runs; the casts truncate, so a distance
            // of 12.8 shows as 12.
            if (UIGameController.runtime.HeigthUpView != null)
            {
                UIGameController.runtime.HeigthUpView.text = string.Format("Ground : {0}",
                    (int) physicsModel.DistanceToGround);
            }

            if (UIGameController.runtime.EngineForceView != null)
            {
                UIGameController.runtime.EngineForceView.text = string.Format("Engine : {0}",
                    (int) physicsModel.EngineForce);
            }

            if (UIGameController.runtime.UpDragView != null)
            {
                UIGameController.runtime.UpDragView.text = string.Format("Lift : {0}",
                    (int) physicsModel.CurrentHeightForce);
            }

            if (UIGameController.runtime.HeigthView != null)
            {
                UIGameController.runtime.HeigthView.text = string.Format("Heigth : {0}", (int) transform.position.y);
            }
        }

        protected override void Initialize()
        {
            base.Initialize();

            // Runs after base.Initialize has replaced PhysicsModel with the instantiated child
            // copy, so the copy rather than the original reference is bound to this transform.
            PhysicsModel.InitializeModel(transform);
        }

        protected override void OnKeyPressed(System.Collections.Generic.List<ActionCode> actionCodes)
        {
            base.OnKeyPressed(actionCodes);

            if (WeaponController)
            {
                WeaponController.ApplyPhysicActions(actionCodes);
            }
        }
    }
}
