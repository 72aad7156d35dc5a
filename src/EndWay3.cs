using UnityEngine;

public class EndWay3 : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D other)
    {
        // Leaving Ground flips the direction of the Enemy3 that carries this sensor.
        if (other.gameObject.tag == "Ground")
        {
            Enemy3 enemy = GetComponentInParent<Enemy3>();
            enemy.facingLeft = !enemy.facingLeft;
        }
    }
}
