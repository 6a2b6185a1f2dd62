using System;
using UnityEngine;

namespace BelvaLia.PhysicsModel
{
    /// <summary>
    /// The player's hit points; OnHPChanged gets the share of the full HP left after each hit.
    /// </summary>
    public class PlayerDamageManager : MonoBehaviour
    {
        public float MaxHP = 100f;
        public float HP = 100f;
        public bool died;

        public Action<float> OnHPChanged;

        public void TakeDamage(float damage)
        {
            HP = Mathf.Clamp(HP - damage, 0f, MaxHP);
            died = HP == 0f;

            if (OnHPChanged != null)
            {
                OnHPChanged(HP/MaxHP);
            }
        }
    }
}
