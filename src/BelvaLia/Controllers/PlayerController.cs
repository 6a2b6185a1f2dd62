/*
 * Base player behaviour. On Start it falls back to the shared input controller if none was
 * assigned and subscribes to its action event. It then swaps the PhysicsModel reference for a
 * child copy of it, and each FixedUpdate advances that copy. Input actions go to the physics
 * model, and the subscription is removed when the object is destroyed.
 */
using System.Collections.Generic;
using BelvaLia.InputModel;
using BelvaLia.PhysicsModel;
using UnityEngine;

namespace BelvaLia.Controllers
{
    [RequireComponent(typeof (Rigidbody))]
    public class PlayerController : AdventureBehaviour
    {
        public InputController InputController;
        public PlayerPhysicsModel PhysicsModel;

        private void Start()
        {
            Initialize();
        }

        private void FixedUpdate()
        {
            Processing();
        }

        protected virtual void Initialize()
        {
            if (InputController == null)
            {
                InputController = InputController.runtime;
            }

            InputController.AcionPressed += OnKeyPressed;

            // Each player drives its own instance parented under it; subclasses must call
            // base.Initialize before using PhysicsModel.
            var physicsModel = Instantiate(PhysicsModel);
            physicsModel.gameObject.transform.parent = transform;

            PhysicsModel = physicsModel;
        }

        protected virtual void Processing()
        {
            if (PhysicsModel != null)
            {
                PhysicsModel.ProcessingPhysics();
            }
        }

        protected virtual void OnKeyPressed(List<ActionCode> actionCodes)
        {
            if (PhysicsModel != null)
            {
                PhysicsModel.ApplyPhysicActions(actionCodes);
            }
        }

        protected override void OnDestroyObject()
        {
            base.OnDestroyObject();

            InputController.AcionPressed -= OnKeyPressed;
        }
    }
}
