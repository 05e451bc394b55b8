// Stand-in for the Unity engine's Camera and Screen (UnityEngine), for running the game's scripts without Unity.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        // Unity's are read-only; the host may set another resolution.
        public static int width = 1920;
        public static int height = 1080;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // The first enabled Camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        // Perspective projection onto the full screen: x, y in pixels from the bottom-left,
        // z the depth along the camera's forward (negative behind the camera).
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
            float w = h * Screen.width / Screen.height;
            return new Vector3((1f + p.x / w) * 0.5f * Screen.width, (1f + p.y / h) * 0.5f * Screen.height, p.z);
        }
    }
}
