using UnityEngine;

public class EndWay4 : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D other)
    {
        // Leaving Ground flips the direction of the Enemy4 that carries this sensor.
        if (other.gameObject.tag == "Ground")
        {
            Enemy4 enemy = GetComponentInParent<Enemy4>();
            enemy.facingLeft = !enemy.facingLeft;
        }
    }
}
