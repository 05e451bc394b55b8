// Stand-in for the Unity engine's navigation mesh (UnityEngine.AI), for running the game's scripts without Unity.
namespace UnityEngine.AI
{
    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }

    public static class NavMesh
    {
        // The whole ground counts as walkable: the path runs straight from start to end.
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { sourcePosition, targetPosition };
            return true;
        }
    }

    public class NavMeshObstacle : Behaviour
    {
    }
}
