/*
 * Plays levels through the gameplay handler: the loading, objective and button sequence, night
 * effects, checkpoint routes, completion and failure with their sounds and ad requests, pause and
 * scene-loading buttons, rescue and fire-fighting sequences, location handovers, hints and the
 * sound manager. Timed steps are checked just before and just after each delay, by running 1.9 s
 * and then 0.2 s more. Objects that a level normally places are sometimes built by hand, with the
 * fields the component reads. Level parts are reached by child index under the level's root.
 */
using BelvaLia.PhysicsModel;
using BelvaLia.Radar;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WrappingRope.Scripts;
using Xunit;

public class LevelFlowTests : GameTest
{
    private static SoundManager_Script Sound
    {
        get { return SoundManager_Script._instance; }
    }

    [Fact]
    public void LevelStartShowsLoadingThenObjectiveThenButtons()
    {
        var gsh = StartLevel();
        // The selected level's root is active and the loading screen covers it from the start.
        Assert.True(gsh.totalLevels[1].activeSelf);
        Assert.True(gsh.loadingScreenObject.activeSelf);
        Engine.Run(1.9f);
        Assert.False(gsh.objective_dailoug.activeSelf);
        Engine.Run(0.2f);
        Assert.False(gsh.loadingScreenObject.activeSelf);
        // By 2.1 s the loading screen is gone and the objective dialog carries the level-1 text.
        Assert.Equal("VIP Transport under protocol. Let's transport the executive", TextOf(gsh.objective_dailoug));

        gsh.Ok_dailoug_pressed();
        Assert.False(gsh.objective_dailoug.activeSelf);
        Engine.Run(1.9f);
        Assert.False(gsh.gp_1.activeSelf);
        Engine.Run(0.2f);
        // All three gameplay buttons appear about 2 s after the objective is confirmed.
        Assert.True(gsh.gp_1.activeSelf && gsh.gp_2.activeSelf && gsh.gp_3.activeSelf);

        gsh.changeSettings();
        var settings = (HelicopterPhysicSettings) Model.PhysicSettings;
        // changeSettings writes fixed values into the helicopter's physic settings.
        Assert.Equal(12f, settings.TurnForce);
        Assert.Equal(250f, settings.MaxHeigthUpForce);
    }

    [Theory]
    [InlineData(9)]
    [InlineData(12)]
    public void NightLevelsShowTheClock(int level)
    {
        // The level count equals the level so that level exists in the scene.
        var gsh = StartLevel(level, level);
        Engine.Run(2.1f);
        Assert.True(gsh.clock.activeSelf);
        // Rain only shows on level 9, and the fire flag is only set on level 12.
        Assert.Equal(level == 9, gsh.rain.activeSelf);
        Assert.Equal(level == 12, gsh.fire);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(5)]
    public void CheckpointRouteLeadsToTheFinalTarget(int level)
    {
        // Five levels are registered so that level 5 exists as well.
        var gsh = StartLevel(level, 5);
        Engine.Step();
        var parts = gsh.totalLevels[level].transform;
        MovePlayerTo(parts.GetChild(4).GetChild(0));
        // Reaching checkpoint 0 hides it and shows checkpoint 1, while the final target, child 5,
        // stays hidden.
        Assert.False(parts.GetChild(4).GetChild(0).gameObject.activeSelf);
        Assert.True(parts.GetChild(4).GetChild(1).gameObject.activeSelf);
        Assert.False(parts.GetChild(5).gameObject.activeSelf);

        MovePlayerTo(parts.GetChild(4).GetChild(1));
        Assert.True(parts.GetChild(5).gameObject.activeSelf);
        // After the last checkpoint the target appears; child 6's collider is only on for level 1,
        // and weapons only show on level 5.
        Assert.Equal(level == 1, parts.GetChild(6).GetComponent<BoxCollider>().enabled);
        Assert.Equal(level == 5, gsh.fireButton.activeSelf && gsh.weaponList.activeSelf);
    }

    [Fact]
    public void TargetZoneCompletesTheLevelOnce()
    {
        var gsh = StartLevel();
        Engine.Step();
        FlyRoute(gsh);
        MovePlayerTo(gsh.totalLevels[1].transform.GetChild(5));

        Assert.True(gsh.level_complete.activeSelf);
        Assert.False(gsh.rate_us_dialoug.activeSelf);
        // Completing level 1 saves 2 as the unlocked level.
        Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
        Assert.Same(Sound.levelComplete, Sound.levelEndSource.clip);
        Assert.True(Sound.levelFailed_OR_Completed());
        gsh.level_complete_dailoug();
        gsh.level_fail_dailoug();
        // Assert.Single checks that exactly one "showAd 2" was asked for, so the later complete
        // and fail calls add no request and do not show the failure.
        Assert.Single(ConsoliGSSUtills.asked, "showAd 2");
        Assert.False(gsh.level_fail.activeSelf);
    }

