// The start: does what the Unity player does for a built game. It registers the two scenes' builders,
// loads the first scene (the menu) and runs the player loop for the game seconds given on the command
// line, printing what the running game shows. It has no way past the menu's Steam check.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 8f;
        Application.persistentDataPath = System.IO.Path.Combine(Environment.CurrentDirectory, "data");
        Host.log = Console.Out;
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Menu);
        Host.Step();
        Scenes.PrintMenu(Console.Out);
        Host.Run(seconds);
        Console.WriteLine("After " + seconds.ToString(CultureInfo.InvariantCulture) + " s:");
        Scenes.PrintMenu(Console.Out);
    }
}
