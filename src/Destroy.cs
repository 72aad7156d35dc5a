/*
 * Destroys this object when a collider tagged Player enters its trigger.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D player)
    {
        if (player.gameObject.tag == "Player")
        {
            Destroy(this.gameObject);
        }
    }
}
