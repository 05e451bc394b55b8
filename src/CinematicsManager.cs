/*
 * Waits for an intro video to end, then fades and loads the scene named by nextScene. The
 * NextScene input callback can start the same fade early. Start finds an Animator among the
 * parent's children and launches the wait. Both paths end in Fading, which sets the Fade bool and
 * loads the scene one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using UnityEngine.Windows;

public class CinematicsManager : MonoBehaviour
{
    LoadingManager loadingManager;

    [SerializeField] VideoPlayer video;
    public string nextScene;
    public Animator animator;
    public GameObject Wwise;



    private void Start()
    {
        animator = transform.parent.GetComponentInChildren<Animator>();
        Debug.Log("animator: " + animator);
        StartCoroutine(IntroVideoPlayer());
    }

    IEnumerator IntroVideoPlayer()
    {
        yield return new WaitForSeconds(1f);

        // With no video assigned, only the two one-second waits run, so the fade starts after
        // about two seconds.
        if (video != null)
        {
            while (video.isPlaying)
            {
                yield return null;
            }
        }

        yield return new WaitForSeconds(1f);
        StartCoroutine(Fading());
    }

    public void NextScene(InputAction.CallbackContext context)
    {
        Debug.Log("Scene Skip Activated: " + nextScene);
        StartCoroutine(Fading());
    }

    IEnumerator Fading()
    {
        animator.SetBool("Fade", true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(nextScene);
    }
}
