/*
 * Plays sounds through Wwise. Each public method posts one inspector-set event name on the dada
 * object, and BasicAttack can post a second one. Start caches the animator from dada's
 * EntityActor, so dada must carry that component.
 */
using UnityEngine;

public class ActorAnimationEvents : MonoBehaviour
{
    //SFX
    public GameObject dada;
    public string footsteps = "Lumpo_Movement";
    public string basicAttack = "Ability_Attack_Player";
    private Animator anim;

    public string downed;
    public string hit;
    public string grapple;

    //Voice-Acted dialogues
    [Header("VoiceLines")]
    public string basicAttackVoice = "Lumpo_Attack";

    void Start()
    {
        anim = dada.GetComponent<EntityActor>().animator;
    }

    public void Footsteps()
    {
        Debug.Log("Footsteps SFX Played");
        AkSoundEngine.PostEvent(footsteps, dada);
    }

    public void BasicAttack()
    {
        Debug.Log("Basic Attack SFX Played");
        AkSoundEngine.PostEvent(basicAttack, dada);
        // An empty voice string skips the voice event, so only the attack sound plays.
        if (basicAttackVoice != "")
        {
            AkSoundEngine.PostEvent(basicAttackVoice, dada);
        }
    }

    public void Grab()
    {
        AkSoundEngine.PostEvent(grapple, dada);
    }

    public void Flinch()
    {
        Debug.Log("Flinch SFX Played");
        AkSoundEngine.PostEvent(hit, dada);
    }

    public void Downed()
    {
        AkSoundEngine.PostEvent(downed, dada);
    }

}
