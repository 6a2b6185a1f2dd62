using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelvaLia.Weapons
{
    /// <summary>
    /// The player's launchers: fires the current one and switches between them.
    /// </summary>
    public class WeaponController : MonoBehaviour
    {
        public WeaponLauncher[] WeaponLaunchers;
        public int CurrentWeapon;

        public Action OnChangeCurrentWeapon;

        public WeaponLauncher GetCurrentWeapon()
        {
            return WeaponLaunchers[CurrentWeapon];
        }

        public void SwitchWeaponUp()
        {
            SwitchWeapon(1);
        }

        public void SwitchWeaponDown()
        {
            SwitchWeapon(-1);
        }

        private void SwitchWeapon(int step)
        {
            CurrentWeapon = (CurrentWeapon + step + WeaponLaunchers.Length)%WeaponLaunchers.Length;

            if (OnChangeCurrentWeapon != null)
            {
                OnChangeCurrentWeapon();
            }
        }

        public void ApplyPhysicActions(List<ActionCode> actionCodes)
        {
            if (actionCodes.Contains(ActionCode.WeaponFire))
            {
                GetCurrentWeapon().Shoot();
            }

            if (actionCodes.Contains(ActionCode.WeaponSwitchUp))
            {
                SwitchWeaponUp();
            }
            else if (actionCodes.Contains(ActionCode.WeaponSwitchDown))
            {
                SwitchWeaponDown();
            }
        }
    }
}
