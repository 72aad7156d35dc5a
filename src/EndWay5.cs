using UnityEngine;

public class EndWay5 : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D EndWay)
    {
        // Leaving Ground flips the direction of the Enemy5 that carries this sensor.
        if (EndWay.gameObject.tag == "Ground")
        {
            Enemy5 enemy = GetComponentInParent<Enemy5>();
            enemy.facingLeft = !enemy.facingLeft;
        }
    }
}
