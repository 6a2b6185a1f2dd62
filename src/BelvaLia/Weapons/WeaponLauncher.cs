using UnityEngine;

namespace BelvaLia.Weapons
{
    /// <summary>
    /// One of the player's weapons: a shot spends a round, and an empty launcher reloads over
    /// ReloadTime seconds to AmmoMax.
    /// </summary>
    public class WeaponLauncher : MonoBehaviour
    {
        public WeaponType WeaponType;
        public int AmmoMax = 30;
        public int Ammo = 30;
        public float ReloadTime = 2f;

        /// <summary>
        /// 0 while ready, rising to 1 through a reload.
        /// </summary>
        public float ReloadingProcess;

        public void Shoot()
        {
            if (Ammo > 0)
            {
                Ammo--;
            }
        }

        private void Update()
        {
            if (Ammo > 0)
            {
                return;
            }

            ReloadingProcess += Time.deltaTime/ReloadTime;
            if (ReloadingProcess >= 1f)
            {
                ReloadingProcess = 0f;
                Ammo = AmmoMax;
            }
        }
    }
}
