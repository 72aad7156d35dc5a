/*
 * During its animator state, stops the static Player.myRigidbody horizontally, but only while its
 * vertical velocity is exactly zero.
 */
using UnityEngine;

public class PlayerDamageBehaviour : StateMachineBehaviour
{
    override public void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.myRigidbody.velocity.y == 0f) Player.myRigidbody.velocity = new Vector2(0f, Player.myRigidbody.velocity.y);
    }
}
