using UnityEngine;

public class IgnoreCollision : MonoBehaviour
{
    Collider2D player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player").GetComponent<Collider2D>();
    }

    void Update()
    {
        // Stops physical contact between this collider and the player's. Reapplied every frame.
        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), player, true);
    }
}
