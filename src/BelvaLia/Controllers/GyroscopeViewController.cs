using UnityEngine;

namespace BelvaLia.Controllers
{
    /// <summary>
    /// HUD gyroscope: mirrors the player's pitch and roll, leaving its heading out.
    /// </summary>
    public class GyroscopeViewController : MonoBehaviour, IPlayerGhost
    {
        private Transform player;

        public void SetPlayer(PlayerController playerController)
        {
            player = playerController.transform;
        }

        public void DeletePlayer(PlayerController playerController)
        {
            player = null;
        }

        private void LateUpdate()
        {
            if (player == null)
            {
                return;
            }

            var forward = player.forward;
            forward.y = 0f;
            transform.rotation = Quaternion.Inverse(Quaternion.LookRotation(forward))*player.rotation;
        }
    }
}
