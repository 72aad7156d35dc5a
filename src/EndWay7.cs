using UnityEngine;

public class EndWay7 : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            // Leaving Ground flips the direction of the Enemy7 that carries this sensor.
            Enemy7 enemy = GetComponentInParent<Enemy7>();
            enemy.facingLeft = !enemy.facingLeft;
        }
    }
}