    [Fact]
    public void LevelThreeAsksForARatingOnlyTheFirstTime()
    {
        var gsh = StartLevel(3, 3);
        // The first completion of level 3 shows the rating dialog in place of the completion
        // panel.
        gsh.level_complete_dailoug();
        Assert.True(gsh.rate_us_dialoug.activeSelf);
        Assert.False(gsh.level_complete.activeSelf);
        gsh.rateUSButton();
        gsh.not_now_rate();
        Assert.True(gsh.level_complete.activeSelf);

        gsh.restart_game_play();
        gsh = Gameplay_Script_Handler._Gameplay_Script_Handler;
        gsh.level_complete_dailoug();
        // After a restart the rating dialog is skipped.
        Assert.False(gsh.rate_us_dialoug.activeSelf);
        Assert.True(gsh.level_complete.activeSelf);
    }

    [Fact]
    public void FireBrigadeAndDestroyedEnemiesCompleteTheLevelInTime()
    {
        var gsh = StartLevel();
        var brigade = new GameObject("FireBrigade");
        brigade.AddComponent<MeshRenderer>();
        brigade.AddComponent<BoxCollider>().isTrigger = true;
        var scene = brigade.AddComponent<FireBrigade>();
        scene.Hose = new GameObject("Hose");
        scene.Hose.SetActive(false);
        scene._Camera = new GameObject("Camera");
        scene.Controls = new GameObject("Controls");
        scene.Fire1 = new GameObject("Fire1");
        scene.Fire2 = new GameObject("Fire2");
        scene.GamePlayScript = gsh.gameObject;
        // The tag "Heli" is what the brigade's trigger looks for; gravity is off so the body stays
        // in place.
        var heli = new GameObject("Heli") {tag = "Heli"};
        heli.AddComponent<BoxCollider>();
        heli.AddComponent<Rigidbody>().useGravity = false;
        Engine.Step();
        Assert.True(scene.Controls.activeSelf);
        // One step shows the controls and freezes the helicopter's body.
        Assert.Equal(RigidbodyConstraints.FreezeAll, heli.GetComponent<Rigidbody>().constraints);

        Engine.Run(0.2f);
        Assert.False(scene.Controls.activeSelf);
        Engine.Run(1);
        Assert.True(scene.Hose.activeSelf);
        Engine.Run(3);
        Assert.False(scene.Fire1.activeSelf || scene.Fire2.activeSelf);
        Engine.Run(0.5f);
        Assert.False(scene.Hose.activeSelf || gsh.level_complete.activeSelf);
        Engine.Run(0.5f);
        // Cumulative times: controls hide by 0.2 s, the hose shows by 1.2 s, both fires are out by
        // 4.2 s, the hose is gone by 4.7 s and the level completes by 5.2 s.
        Assert.True(gsh.level_complete.activeSelf);

        gsh = StartLevel();
        gsh.StartCoroutine(gsh.Enemies_Destroyed());
        Engine.Run(1.9f);
        Assert.False(gsh.level_complete.activeSelf);
        Engine.Run(0.2f);
        // Started on its own, Enemies_Destroyed completes the level after about 2 s.
        Assert.True(gsh.level_complete.activeSelf);
    }

    [Fact]
    public void WaterAndTheCountdownFailTheLevel()
    {
        var gsh = StartLevel();
        Engine.Step();
        // Child 0 of the level is the water; touching it fails the level and sets the time scale
        // to 0.0000001.
        MovePlayerTo(gsh.totalLevels[1].transform.GetChild(0));
        Assert.True(gsh.level_fail.activeSelf);
        Assert.Equal(0.0000001f, Time.timeScale);
        Assert.Same(Sound.levelFail, Sound.levelEndSource.clip);
        Assert.Single(ConsoliGSSUtills.asked, "showAd 2");

        gsh = StartLevel();
        var timer = new GameObject("Clock").AddComponent<TimeScript>();
        timer.TimerText = timer.gameObject.AddComponent<Text>();
        timer.TimerVal = 62;
        timer.mm_ss = true;
        Engine.Run(1);
        // A timer of 62 s shown as minutes and seconds reads 01:01 after 1 s, since 62 − 1 = 61 =
        // 1 min 1 s.
        Assert.Equal("01:01", timer.TimerText.text);
        timer.Stop = true;
        Engine.Run(2);
        // While Stop is set the timer does not count.
        Assert.Equal("01:01", timer.TimerText.text);
        timer.Stop = false;
        timer.TimerVal = 2;
        Engine.Run(1.9f);
        Assert.False(gsh.level_fail.activeSelf);
        Engine.Run(0.2f);
        // A timer reset to 2 s fails the level when it runs out, between 1.9 and 2.1 s.
        Assert.True(gsh.level_fail.activeSelf);
    }

