/*
 * Shows a timed cycle of keyboard control tips in a TextMeshPro label. Start fills the message
 * arrays and fades the label in. Update writes the tip at currentMessage and starts another
 * IterateByOne coroutine on every frame. The running coroutines share isIterating, so while one of
 * them holds its post-advance wait, the others skip advancing, and the index moves about every
 * three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TutorialController : MonoBehaviour
{

    public GameObject player;
    public PlayerInputHandler playerInputHandlerController;
    public PlayerInputHandler playerInputHandlerKeyboard;

    private EntityActor actorManager;

    public TextMeshProUGUI textMesh;
    private Animator textAnimator;

    [HideInInspector] public string[] tutorialMessages;
    [HideInInspector] public string[] keyboardMessages;
    [HideInInspector] public string[] playstationControllerMessages;
    [HideInInspector] public string[] xboxControllerMessages;

    [HideInInspector] public int currentMessage; // index of the text showed

    bool coroutineRunning;
    private void Start()
    {

        // Twelve tips. The last is a single space, so the label goes blank at the end of the
        // cycle.
        keyboardMessages = new string[12]
        {
            "TO MOVE USE WASD Keys",
            "TO ATTACK PRESS LEFT ARROW",
            "TO HEAVY ATTACK HOLD LEFT ARROW & CHARGE",
            "TO DEFEND PRESS UP ARROW",
            "TO GUARD HOLD UP ARROW",
            "TO DODGE PRESS DOWN ARROW",
            "TO GRAPPLE ENEMIES HOLD RIGHT ARROW AND RELEASE TO PUSH",
            "TO PARRY, PRESS UP ARROW RIGHT BEFORE GETTING HIT",
            "TO COMBO ATTACK PRESS LEFT ARROW 'X TIMES' IN SUCCESSION",
            "TO DODGE ATTACK, PRESS DOWN THEN LEFT ARROW",
            "SHIELDS REGENERATE AFTER A PERIOD OF TIME",
            " ",
        };
        playstationControllerMessages = new string[10]
        {
             "TO MOVE USE WASD Keys",
            "TO ATTACK PRESS LEFT ARROW",
            "TO HEAVY ATTACK PRESS AND HOLD LEFT ARROW TO CHARGE",
            "TO DEFEND HOLD UP ARROW",
            "TO DODGE PRESS DOWN ARROW",
            "TO GRAPPLE ENEMIES HOLD RIGHT ARROW AND RELEASE TO PUSH",
            "TO PARRY, DEFEND JUST BEFORE GETTING HIT",
            "TO COMBO ATTACK PRESS LEFT ARROW 'X TIMES' IN SUCCESSION",
            "TO DODGE ATTACK, PRESS DOWN ARROW THEN PRESS LEFT ARROW",
            "SHIELD REGENERATED AFTER A PERIOD OF TIME"
        };

        xboxControllerMessages = new string[10]
        {
            "TO MOVE USE WASD Keys",
            "TO ATTACK PRESS LEFT ARROW",
            "TO HEAVY ATTACK PRESS AND HOLD LEFT ARROW TO CHARGE",
            "TO DEFEND HOLD UP ARROW",
            "TO DODGE PRESS DOWN ARROW",
            "TO GRAPPLE ENEMIES HOLD RIGHT ARROW AND RELEASE TO PUSH",
            "TO PARRY, DEFEND JUST BEFORE GETTING HIT",
            "TO COMBO ATTACK PRESS LEFT ARROW 'X TIMES' IN SUCCESSION",
            "TO DODGE ATTACK, PRESS DOWN ARROW THEN PRESS LEFT ARROW",
            "SHIELDS ARE REGENERATED AFTER A PERIOD OF TIME"
        };

        textAnimator = textMesh.GetComponent<Animator>();
        actorManager = player.GetComponent<EntityActor>();

        coroutineRunning = false;
        currentMessage = 0; // index set to first message
        // Only the fade is started here; Update fills the text on the first frame.
        textAnimator.SetBool("FadeIn", true);
    }

    private void Update()
    {
        // The text is rewritten from the current index every frame, so changing currentMessage is
        // enough to change the tip.
        // While the index is held past the list, the last (blank) tip stays.
        if (currentMessage < keyboardMessages.Length)
        {
            textMesh.text = keyboardMessages[currentMessage];
        }

        // Many coroutines run at once because one starts per frame.
        StartCoroutine(IterateByOne());
    }

    /// <summary>
    /// Shared by every running IterateByOne. It stays false for the three seconds after one of them
    /// advances the index.
    /// </summary>
    private bool isIterating = true;

    IEnumerator IterateByOne()
    {
        // The loop runs Length + 1 times, which is 13 for the keyboard list. Each pass waits at
        // least 3 seconds, so each coroutine lives at least 39 seconds.
        for (int i=0; i <= keyboardMessages.Length; i++)
        {
            yield return new WaitForSeconds(3f);

            if (isIterating)
            {
                isIterating = false;
                currentMessage++;
                yield return new WaitForSeconds(3f);
                isIterating = true;
            }

            // A coroutine that sees the index equal to the array length waits 15 seconds, then
            // restarts the cycle at the first tip.
            if (currentMessage == keyboardMessages.Length)
            {
                yield return new WaitForSeconds(15f);
                currentMessage = 0;
            }
        }
    }
}
