/*
 * Sets Animator bools for attack and dodge from the player's ability state on every frame. The
 * attack bools follow the active ability while it is executing. A dodge direction is picked once
 * per dodge and kept by dodgeInMotion until the dodge stops executing, which clears all four dodge
 * bools. When no ability is active, the bools are left as they are.
 */
using UnityEngine;

public class PlayerAnimationHandler : MonoBehaviour
{
    public GameObject player;
    private AbilityAttack attackScript;
    private AbilityDodge dodgeScript;
    private ActorInput actorInput;
    private Vector3 inputVector;
    private Animator animator;
    private AbilityStateManager stateManager;

    private bool dodgeInMotion;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        stateManager = player.GetComponent<AbilityStateManager>();
        attackScript = player.GetComponent<AbilityAttack>();
        dodgeScript = player.GetComponent<AbilityDodge>();
        actorInput = player.GetComponent<EntityActor>().actorInput;
        inputVector = actorInput.ActorDirectionInput();
        dodgeInMotion = false;
    }

    // Update is called once per frame
    void Update()
    {
        inputVector = actorInput.ActorDirectionInput();

        if (stateManager.ActiveAbility != null)
        {
            // alternate picks the left attack over the right one. Both are cleared whenever the
            // active ability isn't an executing attack.
            if (stateManager.ActiveAbility.GetType() == typeof(AbilityAttack) && stateManager.actorState == ActorState.Executing)
            {
                if (stateManager.ActiveAbility.alternate)
                {
                    animator.SetBool("LeftAttack", true);
                }
                else
                {
                    animator.SetBool("RightAttack", true);
                }
            }
            else
            {
                animator.SetBool("RightAttack", false);
                animator.SetBool("LeftAttack", false);
            }

            if (stateManager.ActiveAbility.GetType() == typeof(AbilityDodge) && stateManager.actorState == ActorState.Executing)
            {
                // Latching the first direction stops input changes during the same dodge from
                // setting a second dodge bool.
                if (!dodgeInMotion)
                {

                    // The angle runs from the input to the player's forward around up, in the
                    // range -180..180. Input to the player's right gives -90, which falls in the
                    // DodgeRight range.
                    float angle = Vector3.SignedAngle(inputVector, player.transform.forward, Vector3.up);
                    // With no input, alternate chooses a back dodge over a front one.
                    if (!stateManager.ActiveAbility.alternate && inputVector == Vector3.zero)
                    {
                        animator.SetBool("DodgeFront", true);
                        dodgeInMotion = true;
                        return;
                    }
                    else if (stateManager.ActiveAbility.alternate && inputVector == Vector3.zero)
                    {
                        animator.SetBool("DodgeBack", true);
                        dodgeInMotion = true;
                        return;
                    }
                    else if (angle >= -30 && angle <= 30)
                    {
                        animator.SetBool("DodgeFront", true);
                        dodgeInMotion = true;
                        return;
                    }
                    else if ((angle >= -180 && angle <= -150) || (angle >= 150 && angle <= 180))
                    {
                        animator.SetBool("DodgeBack", true);
                        dodgeInMotion = true;
                        return;
                    }
                    else if (angle > 30 && angle < 150)
                    {
                        animator.SetBool("DodgeLeft", true);
                        dodgeInMotion = true;
                        return;
                    }
                    else if (angle > -150 && angle < -30)
                    {
                        animator.SetBool("DodgeRight", true);
                        dodgeInMotion = true;
                        return;
                    }
                }
            }
            else
            {
                animator.SetBool("DodgeFront", false);
                animator.SetBool("DodgeBack", false);
                animator.SetBool("DodgeRight", false);
                animator.SetBool("DodgeLeft", false);
                dodgeInMotion = false;
            }
        }
    }
}