    [Fact]
    public void PauseHoldsTheGameAndTheDialogButtonsLoadScenes()
    {
        var gsh = StartLevel(1, 2);
        Input.PressKey(KeyCode.Escape);
        Engine.Step();
        Assert.True(gsh.pause_dailoug.activeSelf);
        Engine.Run(3);
        // Pausing holds the game, so 3 s later the loading screen is still up.
        Assert.True(gsh.loadingScreenObject.activeSelf);
        gsh.resume_game_play();
        Assert.False(gsh.pause_dailoug.activeSelf);
        Engine.Run(2);
        Assert.False(gsh.loadingScreenObject.activeSelf);
        gsh.ok_Secondary();

        gsh.restart_game_play();
        // Restarting loads a new scene, giving a new handler instance; home then loads scene 1.
        Assert.NotSame(gsh, Gameplay_Script_Handler._Gameplay_Script_Handler);
        gsh = Gameplay_Script_Handler._Gameplay_Script_Handler;
        gsh.home();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        gsh = StartLevel(1, 2);
        gsh.next_button_pressed();
        gsh = Gameplay_Script_Handler._Gameplay_Script_Handler;
        Assert.Equal(GameplayScene.Index, SceneManager.GetActiveScene().buildIndex);
        // Next from level 1 of 2 reloads the gameplay scene with level 2 active.
        Assert.True(gsh.totalLevels[2].activeSelf);
        gsh.next_button_pressed();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Next from the last level loads scene 1, and the saved level stays at 2.
        Assert.Equal(2, PlayerPrefs.GetInt("Selected_level"));

        // A saved level past the last one loads no level.
        gsh = StartLevel(3, 2);
        Assert.False(gsh.totalLevels[2].activeSelf);
    }

    [Fact]
    public void RescueLowersTheLadderAndTheCivilianClimbs()
    {
        var gsh = StartLevel(2, 2);
        Engine.Run(2.1f);
        // Interacting on level 2 lowers the ladder (player child 5) with the civilian on it
        // (ladder child 3).
        gsh.interactButton_Handler();
        var ladder = Player.transform.GetChild(5);
        var civilian = ladder.GetChild(3);
        Assert.True(ladder.gameObject.activeSelf && civilian.gameObject.activeSelf);
        Assert.True(gsh.fade_in_outEffect.GetComponent<Animator>().GetBool("Fade_in"));
        Assert.False(gsh.totalLevels[2].transform.GetChild(6).gameObject.activeSelf);
        Assert.True(civilian.GetComponent<Animator>().GetBool("walking"));
        Engine.Step();
        // After one step the walking civilian faces -x.
        Assert.Equal(-1f, civilian.forward.x, 2);

        civilian.position = ladder.GetChild(4).position;
        Engine.Step();
        // Placing the civilian at ladder child 4 makes it climb and turns its enabler off.
        Assert.True(civilian.GetComponent<Animator>().GetBool("climb"));
        Assert.False(civilian.GetComponent<InDestress_NPC_Enabler>().enabled);
        Engine.Run(1);
        // One second later ladder and civilian are hidden and the return objective is shown.
        Assert.False(ladder.gameObject.activeSelf || civilian.gameObject.activeSelf);
        Assert.Equal("Return to base.", TextOf(gsh.objective_dailoug_sec));
    }

    [Fact]
    public void FireFightingDrainsTheBarsAndMovesOn()
    {
        var gsh = StartLevel(6, 6);
        Engine.Run(2.1f);
        gsh.interactButton_Handler();
        var waterBox = Player.transform.GetChild(6);
        // Interacting on level 6 opens the water box (player child 6) and shows its child 3.
        Assert.True(gsh.water_fire_parent.activeSelf && waterBox.GetChild(3).gameObject.activeSelf);
        Assert.True(waterBox.GetComponent<Animator>().GetBool("open_door"));

        var water = gsh.waterBar.GetComponent<Slider>();
        var fire = gsh.fireBar.GetComponent<Slider>();
        water.value = fire.value = 3;
        gsh.delayed_fire_extuishing(1.5f);
        gsh.delayed_fire_extuishing(1.5f);
        // Both bars start at 3; two calls in the same moment take only 1.5 off the water, so the
        // second call has no effect.
        Assert.Equal(1.5f, water.value);
        Engine.Run(1);
        gsh.delayed_fire_extuishing(1.5f);
        // A call one second later takes the other 1.5, which empties the fire bar: 3 − 1.5 − 1.5 =
        // 0.
        Assert.Equal(0f, fire.value);
        Engine.Run(1);
        gsh.delayed_fire_extuishing(1.5f);

        var parts = gsh.totalLevels[6].transform;
        Assert.False(waterBox.GetChild(3).gameObject.activeSelf || parts.GetChild(6).gameObject.activeSelf);
        // The call after that hides the water and level child 6, shows child 8 and sets the return
        // objective.
        Assert.True(parts.GetChild(8).gameObject.activeSelf);
        Assert.Equal("Return to the base", TextOf(gsh.objective_dailoug_sec));
    }

