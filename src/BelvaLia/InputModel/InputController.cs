using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelvaLia.InputModel
{
    /// <summary>
    /// Polls its InputModel each frame and hands every frame's actions, an empty list included, to
    /// AcionPressed, so released keys stop acting.
    /// </summary>
    public class InputController : MonoBehaviour
    {
        public static InputController runtime;

        public bool isMobile;
        public InputModel InputModel;

        public Action<List<ActionCode>> AcionPressed;

        private void Awake()
        {
            runtime = this;
        }

        private void Update()
        {
            InputModel.inputModelType = isMobile ? InputModelType.Mobile : InputModelType.Keyboard;

            var actionCodes = InputModel.ProcessingInput();
            if (AcionPressed != null)
            {
                AcionPressed(actionCodes);
            }
        }
    }
}
