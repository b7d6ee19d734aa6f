using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads a scene through the example's builders and runs frames, as the example does.
static class Play {
    /// <summary>
    /// Same step as the example, so test timings match what it prints.
    /// </summary>
    public const float Frame = 1 / 30f;

    // What the game scene's tests look at.
    public static GameManager Game => Scenes.game;
    public static GUIManager Gui => Scenes.gui;
    public static BarricadeClass Barricade => Game.barricade.GetComponent<BarricadeClass>();
    public static CharacterClass Karakter => GameObject.Find("Karakter").GetComponent<CharacterClass>();
    public static ZombieClass[] Zombies() => GameObject.FindGameObjectsWithTag("Zombi").Select(z => z.GetComponent<ZombieClass>()).ToArray();

    public static void Load(int scene) {
        // Set on every load so that each test works whatever order tests run in.
        Engine.BuildScene = Scenes.Build;
        // Releases any mouse button held by an earlier test.
        Input.SetMouse(new Vector3(0, 0, 0), false);
        SceneManager.LoadScene(scene);
        // One step so that the scene's objects exist before the test looks.
        Engine.Step(Frame);
    }

    public static void Run(float seconds) {
        // Rounds up like the example's Run; Run(0.1f) is about three steps.
        for (int i = 0; i < seconds / Frame; i++) Engine.Step(Frame);
    }
}
