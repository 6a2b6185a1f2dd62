using System;
using UnityEngine;

/// <summary>
/// Base for the game's objects that others follow: OnDestroyAction is raised when the object is
/// destroyed.
/// </summary>
public class AdventureBehaviour : MonoBehaviour
{
    public Action<AdventureBehaviour> OnDestroyAction;

    private void OnDestroy()
    {
        OnDestroyObject();
    }

    protected virtual void OnDestroyObject()
    {
        if (OnDestroyAction != null)
        {
            OnDestroyAction(this);
        }
    }
}
