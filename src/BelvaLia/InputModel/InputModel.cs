using System.Collections.Generic;
using UnityEngine;

namespace BelvaLia.InputModel
{
    public enum InputModelType
    {
        Keyboard,
        Mobile
    }

    /// <summary>
    /// Turns the device's state into the actions pressed this frame.
    /// </summary>
    public abstract class InputModel : MonoBehaviour
    {
        public InputModelType inputModelType;

        public abstract List<ActionCode> ProcessingInput();
    }
}
