// Scene builder for Intro: the intro video with its fade, skip inputs and the menu manager.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Example
{
    public static class IntroScene
    {
        public static void Build()
        {
            Host.Add<Camera>(Host.Make("Main Camera", null, "MainCamera")).transform.position = new Vector3(0, 1, -10);
            GameObject wwise = Host.Make("WwiseGlobal");
            Transform cinematics = Host.Make("Cinematics").transform;
            VideoPlayer video = Host.Add<VideoPlayer>(Host.Make("IntroVideo", cinematics), v => { v.clip = Art.Clip("Intro", 6); v.playOnAwake = true; });
            // CinematicsManager finds this Animator under its parent; "Fade" drives the fade to black.
            GameObject fade = Host.Make("Fade", cinematics);
            Host.Add<Image>(fade, i => i.color = Color.clear);
            Host.Add<Animator>(fade);
            Host.Add<CinematicsManager>(Host.Make("CinematicsManager", cinematics), c =>
            {
                Host.Set(c, "video", video);
                c.nextScene = "TitleScreen";
                c.Wwise = wwise;
            });
            // Menu/Yes skips the cut-scene; UI events call NextMenu and ChangeScene.
            Host.Add<MenuManager>(Host.Make("MenuManager"));
        }
    }
}
