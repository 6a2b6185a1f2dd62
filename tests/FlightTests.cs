/*
 * Checks the helicopter player end to end: how spawning links it to the HUD, camera, radar and
 * input and how destroying it undoes that, how keyboard and mobile input turn into engine force,
 * movement and actions, how the HUD and rotor, exhaust, sound and dust follow the engine, how
 * cameras ease toward targets, the demo info panel, and restarting the scene. Most tests hold an
 * input through Input.Set or CnInputManager.Set, advance time with Engine.Step or Engine.Run, and
 * read state back.
 */
using System.Collections.Generic;
using BelvaLia;
using BelvaLia.Controllers;
using BelvaLia.InputModel;
using BelvaLia.Radar;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlightTests : GameTest
{
    /// <summary>
    /// Angle from +z toward +x in degrees: facing +z gives 0 and facing +x gives 90.
    /// </summary>
    private static float Heading(Transform transform)
    {
        return Mathf.Atan2(transform.forward.x, transform.forward.z)*Mathf.Rad2Deg;
    }

    [Fact]
    public void SpawnWiresThePlayerAndDestroyingItUndoesTheWiring()
    {
        StartLevel();
        Engine.Step();
        var player = Player;
        var camera = Object.FindObjectOfType<FollowTargetCamera>();

        Assert.Equal(new Vector3(0, 0.5f, 0).ToString(), player.transform.position.ToString());
        Assert.True(Hud.PlayerUI.activeSelf);
        Assert.Same(player.WeaponController, Hud.WeaponController);
        Assert.Same(player.transform, camera.Target);
        Assert.Same(player, RadarSystem.runtime.Player);
        Assert.Same(InputController.runtime, player.InputController);
        Assert.Same(player.transform, player.PhysicsModel.transform.parent);

        PlayerController removed = null;
        // The handler records which player the controller reports, so the test can check it is the
        // one destroyed.
        GameController.runtime.OnDestroyPlayer += p => removed = p;
        Object.Destroy(player.gameObject);
        // The step lets the destruction and its teardown run before the checks.
        Engine.Step();

        Assert.Same(player, removed);
        Assert.False(Hud.PlayerUI.activeSelf);
        Assert.Null(camera.Target);
        Assert.Null(RadarSystem.runtime.Player);
        Assert.Null(InputController.runtime.AcionPressed);
        Assert.Null(player.WeaponController.OnChangeCurrentWeapon);
    }

    [Fact]
    public void KeyboardFlightTakesOffFliesTurnsSlowsAndComesDown()
    {
        StartLevel();
        Engine.Step();
        var model = Model;
        var heli = Player.transform;
        var body = heli.GetComponent<Rigidbody>();

        Input.Set("Energy", 1);
        // The first step with Energy held sets the baseline; each further step adds 0.2 to the
        // engine force.
        Engine.Step();
        var engine = model.EngineForce;
        Engine.Step();
        Assert.Equal(engine + 0.2f, model.EngineForce, 3);
        Engine.Run(7);
        // After 7 s the force is capped at 60, yet the helicopter still sits at 0.5, so force
        // alone does not lift it.
        Assert.Equal(60f, model.EngineForce);
        Assert.Equal(0.5f, heli.position.y, 2);

        Input.Set("Shift", 1);
        // Holding Shift for 4 s is what lifts it above 3.
        Engine.Run(4);
        Input.Set("Shift", 0);
        Assert.True(heli.position.y > 3);

        var start = heli.position;
        Input.Set("Vertical", 1);
        Engine.Run(2);
        Input.Set("Vertical", 0);
        Assert.True(heli.position.z - start.z > 2);
        // With heading 0, forward input moves it along +z and leaves x unchanged.
        Assert.Equal(start.x, heli.position.x, 2);

        Input.Set("TurnForce", -1);
        // Turn input of -1 for 2 s, plus one settling step, ends at a heading of +45.
        Engine.Run(2);
        Input.Set("TurnForce", 0);
        Engine.Step();
        Assert.Equal(45f, Heading(heli), 0);

        var speed = new Vector3(body.velocity.x, 0, body.velocity.z).magnitude;
        Input.Set("Slow", 1);
        Engine.Run(1);
        // Slow cuts the horizontal speed to under a tenth of its value within 1 s.
        Assert.True(new Vector3(body.velocity.x, 0, body.velocity.z).magnitude < speed/10);

        Input.Set("Energy", -1);
        // Energy -1 takes 0.5 off per step, down to 0 after 30 s, with the helicopter back at 0.5
        // height.
        Engine.Step();
        engine = model.EngineForce;
        Engine.Step();
        Assert.Equal(engine - 0.5f, model.EngineForce, 3);
        Engine.Run(30);
        Assert.Equal(0f, model.EngineForce);
        Assert.Equal(0.5f, heli.position.y, 2);
    }

    [Fact]
    public void MobileInputUsesTheStickThresholds()
    {
        StartLevel();
        // With isMobile set, actions are read from CnInputManager, so the keyboard Vertical of 1
        // set below has no effect.
        InputController.runtime.isMobile = true;
        List<ActionCode> pressed = null;
        InputController.runtime.AcionPressed += actions => pressed = actions;
        Input.Set("Vertical", 1);

        CnInputManager.Set("Vertical", 0.45f);
        Engine.Step();
        // Actions are compared in order: 0.45 on the stick gives both SlowTransform and
        // ForwardPressed, while 0.3 gives only SlowTransform.
        Assert.Equal(new[] {ActionCode.SlowTransform, ActionCode.ForwardPressed}, pressed);

        CnInputManager.Set("Vertical", 0.3f);
        Engine.Step();
        Assert.Equal(new[] {ActionCode.SlowTransform}, pressed);

        CnInputManager.Set("Horizontal", -0.6f);
        CnInputManager.Set("TurnForce", 0.1f);
        CnInputManager.Set("MobileFire", 1);
        Engine.Step();
        // A stick of -0.6 gives LeftPressed, a turn of 0.1 gives TurnLeftPressed, and MobileFire
        // gives WeaponFire, in that order.
        Assert.Equal(new[] {ActionCode.LeftPressed, ActionCode.TurnLeftPressed, ActionCode.WeaponFire}, pressed);
    }

    [Fact]
    public void HudAndPartsFollowTheEngine()
    {
        StartLevel();
        Engine.Step();
        var player = Player;
        Engine.Step();
        // With no engine force yet, exhaust and dust start hidden.
        Assert.False(player.ExhaustController.Exhaust[0].gameObject.activeSelf);
        Assert.False(player.DustAirController.Dust.gameObject.activeSelf);

        Input.Set("Energy", 1);
        Engine.Run(1);
        var engine = Model.EngineForce;
        Assert.Equal("Engine : " + (int) engine, Hud.EngineForceView.text);
        Assert.Equal("Ground : 0", Hud.HeigthUpView.text);
        Assert.Equal("Lift : 0", Hud.UpDragView.text);
        Assert.Equal("Heigth : 0", Hud.HeigthView.text);
        // Rotor speeds scale with engine force by 40 and 20.
        Assert.Equal(engine*40, player.MainRotorController.RotarSpeed);
        Assert.Equal(engine*20, player.SubRotorController.RotarSpeed);
        Assert.True(Quaternion.Angle(Quaternion.identity, player.MainRotorController.transform.localRotation) > 0);
        Assert.True(player.ExhaustController.Exhaust[0].gameObject.activeSelf);
        // Sound pitch is engine force over 60, so it reaches 1 at the force cap seen in the
        // keyboard test.
        Assert.Equal(engine/60, player.HelicopterSound.HelicopterSound.pitch, 3);
        Assert.True(player.DustAirController.Dust.gameObject.activeSelf);
        Assert.Equal(Vector3.zero.ToString(), player.DustAirController.Dust.transform.position.ToString());

        // The gyroscope shows the tilt but not the heading.
        var gyroscope = Hud.GyroscopeView.transform;
        Input.Set("TurnForce", 1);
        Engine.Run(1);
        // Turning alone leaves the gyroscope level; forward input then tilts it by 20 degrees.
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, gyroscope.rotation), 1);
        Input.Set("Vertical", 1);
        Engine.Run(1);
        Assert.Equal(20f, Quaternion.Angle(Quaternion.identity, gyroscope.rotation), 1);

        Assert.False(Hud.EngineForceView.gameObject.activeSelf);
        Hud.ShowInfo();
        Assert.True(Hud.EngineForceView.gameObject.activeSelf);
        Hud.HideInfo();
        Assert.False(Hud.EngineForceView.gameObject.activeSelf);
    }

    [Fact]
    public void CamerasEaseToTheirTargets()
    {
        StartLevel();
        var camera = Object.FindObjectOfType<FollowTargetCamera>().transform;
        camera.position = new Vector3(10, 0.5f, 0);
        Engine.Step();
        // The camera starts 10 units from the player on x and one step closes a tenth of that gap,
        // leaving it at 9.
        Assert.Equal(9f, camera.position.x, 3);

        Input.Set("TurnForce", -1);
        Engine.Run(2);
        Input.Set("TurnForce", 0);
        Engine.Run(3);
        Assert.Equal(Heading(Player.transform), Heading(camera), 0);

        var looker = new GameObject("Looker").AddComponent<LookAtTargetController>();
        looker.Target = new GameObject("Target").transform;
        looker.Target.position = new Vector3(10, 0, 0);
        Engine.Step();
        // With smoothing, one step turns the looker only 90 × 6 × 0.02 = 10.8 degrees toward the
        // target at +x; without it, one step reaches the full 90.
        Assert.Equal(90f*6*0.02f, Heading(looker.transform), 0);
        looker.smooth = false;
        Engine.Step();
        Assert.Equal(90f, Heading(looker.transform), 1);
    }

    [Fact]
    public void DemoInfoShowsThePanelOfTheInputType()
    {
        StartLevel();
        var demo = new GameObject("Demo").AddComponent<DemoController>();
        demo.keyboardInfo = new GameObject("Keyboard");
        demo.mobileInfo = new GameObject("Mobile");
        demo.ButtonText = new GameObject("Button").AddComponent<Text>();
        demo.InputController = InputController.runtime;
        Engine.Step();
        // The keyboard panel starts hidden; each ViewInfo toggles it and switches the button text
        // between CLOSE and SHOW.
        Assert.False(demo.keyboardInfo.activeSelf);

        demo.ViewInfo();
        Assert.True(demo.keyboardInfo.activeSelf);
        Assert.Equal("CLOSE", demo.ButtonText.text);
        demo.ViewInfo();
        Assert.False(demo.keyboardInfo.activeSelf);
        Assert.Equal("SHOW", demo.ButtonText.text);

        InputController.runtime.isMobile = true;
        demo.ViewInfo();
        // With isMobile set, ViewInfo shows the mobile panel instead.
        Assert.True(demo.mobileInfo.activeSelf);
    }

    [Fact]
    public void RestartGameReloadsTheScene()
    {
        StartLevel();
        Engine.Step();
        var player = Player;
        // A near-zero time scale makes it visible that the restart sets it back to 1.
        Time.timeScale = 0.0000001f;

        Hud.RestartGame();

        // Uses == instead of Assert.Null so Unity's destroyed-object comparison applies to the old
        // player.
        Assert.True(player == null);
        Assert.NotSame(player, Player);
        Assert.Equal(GameplayScene.Index, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1f, Time.timeScale);
    }
}
