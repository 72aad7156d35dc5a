/*
 * Moves a ground enemy at speed in its facing direction while it has health, either alternating
 * random idle and walk periods or chasing and attacking the object named Player when that player
 * is alive and within range. Velocity and facing are applied before the player offset is updated,
 * so Attack and the follow flag lag one frame. An EndWay6 sensor below it flips facingLeft at
 * ground edges, and facing() turns that flag into the sign for velocity and the sprite's x scale.
 */
using UnityEngine;

public class Enemy6 : MonoBehaviour
{
    public Rigidbody2D rbEnemy;
    public Animator arEnemy;
    public float speed = 3f;
    public bool facingLeft = true;
    
    float idle;
    float walk;
    Vector3 distanceBetweenPlayerAndEnemy;
    Transform tmPlayer;
    bool followingPlayer = false;
    float health = 100f;
    // Start is called before the first frame update
    void Start()
    {
        rbEnemy = GetComponent<Rigidbody2D>();
        arEnemy = GetComponent<Animator>();
        // Int Random.Range excludes 8, so the first idle period is 3 to 7 seconds.
        idle = UnityEngine.Random.Range(3, 8);
        tmPlayer = GameObject.Find("Player").GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (health > 0)
        {
            rbEnemy.velocity = new Vector2(facing() * speed, rbEnemy.velocity.y);
            arEnemy.SetFloat("speed", speed);
            this.transform.localScale = new Vector3(facing(), transform.localScale.y, transform.localScale.z);

            if (Player.health > 0 && followingPlayer == true)
            {
                Attack();
            }
            else
            {
                arEnemy.SetBool("attack", false);
                Patrol();
            }
        }
        distanceBetweenPlayerAndEnemy.x = tmPlayer.position.x - this.transform.position.x;
        distanceBetweenPlayerAndEnemy.y = tmPlayer.position.y - this.transform.position.y;

        // Clamp equality checks range: dx = 7 and dy = -2 stay unchanged and the enemy follows,
        // while dy = -2.5 clamps to -2 and following stops.
        if (distanceBetweenPlayerAndEnemy.y == Mathf.Clamp(distanceBetweenPlayerAndEnemy.y, -2, 2) &&
            distanceBetweenPlayerAndEnemy.x == Mathf.Clamp(distanceBetweenPlayerAndEnemy.x, -10, 10))
        {
            followingPlayer = true;
        }
        else
        {
            followingPlayer = false;
        }

        if (health <= 0)
        {
            arEnemy.SetTrigger("dead");
            arEnemy.SetBool("attack", false);
            // Removes only the SpriteRenderer after a 5 second delay; the GameObject stays.
            Destroy(GetComponent<SpriteRenderer>(), 5f);
        }


    }

    float facing()
    {
        return facingLeft ? -1 : 1;
    }

    void Attack()
    {
        if (distanceBetweenPlayerAndEnemy.x > 2 && facingLeft == true)
        {
            facingLeft = false;
        }
        else if (distanceBetweenPlayerAndEnemy.x < -2 && facingLeft == false)
        {
            facingLeft = true;
        }

        // Inside ±2 units on x it attacks and cancels this frame's velocity; outside that band it
        // chases, with speed 5 applied on the next frame.
        if (distanceBetweenPlayerAndEnemy.x == Mathf.Clamp(distanceBetweenPlayerAndEnemy.x, -2, 2))
        {
            arEnemy.SetBool("attack", true);
            rbEnemy.velocity = new Vector2(0f, rbEnemy.velocity.y);
        }
        else
        {
            arEnemy.SetBool("attack", false);
            speed = 5;
        }
    }
    void Patrol()
    {
        // The timers alternate: idle crossing zero starts a 10 to 14 second walk at a random
        // speed, and walk crossing zero starts an idle with speed 0.
        if (idle > 0)
        {
            idle -= Time.deltaTime;
            if (idle < 0)
            {
                walk = UnityEngine.Random.Range(10, 15);
                speed = UnityEngine.Random.Range(3, 8);
            }
        }

        if (walk > 0)
        {
            walk -= Time.deltaTime;
            if (walk < 0)
            {
                idle = UnityEngine.Random.Range(3, 8);
                speed = 0;
            }
        }

    }

    private void OnTriggerEnter2D(Collider2D player)
    {
        if(player.gameObject.tag == "Player" && Player.melee == true && health > 0)
        {
            health -= 100f;
            arEnemy.SetTrigger("damage");
            print("Enemy: " + health);
        }
    }
}
