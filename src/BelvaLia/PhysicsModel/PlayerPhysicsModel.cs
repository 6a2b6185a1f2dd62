using System.Collections.Generic;
using UnityEngine;

namespace BelvaLia.PhysicsModel
{
    /// <summary>
    /// Moves a player's Rigidbody by the actions of the last input frame, one physics step at a
    /// time.
    /// </summary>
    public abstract class PlayerPhysicsModel : MonoBehaviour
    {
        public PhysicSettings PhysicSettings;

        protected Transform Target;
        protected Rigidbody Rigidbody;
        private List<ActionCode> actionCodes = new List<ActionCode>();

        public virtual void InitializeModel(Transform target)
        {
            Target = target;
            Rigidbody = target.GetComponent<Rigidbody>();
        }

        public void ApplyPhysicActions(List<ActionCode> actions)
        {
            actionCodes = actions;
        }

        protected bool IsPressed(ActionCode actionCode)
        {
            return actionCodes.Contains(actionCode);
        }

        public abstract void ProcessingPhysics();
    }
}
