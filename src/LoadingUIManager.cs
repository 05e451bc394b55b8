/*
 * Fades a loading screen image toward black and its text toward white, then back to clear once
 * fadeOut is called. Awake stores the first instance in the static field. Start makes both
 * invisible, and Update lerps their colours each frame toward the current target.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoadingUIManager : MonoBehaviour
{
    public static LoadingUIManager instance;

    private bool m_fadeIn = true;

    [SerializeField] Image m_fadeinImage;
    [SerializeField] Text m_fadeinText;
    [SerializeField] float m_fadeSpeed = 2.0f;

    private void Awake()
    {
        // A later instance only logs; it stays alive and doesn't replace the stored instance.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.Log("Multiple Loading Scenes Loaded!");
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        m_fadeinImage.color = Color.clear;
        m_fadeinText.color = Color.clear;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_fadeIn)
        {
            // Lerping from the current colour eases out. At speed 2 and 60 fps each frame closes
            // about 3% of the remaining gap, so the colour nears the target without reaching it
            // exactly.
            m_fadeinImage.color = Color.Lerp(m_fadeinImage.color, Color.black, Time.deltaTime * m_fadeSpeed);
            m_fadeinText.color = Color.Lerp(m_fadeinText.color, Color.white, Time.deltaTime * m_fadeSpeed);
        }
        else
        {
            m_fadeinImage.color = Color.Lerp(m_fadeinImage.color, Color.clear, Time.deltaTime * m_fadeSpeed);
            m_fadeinText.color = Color.Lerp(m_fadeinText.color, Color.clear, Time.deltaTime * m_fadeSpeed);
        }
    }

    //Set the fade In Value to false
    public void fadeOut()
    {
        m_fadeIn = false;
    }

}
