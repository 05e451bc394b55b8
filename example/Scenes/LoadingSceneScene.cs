// Scene builder for LoadingScene: the loading screen that LoadingManager shows additively, with the "Transition" fader.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class LoadingSceneScene
    {
        public static void Build()
        {
            Transform canvas = Host.Make("LoadingCanvas").transform;
            Image image = Host.Add<Image>(Host.Make("FadeImage", canvas));
            Text text = Host.Add<Text>(Host.Make("LoadingText", canvas), t => t.text = "Loading...");
            Host.Add<LoadingUIManager>(Host.Make("LoadingUIManager"), m =>
            {
                Host.Set(m, "m_fadeinImage", image);
                Host.Set(m, "m_fadeinText", text);
            });
            // LoadingManager finds this object by name and fades it in before unloading the loading screen.
            Host.Add<FadingInOut>(Host.Make("Transition"), f => f.fadeTexture = Art.Texture("Black"));
        }
    }
}
