// Stand-in for the Unity engine's Gizmos and immediate-mode GUI (UnityEngine), for running the game's scripts without Unity.
namespace UnityEngine
{
    // Draws nothing; counts the draw calls made.
    public static class Gizmos
    {
        // What the last frame that drew gizmos drew.
        public static int drawCount;
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        public static void DrawLine(Vector3 from, Vector3 to) => drawCount++;
        public static void DrawRay(Vector3 from, Vector3 direction) => drawCount++;
        public static void DrawWireCube(Vector3 center, Vector3 size) => drawCount++;
        public static void DrawWireSphere(Vector3 center, float radius) => drawCount++;
    }

    // Keeps the GUI state; there is no screen to draw on.
    public class GUI
    {
        public static Color color = Color.white;
        public static int depth;

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }

    // The GUI event OnGUI is handling; the engine sends a layout, then a repaint, each frame.
    public enum EventType { Layout, Repaint }

    public class Event
    {
        public static Event current { get; internal set; }

        public EventType type { get; internal set; }
    }
}
