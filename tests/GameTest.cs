using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does and drives it with the example's commands. The engine,
/// MVC and PlayerPrefs are static, so the tests run one at a time.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Engine.Log = TextWriter.Null;
    }

    protected static void Start()
    {
        Host.Start();
        Assert.Empty(Engine.Exceptions);
    }

    // Starts the game and goes on to the menu.
    protected static void Menu()
    {
        Start();
        Run("press StartUI/Play");
    }

    // Starts level 0 from the menu and plays it, past the guide.
    protected static void Level()
    {
        PlayerPrefs.SetString("IsFirstRun", "false");
        Menu();
        Run("call MenuTools ChooseLevel");
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Execute(line);
            Assert.Empty(Engine.Exceptions);
        }
    }

    protected static GameObject Find(string path)
    {
        return Host.Find(path);
    }

    protected static string Text(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }

    protected static bool Shown(string path)
    {
        return Find(path).activeInHierarchy;
    }

    protected static string Sprite(string path)
    {
        return Find(path).GetComponent<Image>().overrideSprite.name;
    }
}
