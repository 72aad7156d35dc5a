/*
 * Runs a ground enemy that keeps moving at speed in its facing direction while alive, alternating
 * random idle and walk periods or, when the object named Player is alive and near, turning toward
 * it and attacking. The player offset is refreshed after movement, so Attack uses the previous
 * frame's values. facingLeft is shared with an EndWay2 sensor below this object that flips it at
 * platform edges.
 */
using UnityEngine;

public class Enemy2 : MonoBehaviour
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
    
    void Start()
    {
        rbEnemy = GetComponent<Rigidbody2D>();
        arEnemy = GetComponent<Animator>();
        // Int Random.Range excludes its upper bound, giving an initial idle of 3 to 7 seconds.
        idle = UnityEngine.Random.Range(3, 8);
        tmPlayer = GameObject.Find("Player").GetComponent<Transform>();
    }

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

        // Clamp equality tests range membership: with dy = 1 and dx = -8 both values are
        // unchanged, so the enemy follows; dx = -11 clamps to -10, so it stops following.
        if (distanceBetweenPlayerAndEnemy.y == Mathf.Clamp(distanceBetweenPlayerAndEnemy.y, -2, 2) &&
            distanceBetweenPlayerAndEnemy.x == Mathf.Clamp(distanceBetweenPlayerAndEnemy.x, -10, 10))
        {
            followingPlayer = true;
        }
        else
        {
            followingPlayer = false;
        }

        if(health <= 0)
        {
            arEnemy.SetTrigger("dead");
            arEnemy.SetBool("attack", false);
            // Schedules removal of just the SpriteRenderer 5 seconds later, while the GameObject
            // remains.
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

        // Inside ±2 units on x it attacks and zeroes the velocity Update just set; outside it
        // chases at speed 5 from the next frame.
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
        // Only the positive timer counts down, so once idle crosses zero a 10 to 14 second walk
        // begins, and once walk crosses zero an idle begins with speed 0.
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
