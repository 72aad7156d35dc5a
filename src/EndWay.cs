using UnityEngine;

public class EndWay : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D EndWay)
    {
        // Fires when this trigger leaves a Ground collider, i.e. at a platform edge, flipping the
        // shared direction of every Enemy.
        if (EndWay.gameObject.tag == "Ground")
        {
            Enemy.facingLeft = !Enemy.facingLeft;
        }
    }
}
