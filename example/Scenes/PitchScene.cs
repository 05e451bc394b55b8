// Scene builder for Pitch: plays the ident video, then loads the pitch scenes in turn through the LoadingManager.
using UnityEngine;
using UnityEngine.Video;

namespace Example
{
    public static class PitchScene
    {
        public static void Build()
        {
            Host.Add<Camera>(Host.Make("Main Camera", null, "MainCamera")).transform.position = new Vector3(0, 1, -10);
            VideoPlayer video = Host.Add<VideoPlayer>(Host.Make("FireSlugVideo"), v => { v.clip = Art.Clip("Fireslug", 3); v.playOnAwake = true; });
            // The sequence sits on the LoadingManager's object, which is kept across loads, so it can load the next pitch
            // when its NextScene is called again.
            GameObject manager = Host.Make("SceneLoadingManager", null, "SceneLoadingManager");
            Host.Add<LoadingManager>(manager);
            Host.Add<PitchSceneSequence>(manager, p =>
            {
                p.sceneSequence = new[] { "Gameplay", "Credits" };
                Host.Set(p, "fireSlugVid", video);
            });
        }
    }
}
