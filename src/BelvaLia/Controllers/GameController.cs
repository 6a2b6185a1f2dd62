/*
 * Sets up the scene's single player. On Awake it publishes itself through the static runtime
 * field, fills any unassigned controller references by searching the scene, and spawns the player
 * prefab at the spawn point. SetPlayer hands the new PlayerController the input controller and
 * registers it with the UI, camera and optional radar, then raises OnAddPlayer. The player's
 * destroy event later calls DestroyPlayer, which unhooks itself and tells the same systems to drop
 * the player before raising OnDestroyPlayer.
 */
using System;
using BelvaLia.InputModel;
using BelvaLia.Radar;
using UnityEngine;

namespace BelvaLia.Controllers
{
    public class GameController : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Initialize, so it holds whichever instance woke most recently.
        /// </summary>
        public static GameController runtime;

        public Transform PlayerPrefab;
        public Transform PlayerInstancePosition;

        private PlayerController playerController;

        public Action<PlayerController> OnAddPlayer;
        public Action<PlayerController> OnDestroyPlayer;

        [Header("Controllers")]
        public UIGameController UiGameController;
        public InputController InputController;
        public FollowTargetCamera FollowTargetCamera;
        public RadarSystem RadarSystem;

        private void Awake()
        {
            Initialize();
        }

        private void Initialize()
        {
            runtime = this;

            if (!UiGameController)
            {
                UiGameController = FindObjectOfType<UIGameController>();
            }

            if (!InputController)
            {
                InputController = FindObjectOfType<InputController>();
            }

            if (!FollowTargetCamera)
            {
                FollowTargetCamera = FindObjectOfType<FollowTargetCamera>();
            }

            if (!RadarSystem)
            {
                RadarSystem = FindObjectOfType<RadarSystem>();
            }

            // Without a spawn point the player appears at this object's own position and rotation.
            if (!PlayerInstancePosition)
            {
                PlayerInstancePosition = transform;
            }

            CreateNewPlayer();
        }

        public void CreateNewPlayer()
        {
            var player = Instantiate(PlayerPrefab);
            player.position = PlayerInstancePosition.position;
            player.rotation = PlayerInstancePosition.rotation;
            // If the prefab has no PlayerController, GetComponent yields null and SetPlayer
            // returns early, so the spawned object is left unregistered.
            SetPlayer(player.GetComponent<PlayerController>());
        }

        private void SetPlayer(PlayerController player)
        {
            if (player == null)
            {
                return;
            }

            playerController = player;

            // This subscription is what routes the player's destruction back to DestroyPlayer.
            playerController.OnDestroyAction += DestroyPlayer;
            playerController.InputController = InputController;

            UiGameController.SetPlayer(playerController);
            FollowTargetCamera.SetPlayer(playerController);
            // The radar is optional here, while the UI and camera references are used without a
            // null check.
            if (RadarSystem)
            {
                RadarSystem.SetPlayer(playerController);
            }

            if (OnAddPlayer != null)
            {
                OnAddPlayer(playerController);
            }
        }

        private void DestroyPlayer(AdventureBehaviour player)
        {
            // Detach first so this handler no longer stays attached to the destroyed player.
            player.OnDestroyAction -= DestroyPlayer;

            // Cleanup uses the stored playerController field, not the event argument.
            UiGameController.DeletePlayer(playerController);
            FollowTargetCamera.DeletePlayer(playerController);
            if (RadarSystem)
            {
                RadarSystem.DeletePlayer(playerController);
            }

            if (OnDestroyPlayer != null)
            {
                OnDestroyPlayer(playerController);
            }
        }
    }
}
