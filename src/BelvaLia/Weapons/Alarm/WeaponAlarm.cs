using System;
using UnityEngine;

namespace BelvaLia.Weapons.Alarm
{
    /// <summary>
    /// Tells the HUD when an enemy radar or a rocket has the player.
    /// </summary>
    public class WeaponAlarm : MonoBehaviour
    {
        public Action<bool> OnRadarAlarm;
        public Action<bool> OnRocketAlarm;
    }
}
