using UnityEngine;

public class EndWay2 : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D other)
    {
        // Leaving Ground flips the direction of the Enemy2 that carries this sensor.
        if (other.gameObject.tag == "Ground")
        {
            Enemy2 enemy = GetComponentInParent<Enemy2>();
            enemy.facingLeft = !enemy.facingLeft;
        }
    }
}
