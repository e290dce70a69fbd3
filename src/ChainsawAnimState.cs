using UnityEngine;

public class ChainsawAnimState : StateMachineBehaviour
{
    /// <summary>
    /// Chosen per state in the Animator; the diving state raises IsDiving and the other state ends
    /// stage one.
    /// </summary>
    public bool isDiving;

    //OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Only a diving state raises the flag on entry.
        if (isDiving)
        {
            animator.SetBool("IsDiving", true);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Leaving a non-diving state clears IsDiving and marks stage one done, which
        // BossController turns into stage two.
        if (!isDiving)
        {
            animator.SetBool("IsDiving", false);
            animator.SetBool("IsStageOneComplete", true);
        }
    }

}
