/*
 * Moves a ground enemy while its health is above zero: it patrols with random idle and walk
 * periods, or it chases and attacks the object named Player while that player is alive and close.
 * Update sets velocity before it refreshes the player offset, so Attack reads last frame's offset.
 * facingLeft, which an EndWay child sensor also flips, gives the sign for velocity and for sprite
 * mirroring.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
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
        // Random.Range with int arguments excludes the maximum, so the first idle period lasts 3
        // to 7 whole seconds.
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

        // A value equals its clamp only when it lies inside the range: dx = 5 clamps to 5 and the
        // enemy follows, while dx = 12 clamps to 10 and it does not.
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
            // Only the SpriteRenderer is removed, after 5 seconds, and the GameObject and its
            // Rigidbody2D stay.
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

        // Within 2 units on x the enemy stops and attacks; farther away it chases at speed 5,
        // which the next Update applies.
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
        // Each timer counts down only while positive, so a walk starts once idle drops below zero,
        // and an idle period starts once walk does.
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
