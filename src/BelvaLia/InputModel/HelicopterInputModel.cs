/*
 * Converts the current frame's input into a list of ActionCode values. Mobile mode reads the
 * on-screen CnControls axes, and any other mode reads Unity's Input axes. On each axis the
 * opposite directions are exclusive, so at most one code of each pair is added. The mobile path
 * derives SlowTransform from small stick deflection and applies dead zones. The keyboard path
 * reacts to any nonzero axis, has a separate Slow axis and adds scroll-wheel weapon switching.
 */
using System;
using System.Collections.Generic;
using CnControls;
using UnityEngine;

namespace BelvaLia.InputModel
{
    public class HelicopterInputModel : InputModel
    {
        /// <summary>
        /// Both stick axes must stay below this magnitude for SlowTransform: horizontal 0.3 with
        /// vertical -0.2 qualifies, while 0.6 on either axis does not.
        /// </summary>
        private float SlowBoarder = 0.5f;
        private float MinSensitive = 0.2f;

        public override List<ActionCode> ProcessingInput()
        {
            var input = new List<ActionCode>();

            if (inputModelType == InputModelType.Mobile)
            {
                MobileBehavior(input);
            }
            else
            {
                KeyboardBehavior(input);
            }
            return input;
        }

        private void MobileBehavior(List<ActionCode> pressedKeys)
        {
            var turnForce = CnInputManager.GetAxis("TurnForce");
            var shiftForce = CnInputManager.GetAxis("Shift");
            var energy = CnInputManager.GetAxis("Energy");
            var vertical = CnInputManager.GetAxis("Vertical");
            var horisontal = CnInputManager.GetAxis("Horizontal");

            if (Math.Abs(horisontal) < SlowBoarder && Math.Abs(vertical) < SlowBoarder)
            {
                pressedKeys.Add(ActionCode.SlowTransform);
            }

            // Values between MinSensitive and 0.4 in magnitude pass this check but add nothing, so
            // 0.3 produces no action while 0.5 gives ForwardPressed.
            if (Math.Abs(vertical) > MinSensitive)
            {
                if (vertical > 0.4f)
                {
                    pressedKeys.Add(ActionCode.ForwardPressed);
                }
                else if (vertical < -0.4f)
                {
                    pressedKeys.Add(ActionCode.BackPressed);
                }
            }

            if (Math.Abs(horisontal) > MinSensitive)
            {
                if (horisontal > 0.4f)
                {
                    pressedKeys.Add(ActionCode.RightPressed);
                }
                else if (horisontal < -0.4f)
                {
                    pressedKeys.Add(ActionCode.LeftPressed);
                }
            }

            // Energy, shift and turn have no dead zone, so any nonzero value counts.
            if (energy > 0f)
            {
                pressedKeys.Add(ActionCode.EngineUpSpeedPressed);
            }
            else if (energy < 0f)
            {
                pressedKeys.Add(ActionCode.EngineDownSpeedPressed);
            }

            if (shiftForce > 0f)
            {
                pressedKeys.Add(ActionCode.SpeedUpPressed);
            }
            else if (shiftForce < 0f)
            {
                pressedKeys.Add(ActionCode.SpeedDownPressed);
            }

            // A negative turn axis maps to TurnRightPressed and a positive one to TurnLeftPressed,
            // opposite in sign to the horizontal axis; the keyboard path uses the same mapping.
            if (turnForce < 0f)
            {
                pressedKeys.Add(ActionCode.TurnRightPressed);
            }
            else if (turnForce > 0f)
            {
                pressedKeys.Add(ActionCode.TurnLeftPressed);
            }

            if (CnInputManager.GetButton("MobileFire"))
            {
                pressedKeys.Add(ActionCode.WeaponFire);
            }

        }

        private void KeyboardBehavior(List<ActionCode> pressedKeys)
        {
            var shiftForce = Input.GetAxis("Shift");
            var turnForce = Input.GetAxis("TurnForce");
            var energy = Input.GetAxis("Energy");
            var vertical = Input.GetAxis("Vertical");
            var horisontal = Input.GetAxis("Horizontal");
            var slow = Input.GetAxis("Slow");

            if (shiftForce > 0f)
            {
                pressedKeys.Add(ActionCode.SpeedUpPressed);
            }
            else if (shiftForce < 0f)
            {
                pressedKeys.Add(ActionCode.SpeedDownPressed);
            }

            if (vertical > 0f)
            {
                pressedKeys.Add(ActionCode.ForwardPressed);
            }
            else if (vertical < 0f)
            {
                pressedKeys.Add(ActionCode.BackPressed);
            }

            if (horisontal > 0f)
            {
                pressedKeys.Add(ActionCode.RightPressed);
            }
            else if (horisontal < 0f)
            {
                pressedKeys.Add(ActionCode.LeftPressed);
            }

            if (energy > 0f)
            {
                pressedKeys.Add(ActionCode.EngineUpSpeedPressed);
            }
            else if (energy < 0f)
            {
                pressedKeys.Add(ActionCode.EngineDownSpeedPressed);
            }

            if (turnForce < 0f)
            {
                pressedKeys.Add(ActionCode.TurnRightPressed);
            }
            else if (turnForce > 0f)
            {
                pressedKeys.Add(ActionCode.TurnLeftPressed);
            }


            // Any nonzero Slow value, in either direction, requests SlowTransform.
            if (slow != 0f)
            {
                pressedKeys.Add(ActionCode.SlowTransform);
            }

            if (Input.GetButton("Fire1"))
            {
                pressedKeys.Add(ActionCode.WeaponFire);
            }

            // Scrolling down adds WeaponSwitchDown and scrolling up adds WeaponSwitchUp; since the
            // axis has a single value per frame, at most one of the two is added.
            if (Input.GetAxis("Mouse ScrollWheel") < 0)
            {
                pressedKeys.Add(ActionCode.WeaponSwitchDown);
            }

            if (Input.GetAxis("Mouse ScrollWheel") > 0)
            {
                pressedKeys.Add(ActionCode.WeaponSwitchUp);
            }
        }
    }
}
