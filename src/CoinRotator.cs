/*
 * Spins the object about its Y axis at 180 degrees per second.
 */
using UnityEngine;

public class CoinRotator : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(new Vector3(0f, 180, 0f) * Time.deltaTime);
    }
}
