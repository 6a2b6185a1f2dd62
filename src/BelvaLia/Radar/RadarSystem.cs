using System.Collections.Generic;
using BelvaLia.Controllers;
using UnityEngine;

namespace BelvaLia.Radar
{
    /// <summary>
    /// Keeps the player and its targets; a target reached or destroyed leaves the radar.
    /// </summary>
    public class RadarSystem : MonoBehaviour, IPlayerGhost
    {
        public static RadarSystem runtime;

        public PlayerController Player;
        public List<AdventureBehaviour> Targets = new List<AdventureBehaviour>();

        private void Awake()
        {
            runtime = this;
        }

        public void SetPlayer(PlayerController player)
        {
            Player = player;
        }

        public void DeletePlayer(PlayerController player)
        {
            Player = null;
        }

        public void OnEnemyDestroy(AdventureBehaviour enemy)
        {
            Targets.Remove(enemy);
        }
    }
}
