using UnityEngine;

public class EndWay5 : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D EndWay)
    {
        // Leaving Ground flips the static direction shared by all Enemy5 instances.
        if (EndWay.gameObject.tag == "Ground")
        {
            Enemy5.facingLeft = !Enemy5.facingLeft;
        }
    }
}
