using UnityEngine;

public class BossState : StateMachineBehaviour
{
    //OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Sets the flag on entry and again every frame, so it stays true for as long as this state
        // runs even if something else clears it.
        animator.SetBool("IsBossExploding", true);
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("IsBossExploding", true);
    }
}