    [Fact]
    public void LevelScriptZoneHandsOverToTheNextLocation()
    {
        var gsh = StartLevel(4, 4);
        var parts = gsh.totalLevels[4].transform;
        var zone = new GameObject("Zone");
        zone.transform.parent = parts.GetChild(3);
        zone.transform.position = new Vector3(0, 0, -30);
        zone.AddComponent<BoxCollider>().isTrigger = true;
        var handover = zone.AddComponent<LevelScript>();
        handover.NextLocation = new GameObject("Next");
        handover.NextLocation.SetActive(false);
        var target = zone.AddComponent<AdventureBehaviour>();
        // The zone is added to the radar by hand so its removal can be checked.
        RadarSystem.runtime.Targets.Add(target);
        Engine.Step();

        MovePlayerTo(zone.transform);
        Assert.DoesNotContain(target, RadarSystem.runtime.Targets);
        // Entering the zone takes it off the radar and hides level children 7 and 10 at once.
        Assert.False(parts.GetChild(7).gameObject.activeSelf || parts.GetChild(10).gameObject.activeSelf);
        Engine.Run(1.9f);
        Assert.False(handover.NextLocation.activeSelf);
        Engine.Run(0.2f);
        // The next location shows after about 2 s, and the zone's parent, child 3, is then hidden.
        Assert.True(handover.NextLocation.activeSelf);
        Assert.False(parts.GetChild(3).gameObject.activeSelf);
        Assert.Equal("Go to the hospital and save the lives", TextOf(gsh.objective_dailoug_sec));
    }

    [Fact]
    public void HintsChangeEveryTwoSecondsWhenEnabled()
    {
        StartLevel();
        Text ShowHints(params string[] data)
        {
            var hints = new GameObject("Hints").AddComponent<Hint_Populate_Data>();
            var shown = hints.gameObject.AddComponent<Text>();
            hints.hint_data = data;
            // The flag is static, so it is set for only the first step and then turned off to keep
            // it out of later hints.
            Hint_Populate_Data.enableHints = true;
            Engine.Step();
            Hint_Populate_Data.enableHints = false;
            return shown;
        }
        var text = ShowHints("one", "two", "three");
        var first = text.text;
        Assert.StartsWith("Hint: ", first);
        Engine.Run(1.9f);
        Assert.Equal(first, text.text);
        Engine.Run(0.2f);
        // A shown hint starts with "Hint: " and is replaced between 1.9 and 2.1 s later.
        Assert.NotEqual(first, text.text);

        // A single hint is drawn again and again; it stays shown.
        var singleText = ShowHints("only");
        Engine.Run(4.1f);
        Assert.Equal("Hint: only", singleText.text);
    }

    [Fact]
    public void SoundManagerFollowsTheHandlers()
    {
        var gsh = StartLevel();
        var sound = Sound;
        Assert.Same(sound.gpSound, sound.musicSource.clip);
        Assert.True(sound.musicSource.isPlaying);
        gsh.pause_game_play();
        // Pausing stops the music and plays the click.
        Assert.False(sound.musicSource.isPlaying);
        Assert.True(sound.clickSource.isPlaying);
        gsh.resume_game_play();
        Assert.True(sound.musicSource.isPlaying);

        gsh.level_fail_dailoug();
        Assert.False(sound.musicSource.isPlaying);
        Assert.True(sound.levelFailed_OR_Completed());
        gsh.restart_game_play();
        Assert.Same(sound, SoundManager_Script._instance);
        // A restart keeps the same sound manager, clears its level-end flag and plays the music
        // again.
        Assert.False(sound.levelFailed_OR_Completed());
        Assert.True(sound.musicSource.isPlaying);
    }

    [Fact]
    public void WrapPointLeverLiesHalfwayBetweenItsNormals()
    {
        var point = new WrapPoint {Normal1 = new Vector3(1, 0, 0), Normal2 = new Vector3(0, 1, 2)};
        // The lever is the midpoint of the two normals: ((1,0,0) + (0,1,2)) / 2 = (0.5, 0.5, 1).
        Assert.Equal(new Vector3(0.5f, 0.5f, 1).ToString(), point.Lever.ToString());
    }
}
