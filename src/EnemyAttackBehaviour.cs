/*
 * While the animator state it is attached to runs, each OnStateMove call zeroes the Rigidbody2D's
 * horizontal velocity and keeps its vertical velocity.
 */
using UnityEngine;


public class EnemyAttackBehaviour : StateMachineBehaviour
{
    override public void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Rigidbody2D rbEnemy = animator.GetComponent<Rigidbody2D>();
        rbEnemy.velocity = new Vector2(0f, rbEnemy.velocity.y);
    }
}
