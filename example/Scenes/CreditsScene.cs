// Scene builder for Credits: the credits text box fed from a text file, and a skip back to the title.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class CreditsScene
    {
        const string Lines = "Thank you for playing\nDirection and production\nProgramming\nArt and animation\nAudio and music\nSpecial thanks";

        public static void Build()
        {
            Host.Add<Camera>(Host.Make("Main Camera", null, "MainCamera")).transform.position = new Vector3(0, 1, -10);
            Host.Add<Credits>(Host.Make("Credits"));
            Transform canvas = Host.Make("Canvas").transform;
            GameObject box = Host.Make("TextBox", canvas);
            Host.Add<Image>(box);
            Text text = Host.Add<Text>(Host.Make("CreditsText", box.transform));
            Host.Add<textBoxManager>(Host.Make("TextBoxManager"), m =>
            {
                m.textBox = box;
                m.theText = text;
                m.textFile = new TextAsset(Lines) { name = "CreditsText" };
            });
            // A PlayerInput event of the skip action calls SceneSkipper.NextScene (back to TitleScreen).
            Host.Add<SceneSkipper>(Host.Make("SceneSkipper"));
        }
    }
}
