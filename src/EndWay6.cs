using UnityEngine;

public class EndWay6 : MonoBehaviour
{
    private void OnTriggerExit2D( Collider2D EndWay)
    {
        if (EndWay.gameObject.tag == "Ground")
        {
            // Leaving Ground flips the static direction shared by all Enemy6 instances.
            Enemy6.facingLeft = !Enemy6.facingLeft;
        }
    }
}
