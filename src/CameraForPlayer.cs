/*
 * Follows the player on x only, clamping the player's x to min..max, adding the CameraPosition
 * offset and keeping its own y and z.
 */
using UnityEngine;

public class CameraForPlayer : MonoBehaviour
{
    public Transform player;

    public float CameraPosition;
    public float min, max;
    void Start()
    {
       
    }

    void Update()
    {
        transform.position = new Vector3(Mathf.Clamp(player.position.x, min, max) + CameraPosition, transform.position.y, transform.position.z);
    }
}
