/*
 * Each OnStateMove call during its animator state stops the animated object's Rigidbody2D on x and
 * leaves its y velocity unchanged.
 */
using UnityEngine;

public class EnemyDamageBehaviour : StateMachineBehaviour
{
    override public void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Rigidbody2D rbEnemy = animator.GetComponent<Rigidbody2D>();
        rbEnemy.velocity = new Vector2(0f, rbEnemy.velocity.y);
    }
}
