/*
 * Shapes a Rigidbody2D jump each frame with extra gravity: a falling body gets (fallMultiplier -
 * 1) times gravity added, and a rising body gets (lowJumpMultiplier - 1) times gravity added while
 * Jump is released.
 */
using UnityEngine;

public class BetterJump : MonoBehaviour
{
    private Rigidbody2D rb;

    public float fallMultiplier = 2.5f;
    public float lowJumpMultiplier = 2f;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        if (rb.velocity.y < 0)
        {
            rb.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
        } else if (rb.velocity.y > 0 && !Input.GetButton("Jump"))
        {
            rb.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
        }
    }
}
