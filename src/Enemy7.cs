/*
 * Drives a 2D enemy that walks in random idle and walk phases and chases and attacks the player
 * when near. Each frame Update measures the offset to the object named "Player" and sets
 * followingPlayer when it lies within 10 units across and 2 up or down. The next frame then runs
 * Attack or Patrol. Those two only change facingLeft, speed and the attack flag, and Update turns
 * them into velocity and sprite facing. A melee contact removes 100 health, after which the death
 * animation plays.
 */
using UnityEngine;

public class Enemy7 : MonoBehaviour
{
    public Rigidbody2D rbEnemy;
    public Animator arEnemy;
    public float speed = 3f;
    public bool facingLeft = true;
    private float idle;
    private float walk;
    private Vector3 distanceBetweenPlayerAndEnemy;
    private Transform tmPlayer;
    private bool followingPlayer;
    private float health = 100;

    // Use this for initialization
    void Start()
    {
        rbEnemy = GetComponent<Rigidbody2D>();
        arEnemy = GetComponent<Animator>();
        // Random.Range with ints excludes the upper bound, so this gives 3 to 7 seconds; walk
        // starts at 0, so the enemy begins idle.
        idle = Random.Range(3, 8);
        // Needs a scene object named exactly "Player" at start.
        tmPlayer = GameObject.Find("Player").GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (health > 0)
        {
            // Attack runs after this and zeroes horizontal velocity when in striking range.
            rbEnemy.velocity = new Vector2(facing() * speed, rbEnemy.velocity.y);
            arEnemy.SetFloat("speed", speed);
            transform.localScale = new Vector3(facing(), transform.localScale.y, transform.localScale.z);
            if (Player.health > 0 && followingPlayer)
            {
                Attack();
            }
            else
            {
                arEnemy.SetBool("attack", false);
                Patrol();
            }
        }
        distanceBetweenPlayerAndEnemy.x = tmPlayer.position.x - transform.position.x;
        distanceBetweenPlayerAndEnemy.y = tmPlayer.position.y - transform.position.y;
        // A value equals its clamp only inside the range, so an x offset of 12 clamps to 10 and
        // stops following.
        if (distanceBetweenPlayerAndEnemy.y == Mathf.Clamp(distanceBetweenPlayerAndEnemy.y, -2, 2) && distanceBetweenPlayerAndEnemy.x == Mathf.Clamp(distanceBetweenPlayerAndEnemy.x, -10, 10))
        {
            followingPlayer = true;
        }
        else
        {
            followingPlayer = false;
        }
        // This block runs on every frame while health stays at or below zero.
        if (health <= 0)
        {
            arEnemy.SetTrigger("dead");
            arEnemy.SetBool("attack", false);
            Destroy(GetComponent<SpriteRenderer>(), 5);
        }
    }
    private float facing()
    {
        // The sign is used both as velocity direction and as localScale.x.
        return !facingLeft ? 1 : -1;
    }
    private void Attack()
    {
        if (distanceBetweenPlayerAndEnemy.x > 2 && facingLeft)
        {
            facingLeft = false;
        }
        else if (distanceBetweenPlayerAndEnemy.x < -2 && !facingLeft)
        {
            facingLeft = true;
        }
        // Within 2 units the enemy stops and attacks; farther out speed becomes 5, which stays
        // until Patrol ends a phase.
        if (distanceBetweenPlayerAndEnemy.x == Mathf.Clamp(distanceBetweenPlayerAndEnemy.x, -2, 2))
        {
            arEnemy.SetBool("attack", true);
            rbEnemy.velocity = new Vector2(0, rbEnemy.velocity.y);
        }
        else
        {
            arEnemy.SetBool("attack", false);
            speed = 5;
        }
    }
    private void Patrol()
    {
        if (idle > 0)
        {
            idle -= Time.deltaTime;
            // Both countdowns run in one frame, so walk starts ticking the moment idle expires.
            if (idle < 0)
            {
                walk = Random.Range(10, 15);
                speed = Random.Range(3, 8);
            }
        }
        if (walk > 0)
        {
            walk -= Time.deltaTime;
            if (walk < 0)
            {
                idle = Random.Range(3, 8);
                speed = 0;
            }
        }
    }
    void OnTriggerEnter2D(Collider2D player)
    {
        // The health check stops a dead enemy from taking further hits.
        if (player.gameObject.tag == "Player" && Player.melee && health > 0)
        {
            // One hit removes the full starting 100.
            health -= 100;
            arEnemy.SetTrigger("damage");
            print("Enemy: " + health);
        }
    }
}
