/*
 * Keeps the animator's attacking flag in step with the attack sub-state machine: entering sets it
 * true and raises enterAttackStateMachine, and leaving sets it false and raises exitAttackState.
 */
using UnityEngine;
using System;

public class AttackStateController : StateMachineBehaviour {
    
    public static event Action enterAttackStateMachine;
    public static event Action exitAttackState;

    override public void OnStateMachineEnter(Animator _animator, int _stateMachinePathHash, UnityEngine.Experimental.Director.AnimatorControllerPlayable _controller)
    {
        _animator.SetBool(AnimationTests.isAttackinHash, true);

        if (enterAttackStateMachine != null)
            enterAttackStateMachine();
    }

    override public void OnStateMachineExit(Animator _animator, int _stateMachinePathHash)
    {
        _animator.SetBool(AnimationTests.isAttackinHash, false);

        if (exitAttackState != null)
            exitAttackState();
    }
}
