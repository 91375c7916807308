using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as example/ starts it; the engine is one per process, so the tests run one at a time.
public abstract class Play
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a fresh Menu.
    /// </summary>
    protected Session game = new Session();

    protected string Type(params string[] lines)
    {
        string screen = null;
        foreach (var line in lines) screen = game.Type(line);
        return screen;
    }

    /// <summary>
    /// Goes through the Menu first, because SelectLevelButton is reached from there.
    /// </summary>
    protected string Level(string name)
    {
        if (Application.loadedLevelName != "Menu") Type("MenuButton.LoadMenu");
        return Type("MainMenu.SelectLevelButton " + name);
    }

    /// <summary>
    /// Throws NullReferenceException when no object has that name.
    /// </summary>
    protected static T Get<T>(string name) => Session.Find(name).GetComponent<T>();

    protected static bool On(string name) => Session.Find(name).activeInHierarchy;

    protected static Player Robot => GameManager.Instance.map.player;

    protected static string Sounds => string.Join(" ", SoundManager.Instance.GetComponent<AudioSource>().playedOneShots.Select(c => c.name));

    // Puts an action in a main slot through the choice, with its count.
    protected void Main(int slot, string action, int count = 1)
    {
        Type("ActionPanel.MainActionButton " + slot);
        // The count starts at 1, so count - 1 presses are needed.
        for (int i = 1; i < count; i++) Type("ActionsSelection.ForButtonDown true");
        Type("ActionsSelection.ActionButtonDown " + action);
    }

    protected void Function(int slot, string action)
        => Type("ActionPanel.FunctionActionButton " + slot, "ActionsSelection.ActionButtonDown " + action);
}
