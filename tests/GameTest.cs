/*
 * Base for the game tests: it resets the engine before each test, starts a level by saving its
 * number in PlayerPrefs and loading the gameplay scene, and gives shortcuts to the player, its
 * physics model, the HUD and dialog texts. Because SceneManager.LoadScene loads at once when
 * called outside a frame, StartLevel returns the new handler directly. Tests share static engine
 * and scene state, so parallel runs are turned off.
 */
using BelvaLia.Controllers;
using BelvaLia.PhysicsModel;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and loads the start program's gameplay scene.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
    }

    protected static Gameplay_Script_Handler StartLevel(int level = 1, int levelCount = 1)
    {
        // The level number must be saved before the load, since the scene reads it when built.
        PlayerPrefs.SetInt("Selected_level", level);
        GameplayScene.Register(levelCount);
        SceneManager.LoadScene(GameplayScene.Index);
        return Gameplay_Script_Handler._Gameplay_Script_Handler;
    }

    protected static HelicopterPlayerController Player
    {
        // Looked up by tag on each call, so after a reload it returns the new player.
        get { return GameObject.FindGameObjectWithTag("Player").GetComponent<HelicopterPlayerController>(); }
    }

    protected static HelicopterPhysicsModel Model
    {
        // Throws InvalidCastException if the player's model is not a HelicopterPhysicsModel.
        get { return (HelicopterPhysicsModel) Player.PhysicsModel; }
    }

    protected static UIGameController Hud
    {
        get { return UIGameController.runtime; }
    }

    protected static string TextOf(GameObject dialog)
    {
        // A dialog's text sits on the first child of its second child.
        return dialog.transform.GetChild(1).GetChild(0).GetComponent<Text>().text;
    }

    /// <summary>
    /// Puts the player at a place and lets the physics see it there.
    /// </summary>
    protected static void MovePlayerTo(Transform place)
    {
        Player.transform.position = place.position;
        Engine.Step();
    }

    protected static void FlyRoute(Gameplay_Script_Handler gsh)
    {
        // Child 4 of the selected level holds the checkpoints; they are visited in child order,
        // one step each.
        var route = gsh.totalLevels[gsh.selectedLevel_Prefs].transform.GetChild(4);
        for (var i = 0; i < route.childCount; i++)
        {
            MovePlayerTo(route.GetChild(i));
        }
    }
}
