/*
 * Drives the player HUD. Awake publishes the instance through runtime, and SetPlayer finds the
 * weapon controller, weapon alarm and damage manager among the player's children and subscribes to
 * their events. DeletePlayer hides the HUD and removes those subscriptions. Event handlers update
 * the health bar, alarm indicators and weapon icon, while LateUpdate refreshes the ammo count and
 * reload bar every frame. It also exposes button handlers for switching weapon, toggling the
 * engine text and reloading the current scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using BelvaLia.Weapons;
using BelvaLia.Weapons.Alarm;
using BelvaLia.PhysicsModel;


namespace BelvaLia.Controllers
{
    public class UIGameController : MonoBehaviour, IPlayerGhost
    {
        public GameObject PlayerUI;
        public GyroscopeViewController GyroscopeView;

        [Header("FlightView")]
        public Text UpDragView;



        public Text HeigthUpView;
        public Text HeigthView;
        public Text EngineForceView;

        [HideInInspector]
        public WeaponController WeaponController;
        [Header("WeaponView")]
        public Image WeaponIcon;
        public Text BulletCount;
        public Image ReloadProcess;
        public Sprite[] WeaponIcons;

        [HideInInspector]
        public WeaponAlarm WeaponAlarm;
        [Header("WeaponAlarm")]
        public GameObject EnemyRadarAlarm;
        public GameObject RocketAlarm;

        [HideInInspector]
        public PlayerDamageManager PlayerDamageManager;
        [Header("HealthPanel")]
        public Image Hpvalue;
        public Image HpIcon;

        public static UIGameController runtime;

        void Awake()
        {
            runtime = this;            
        }

        public void SetPlayer(PlayerController player)
        {
            PlayerUI.SetActive(true);

            // GetComponentInChildren also searches the player object itself, not only its
            // children.
            WeaponController = player.GetComponentInChildren<WeaponController>();
            WeaponAlarm = player.GetComponentInChildren<WeaponAlarm>();
            PlayerDamageManager = player.GetComponentInChildren<PlayerDamageManager>();

            if (!WeaponController)
            {
                Debug.LogWarning("UIGameController:  WeaponController not found");
            }
            else
            {
                WeaponController.OnChangeCurrentWeapon += OnChangeCurrentWeapon;
            }

            if (!PlayerDamageManager)
            {
                Debug.LogWarning("UIGameController:  PlayerDamageManager not found");
            }
            else
            {
                PlayerDamageManager.OnHPChanged += PlayerHPChanged;
                // The health bar starts full for each new player; PlayerHPChanged then sets it to
                // the reported fraction, so 0.25 shows a quarter bar.
                Hpvalue.fillAmount = 1;
            }

            if (!WeaponAlarm)
            {
                Debug.LogWarning("UIGameController: WeaponAlarm not found");
                // Returning here also skips resetting the alarm objects and calling
                // GyroscopeView.SetPlayer, so the gyroscope is only bound to players that carry a
                // WeaponAlarm.
                return;
            }

            WeaponAlarm.OnRadarAlarm += SetRadarAlarm;
            WeaponAlarm.OnRocketAlarm += SetRocketAlarm;

            RocketAlarm.SetActive(false);
            EnemyRadarAlarm.SetActive(false);

            GyroscopeView.SetPlayer(player);
        }

        private void PlayerHPChanged(float percent)
        {
            if (PlayerDamageManager == null)
            {
                return;
            }

            Hpvalue.fillAmount = percent;
        }

        public void DeletePlayer(PlayerController player)
        {
           // GyroscopeView is called unconditionally, unlike the other references below, which are
           // checked first.
           GyroscopeView.DeletePlayer(player);

            if (PlayerUI)
            {
                PlayerUI.SetActive(false);
            }

            if (RocketAlarm)
            {
                RocketAlarm.SetActive(false);
            }

            if (EnemyRadarAlarm)
            {
                EnemyRadarAlarm.SetActive(false);
            }

            if (PlayerDamageManager)
            {
                PlayerDamageManager.OnHPChanged -= PlayerHPChanged;
            }

            if (WeaponController)
            {
                WeaponController.OnChangeCurrentWeapon -= OnChangeCurrentWeapon;
            }

            if (!WeaponAlarm)
            {
                return;
            }

            WeaponAlarm.OnRadarAlarm -= SetRadarAlarm;
            WeaponAlarm.OnRocketAlarm -= SetRocketAlarm;
        }

        void Start()
        {
            ShowInfoPanel(false);
        }

        void SetRocketAlarm(bool isActivate)
        {
            RocketAlarm.SetActive(isActivate);
        }

        void SetRadarAlarm(bool isActivate)
        {
            // Once the player has died, radar alarm events no longer turn the indicator on or off.
            if (PlayerDamageManager && PlayerDamageManager.died)
            {
                return;
            }

            EnemyRadarAlarm.SetActive(isActivate);
        }

        void OnChangeCurrentWeapon()
        {
            // Icon slots do not follow the enum order: Minigun 0, MiniRocket 1, Mortar 2, Rocket
            // 3, Bomb 4, Standard 5. WeaponIcons therefore needs at least six entries, and any
            // other weapon type leaves the icon unchanged.
            WeaponLauncher weaponLauncher = WeaponController.GetCurrentWeapon();

            switch (weaponLauncher.WeaponType)
            {
                case WeaponType.Standard:
                    WeaponIcon.sprite = WeaponIcons[5];
                    break;
                case WeaponType.WeaponMinigun:
                    WeaponIcon.sprite = WeaponIcons[0];
                    break;
                case WeaponType.WeaponMortar:
                    WeaponIcon.sprite = WeaponIcons[2];
                    break;
                case WeaponType.WeaponMiniRocket:
                    WeaponIcon.sprite = WeaponIcons[1];
                    break;                
                case WeaponType.WeaponRocket:
                    WeaponIcon.sprite = WeaponIcons[3];
                    break;
                case WeaponType.WeaponBomb:
                    WeaponIcon.sprite = WeaponIcons[4];
                    break;                                        
            }
        }

        public void SwitchUpWeapon()
        {
            WeaponController.SwitchWeaponUp();
        }

        private void LateUpdate()
        {
            if (WeaponController != null)
            {
                BulletCount.text = string.Format("{0}/{1}", WeaponController.GetCurrentWeapon().Ammo,
                    WeaponController.GetCurrentWeapon().AmmoMax);
            }

            if (WeaponController == null)
            {
                return;
            }

            // The reload bar is the inverse of ReloadingProcess, so a value of 0.3 fills the bar
            // to 0.7.
            ReloadProcess.fillAmount = 1 - WeaponController.GetCurrentWeapon().ReloadingProcess;
        }

        /// <summary>
        /// true shows the engine text; Start passes false, so it begins hidden.
        /// </summary>
        void ShowInfoPanel(bool isShow)
        {
             EngineForceView.gameObject.SetActive(isShow);
        }

        public void ShowInfo()
        {
            ShowInfoPanel(true);
           
        }

        public void HideInfo()
        {
            ShowInfoPanel(false);
        }

        public void RestartGame()
        {
            // Time.timeScale is not reset by loading a scene, so it is restored to normal speed
            // before the reload.
            Time.timeScale = 1;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
