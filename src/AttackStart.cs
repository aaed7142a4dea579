/*
 * On entering its animator state, reads the current attack index, records it on AnimationTests and
 * raises attackStarted with it.
 */
using UnityEngine;
using System;

public class AttackStart : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        int _attack = animator.GetInteger(AnimationTests.hitHash);
        AnimationTests.lastStartedAttack = _attack;

        if (attackStarted != null)
            attackStarted(_attack);
    }

	public static event Action<int> attackStarted;
}
