using UnityEngine;

namespace BelvaLia.PhysicsModel
{
    /// <summary>
    /// Base of a physics model's tuning values; as an asset it is shared, so a change reaches every
    /// model that uses it.
    /// </summary>
    public class PhysicSettings : ScriptableObject
    {
    }
}
