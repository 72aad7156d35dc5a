using UnityEngine;

public class EndWay4 : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D EndWay)
    {
        // Leaving Ground flips the static direction shared by all Enemy4 instances.
        if ( EndWay.gameObject.tag == "Ground")
        {
            Enemy4.facingLeft = !Enemy4.facingLeft;
        }
    }
}
