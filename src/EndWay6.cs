using UnityEngine;

public class EndWay6 : MonoBehaviour
{
    private void OnTriggerExit2D( Collider2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            // Leaving Ground flips the direction of the Enemy6 that carries this sensor.
            Enemy6 enemy = GetComponentInParent<Enemy6>();
            enemy.facingLeft = !enemy.facingLeft;
        }
    }
}
