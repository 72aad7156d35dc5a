using UnityEngine;

public class EndWay3 : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D EndWay)
    {
        // Leaving Ground flips the static direction shared by all Enemy3 instances.
        if ( EndWay.gameObject.tag == "Ground")
        {
            Enemy3.facingLeft = !Enemy3.facingLeft;
        }
    }
}
