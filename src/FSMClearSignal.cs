/*
 * Resets the listed Animator triggers when the attached state is entered or exited, so a trigger
 * set earlier cannot fire a later transition.
 */
using UnityEngine;

public class FSMClearSignal : StateMachineBehaviour
{
    public string[] ClearAtEnter;
    public string[] ClearAtExit;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        foreach(string T in ClearAtEnter)
        {
            animator.ResetTrigger(T);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        foreach (string T in ClearAtExit)
        {
            animator.ResetTrigger(T);
        }
    }
}
