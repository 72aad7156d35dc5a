using UnityEngine;

public class EndWay2 : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D EndWay)
    {
        // Leaving Ground flips the static direction shared by all Enemy2 instances.
        if (EndWay.gameObject.tag == "Ground")
        {
            Enemy2.facingLeft = !Enemy2.facingLeft;
        }
    }
}
