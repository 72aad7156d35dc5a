/*
 * Sets the static Player.melee flag on entering its animator state and clears it on exit, and the
 * Enemy triggers read that flag to take damage. While the state runs, it holds the player's
 * horizontal velocity at zero.
 */
using UnityEngine;

public class PlayerMeleeBehaviour : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.melee = true;
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.melee = false;
    }

    override public void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.myRigidbody.velocity = new Vector2(0f, Player.myRigidbody.velocity.y);
    }
}
