/*
 * Records the logo's alpha each frame until the menu loads, for at most 1000 frames. It must rise
 * without dropping until above 0.98, hold there for 25 frames, end at 0, and leave scene 1 loaded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SplashTests {
    [Fact]
    public void LogoFadesInHoldsFadesOutThenTheMenuLoads() {
        Play.Load(0);
        Image logo = GameObject.Find("Logo").GetComponent<Image>();
        var alphas = new List<float>();
        while (Scenes.loaded == 0 && alphas.Count < 1000) {
            alphas.Add(logo.color.a);
            Engine.Step(Play.Frame);
        }
        int top = alphas.FindIndex(a => a > 0.98f);
        Assert.True(top > 0 && alphas.Take(top).SequenceEqual(alphas.Take(top).OrderBy(a => a)));
        Assert.True(alphas.Skip(top).Take(25).All(a => a > 0.98f));
        Assert.Equal(0f, alphas.Last());
        Assert.Equal(1, Scenes.loaded);
    }
}
