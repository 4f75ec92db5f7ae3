/*
 * Clears the animator's Repeat bool whenever the state this behaviour is attached to is exited.
 */
using UnityEngine;

public class _attackStateMachineBehaviour : StateMachineBehaviour {

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Repeat", false);
    }
}
