// Scene builder for Opening: the studio ident that moves on to the next build scene after its transition.
using UnityEngine;
using UnityEngine.Video;

namespace Example
{
    public static class OpeningScene
    {
        public static void Build()
        {
            Host.Add<Camera>(Host.Make("Main Camera", null, "MainCamera")).transform.position = new Vector3(0, 1, -10);
            VideoClip ident = Art.Clip("Fireslug", 4);
            GameObject cutscene = Host.Make("OpeningCutscene");
            Animator animator = Host.Add<Animator>(cutscene);
            Host.Add<VideoPlayer>(cutscene, v => { v.clip = ident; v.playOnAwake = true; });
            Host.Add<OpeningManager>(Host.Make("OpeningManager"), m => { m.transition = animator; m.Fireslug = ident; });
            // A PlayerInput event of the skip action calls SceneSkipper.NextScene.
            Host.Add<SceneSkipper>(Host.Make("SceneSkipper"));
        }
    }
}
