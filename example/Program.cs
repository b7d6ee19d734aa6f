// Plays the game as Unity would host it: loads the scenes, runs the frames and hands on scripted input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
    const float Frame = 1 / 30f;

    public static void Main() {
        Engine.BuildScene = Scenes.Build;
        SceneManager.LoadScene(0);
        Engine.Step(Frame);
        Image logo = GameObject.Find("Logo").GetComponent<Image>();
        for (int i = 0; Scenes.loaded == 0; i++) {
            if (i % 15 == 0) Console.WriteLine($"t={Time.time:0.0}s logo alpha {logo.color.a:0.00}");
            Engine.Step(Frame);
        }
    }
}
