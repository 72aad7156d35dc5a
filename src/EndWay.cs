using UnityEngine;

public class EndWay : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D other)
    {
        // Fires when this trigger leaves a Ground collider, i.e. at a platform edge, flipping the
        // direction of the Enemy that carries it.
        if (other.gameObject.tag == "Ground")
        {
            Enemy enemy = GetComponentInParent<Enemy>();
            enemy.facingLeft = !enemy.facingLeft;
        }
    }
}
