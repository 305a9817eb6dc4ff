using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the example's host does: its scenes, its typed commands.
static class Play
{
    // starts the host (scene Loading) and runs frames until Main has started
    public static void Menu(string channel = null)
    {
        Host.Start(channel);
        // 1.1 s passes the Loading delay, so Main has started.
        Run("wait 1.1");
    }

    // from the menu into level N with the tutorial already seen
    public static void Level(int level, string channel = null)
    {
        Menu(channel);
        // Marks the tutorial as seen, so the level starts without it.
        PlayerPrefs.SetInt("TurtorialStart", 1);
        // Level scenes are named "_" plus the number.
        SceneManager.LoadScene("_" + level);
        Run("wait 0.05");
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    // what the commands printed
    public static string Output(params string[] commands)
    {
        return Output(() => Run(commands));
    }

    public static string Output(Action action)
    {
        // The console is put back in finally, so a failing command does not leave later output
        // captured.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public static string Text(string name)
    {
        return Find(name).GetComponentInChildren<Text>().text;
    }

    // the newest tip ShowTips shows now, or null
    public static string Tip()
    {
        Transform canvas = Find("Canvas").transform;
        // Tips are added as the last children, so the search runs backwards to find the newest.
        for (int i = canvas.childCount - 1; i >= 0; i--)
        {
            if (canvas.GetChild(i).name == "Tips(Clone)")
            {
                return canvas.GetChild(i).GetComponentInChildren<Text>().text;
            }
        }
        return null;
    }

    public static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }
}
