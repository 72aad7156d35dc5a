using UnityEngine;

public class EndWay7 : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D EndWay)
    {
        if (EndWay.gameObject.tag == "Ground")
        {
            // Leaving Ground flips the static direction shared by all Enemy7 instances.
            Enemy7.facingLeft = !Enemy7.facingLeft;
        }
    }
}
