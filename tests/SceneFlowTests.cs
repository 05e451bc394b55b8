// Jobs 21-23: the title menu, the flow between scenes and the editor tools, driven through the example host.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneFlowTests
{
    public SceneFlowTests()
    {
        Console.SetOut(TextWriter.Null);
    }

    static string Active => SceneManager.GetActiveScene().name;

    static int Count<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>().Length;

    static string ShownCreditsPage()
    {
        return Enumerable.Range(1, 6).Select(i => "CreditsPage" + i).Single(n => GameObject.Find(n) != null);
    }

    [Fact]
    public void TitleMenu_PagesCreditsSaysSoDriftsTreesPlaysAndQuits()
    {
        var log = new StringWriter();
        Console.SetOut(log);
        Host.Start("TitleScreen");
        Host.Run(0.2f);
        Assert.True(AkSoundEngine.IsPlaying("TitleMusic"));

        Host.Apply("send CreditsButton onClick");
        Assert.Equal("CreditsPage1", ShownCreditsPage());
        Assert.Null(GameObject.Find("MenuBox"));
        for (int page = 2; page <= 6; page++)
        {
            Host.Apply("send NextButton onClick");
            Assert.Equal("CreditsPage" + page, ShownCreditsPage());
        }
        for (int page = 5; page >= 1; page--)
        {
            Host.Apply("send BackButton onClick");
            Assert.Equal("CreditsPage" + page, ShownCreditsPage());
        }
        Host.Apply("send BackButton onClick");
        Assert.NotNull(GameObject.Find("MenuBox"));
        Assert.Null(GameObject.Find("CreditsPageBG"));

        foreach (string item in new[] { "Options", "Achievements", "Gallery" })
        {
            Host.Apply("send " + item + "Button onClick");
            Assert.Contains(item + " Selected", log.ToString());
        }

        // Trees drift right at one unit a second (the hills at 0.15); the one nearest x = 13 goes past it and is
        // removed, and a new tree comes every 1 to 5 seconds.
        Transform line = GameObject.Find("TreeLine").transform, hills = GameObject.Find("Hills").transform;
        Transform first = line.GetChild(0), last = line.GetChild(2);
        float x = first.position.x, hillsX = hills.position.x;
        Host.Run(6);
        Assert.InRange(first.position.x - x, 5.9f, 6.1f);
        Assert.InRange(hills.position.x - hillsX, 0.85f, 0.95f);
        Assert.True(last == null);
        Assert.InRange(line.Cast<Transform>().Count(t => t.name == "TitleTree(Clone)"), 1, 6);

        Host.Apply("send PlayButton onClick");
        Assert.False(AkSoundEngine.IsPlaying("TitleMusic"));
        Host.Run(0.1f);
        Assert.Equal("Gameplay", Active);

        Host.Start("TitleScreen");
        Host.Apply("send QuitButton onClick");
        Assert.True(EngineHost.quitRequested);
    }

    [Theory]
    [InlineData("Opening", "", 7.5f, "Opening")]                                  // its 8 s transition still runs
    [InlineData("Opening", "", 8.5f, "Intro")]
    [InlineData("Intro", "", 5, "Intro")]                                         // the 6 s video still plays
    [InlineData("Intro", "", 8.5f, "TitleScreen")]                                // video, fade, next scene
    [InlineData("Intro", "0.5 action Menu/Yes", 1, "TitleScreen")]                // MenuManager's skip
    [InlineData("Intro", "0.5 send CinematicsManager NextScene", 2, "TitleScreen")] // skip input: fade at once
    [InlineData("Intro", "0.5 send MenuManager NextMenu", 1, "TitleScreen")]
    [InlineData("Intro", "0.5 send MenuManager ChangeScene 6", 1, "Credits")]
    [InlineData("Pitch", "", 5.3f, "LoadingScene")]                               // Pitch gone, loading screen over
    [InlineData("Pitch", "", 6.5f, "LoadingScene")]                               // its 2 s fade still runs
    [InlineData("Pitch", "", 7.5f, "Gameplay")]                                   // faded, loading screen unloaded
    [InlineData("Pitch", "7.5 send SceneLoadingManager NextScene", 11, "Credits")] // the next pitch in turn
    [InlineData("Credits", "0.5 send SceneSkipper NextScene", 1, "TitleScreen")]
    public void SceneFlow_MovesOnToTheNextScene(string scene, string script, float seconds, string expected)
    {
        Host.Start(scene);
        Host.Run(seconds, new[] { script });
        Assert.Equal(expected, Active);
    }

    // The loading screen's fader clears at fadeSpeed 0.5 a second, however many GUI events each frame has.
    [Fact]
    public void LoadingScreen_FadesAtItsSpeed()
    {
        Host.Start("LoadingScene");
        Host.Run(1);
        FadingInOut fader = GameObject.Find("Transition").GetComponent<FadingInOut>();
        Assert.Equal(0.5f, (float)typeof(FadingInOut).GetField("alpha", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fader), 0.02f);
    }

    [Fact]
    public void Credits_ShowsItsTextLines()
    {
        Host.Start("Credits");
        Host.Run(0.1f);
        Assert.Equal("Thank you for playing", GameObject.Find("CreditsText").GetComponent<Text>().text);
    }

    [Fact]
    public void Editor_TreeRandomiserRollsAndResetsAndGizmosDraw()
    {
        Host.Start("TitleScreen", edit: true);
        Transform[] trees = GameObject.Find("TreeRandomiser").transform.Cast<Transform>().ToArray();
        Host.Apply("set TreeRandomiser TreeRandomiser.PressRandomise true");
        Assert.All(trees, t =>
        {
            Vector3 e = t.eulerAngles, s = t.localScale;
            Assert.InRange(e.x > 180 ? e.x - 360 : e.x, -7.5f, 7.5f);
            Assert.InRange(e.z > 180 ? e.z - 360 : e.z, -7.5f, 7.5f);
            Assert.InRange(s.x, 1.5f, 4f);
            Assert.InRange(s.y, 1f, 3f);
            Assert.InRange(s.z, 1.5f, 4f);
        });
        Host.Apply("set TreeRandomiser TreeRandomiser.PressRandomise false");
        Assert.All(trees, t => Assert.True(t.eulerAngles == Vector3.zero && t.localScale == Vector3.one));

        Host.Start("Gameplay");
        Host.Run(1);
        Host.Apply("gizmos on");
        Host.Run(1 / 60f);
        // Per frame: a cube per collider display, the 63-segment zone circle, the camera's sphere and centre line,
        // the listener's cube and line, a line per billboard, the obstruction ray, a target line per actor and a
        // fader ray per blackboard actor.
        int expected = Count<CubeColliderDisplay>() + 63 * Count<ZoneGizmo>() + 2 * Count<CameraManager>() + 2 * Count<CameraListener>()
            + Count<SpriteBillboard>() + Count<PlayerViewObstructionDetection>() + Count<TargetLineGizmo>() + Blackboard.instance.Actors.Count;
        Assert.Equal(expected, Gizmos.drawCount);
        Assert.True(Count<CubeColliderDisplay>() * Count<ZoneGizmo>() * Count<CameraListener>() * Count<SpriteBillboard>() * Count<TargetLineGizmo>() > 0);
    }
}
