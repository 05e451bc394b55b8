// Stand-in for the Unity engine's Terrain (UnityEngine), for running the game's scripts without Unity.
namespace UnityEngine
{
    // A flat terrain lying at its transform's height.
    public class Terrain : Behaviour
    {
        public static Terrain activeTerrain => Object.FindObjectOfType<Terrain>();

        public float SampleHeight(Vector3 worldPosition) => transform.position.y;
    }
}
