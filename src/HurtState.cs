using UnityEngine;

public class HurtState : StateMachineBehaviour
{
    public bool canHurt; 
    //OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Copies this state's setting into CanHurt, which BossController checks to decide whether
        // touching the boss advances to stage three.
        animator.SetBool("CanHurt", canHurt); 
    }
}
