// Stand-in for the Unity engine's video player (UnityEngine.Video), for running the game's scripts without Unity.
using System;

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length;
    }

    // Plays its clip for the clip's length of game time.
    public class VideoPlayer : Behaviour
    {
        public VideoClip clip;
        public bool playOnAwake = true;
        [NonSerialized] bool m_Playing;
        [NonSerialized] float m_StartTime;

        public bool isPlaying => m_Playing && clip != null && Time.time - m_StartTime < clip.length;

        void OnEnable()
        {
            if (playOnAwake) Play();
        }

        void OnDisable() => Stop();

        public void Play()
        {
            if (isPlaying || clip == null) return;
            m_Playing = true;
            m_StartTime = Time.time;
        }

        public void Stop() => m_Playing = false;
    }
}
