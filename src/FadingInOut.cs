using UnityEngine;

/// <summary>
/// Full-screen IMGUI texture whose alpha moves toward 0 or 1 each frame.
/// </summary>
public class FadingInOut : MonoBehaviour
{
    public float fadeSpeed = 0.5f;
    private int drawDepth = -50;

    private float alpha = 1.0f;
    private int fadeDirection = -1;

    public Texture2D fadeTexture;

    void OnGUI()
    {
        // OnGUI runs for several GUI events each frame, so the fade advances only on the repaint,
        // once a frame.
        if (Event.current.type == EventType.Repaint)
        {
            alpha += fadeDirection * fadeSpeed * Time.deltaTime;
        }
        alpha = Mathf.Clamp01(alpha);

        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
    }

    /// <summary>
    /// Returns how long a full fade takes, so callers can wait on it; at 0.5 that is 2 seconds.
    /// </summary>
    public float Fade(int direction)
    {
        fadeDirection = direction;
        return (1 / fadeSpeed);
    }

    void OnSceneLoad()
    {
        Fade(-1);
    }
}
