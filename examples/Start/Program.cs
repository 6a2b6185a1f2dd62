using System;
using System.Globalization;
using System.Linq;
using BelvaLia.Controllers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start program: plays the engine's part for the gameplay scene, one typed command a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.WriteLine("Commands: hold AXIS VALUE | press KEY | click HANDLER | wait SECONDS");
        GameplayScene.Register();
        SceneManager.LoadScene(GameplayScene.Index);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2)
            {
                continue;
            }
            var argument = string.Join(" ", words.Skip(1));
            try
            {
                switch (words[0])
                {
                    case "hold":
                        Input.Set(string.Join(" ", words.Skip(1).Take(words.Length - 2)), Number(words.Last()));
                        break;
                    case "press":
                        Input.PressKey((KeyCode) Enum.Parse(typeof (KeyCode), argument));
                        break;
                    case "click":
                        Click(argument);
                        break;
                    case "wait":
                        Engine.Run(Number(argument));
                        Show();
                        break;
                    default:
                        Console.WriteLine("Unknown command: " + words[0]);
                        break;
                }
            }
            catch (ArgumentException)
            {
                Console.WriteLine("No such key: " + argument);
            }
            catch (FormatException)
            {
                Console.WriteLine("Not a number: " + words.Last());
            }
        }
    }

    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Calls the public handler that a button of the scene would call.
    /// </summary>
    private static void Click(string handler)
    {
        foreach (var screen in new MonoBehaviour[] {Gameplay_Script_Handler._Gameplay_Script_Handler, UIGameController.runtime})
        {
            var method = screen ? screen.GetType().GetMethod(handler, Type.EmptyTypes) : null;
            if (method != null)
            {
                method.Invoke(screen, null);
                return;
            }
        }
        Console.WriteLine("No button calls " + handler);
    }

    private static void Show()
    {
        var ui = UIGameController.runtime;
        var player = GameObject.FindGameObjectWithTag("Player");
        if (ui && player)
        {
            Console.WriteLine("{0} | {1} | {2} | {3} | Ammo {4} | HP {5:0%} | Position {6}", ui.HeigthUpView.text,
                ui.EngineForceView.text, ui.UpDragView.text, ui.HeigthView.text, ui.BulletCount.text,
                ui.Hpvalue.fillAmount, player.transform.position);
        }

        var gsh = Gameplay_Script_Handler._Gameplay_Script_Handler;
        if (!gsh)
        {
            return;
        }
        foreach (var dialog in new[]
        {
            gsh.loadingScreenObject, gsh.objective_dailoug, gsh.objective_dailoug_sec, gsh.pause_dailoug,
            gsh.level_fail, gsh.level_complete, gsh.rate_us_dialoug
        }.Where(d => d.activeSelf))
        {
            Console.WriteLine("[{0}] {1}", dialog.name, dialog.transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
        }
    }
}
