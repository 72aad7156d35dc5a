using UnityEngine;

public class EndWay5 : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D other)
    {
        // Leaving Ground flips the direction of the Enemy5 that carries this sensor.
        if (other.gameObject.tag == "Ground")
        {
            Enemy5 enemy = GetComponentInParent<Enemy5>();
            enemy.facingLeft = !enemy.facingLeft;
        }
    }
}
