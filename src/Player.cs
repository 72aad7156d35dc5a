/*
 * Controls the player character. It reads the CnControls axis and Jump button and the V key, moves
 * and flips the sprite, and sets animator parameters. Health, melee and nextLevelPoints are
 * static, so Enemy7 and GameOverManager read them, and GameOverManager resets health after a
 * reload. Trigger contacts apply damage, healing, pickups and level points, and two counters
 * update UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    private Animator myAnimator;    
    public static Rigidbody2D myRigidbody;

    [Tooltip("Szybkość biegania")]
    public float speed = 10.0f;
    [Tooltip("Siła skoku")]
    public float jumpForce;

    private bool facingRight = true;

    /// <summary>
    /// Being static, this value survives scene reloads unless reset elsewhere.
    /// </summary>
    public static float health = 100;
    public static float nextLevelPoints;
    public Image healthBar;
    /// <summary>
    /// While true, movement and input are skipped, and Enemy7 takes damage only while it is set.
    /// </summary>
    public static bool melee;
    public AudioClip swishSound;

    private int count;
    private int countFBR;
    public Text countText;
    public Text countFBRText;

    void Start()
    {
        myAnimator = GetComponent<Animator>();
        myRigidbody = GetComponent<Rigidbody2D>();

        count = 0;
        countFBR = 0;
        SetCountText();
        SetFBRCountText();
    }

    void Update()
    {
        // Health can pass 100 after a +50 pickup. For example, 80 becomes 130, is clamped back to
        // 100 here, and the bar fill stays within 0 to 1.
        health = Mathf.Clamp(health, 0, 100);
        healthBar.fillAmount = health / 100;
        
        if (health > 0 && !melee)
        {
            float horizontal = CnControls.CnInputManager.GetAxis("Horizontal");

            myAnimator.SetFloat("speed", Mathf.Abs(horizontal));
            
            // Horizontal control applies only when vertical velocity is exactly zero, so momentum
            // carries in the air.
            if (myRigidbody.velocity.y == 0)
            {
                myRigidbody.velocity = new Vector2(speed * horizontal, 0);
            }
            Flip(horizontal);
            _Input();
        }

        // Clearing the jump trigger while falling keeps a stale trigger from replaying the jump
        // animation.
        if (myRigidbody.velocity.y < 0)
        {
            myAnimator.SetBool("land", true);
            myAnimator.ResetTrigger("jump");
        }
        else
        {
            myAnimator.SetBool("land", false);
        }

        if (health <= 0)
        {
            myAnimator.SetBool("dead", true);
        }
    }

    void Flip(float horizontal)
    {
        // Zero input keeps the current facing.
        if (horizontal > 0 && !facingRight || horizontal < 0 && facingRight)
        {
            facingRight = !facingRight;
            Vector3 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
        }
    }

    void _Input()
    {
        if (CnControls.CnInputManager.GetButtonDown("Jump"))
        {
            if (myRigidbody.velocity.y == 0)
            {
                Jump();
            }
        }
        // Melee uses the legacy Input key, unlike movement and jump.
        if (Input.GetKeyDown(KeyCode.V) && !melee)
        {
            if (myRigidbody.velocity.y == 0)
            {
                myAnimator.SetTrigger("melee");
                AudioSource.PlayClipAtPoint(swishSound, myRigidbody.position);
            }
        }
    }

    void Jump()
    {
        myRigidbody.AddForce(new Vector2(0, jumpForce));
        myAnimator.SetTrigger("jump");
    }

    /// <summary>
    /// Each tag is tested separately, so one collider could match more than one block.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            // Contact with an enemy that is attacking costs 20.
            if (other.GetComponent<Animator>().GetBool("attack"))
            {
                // Contact costs health only while the enemy's attack flag is already set when the
                // contact starts.
                health -= 20;
                myAnimator.SetTrigger("damage");
                print("Player: " + health);
            }
        }

        if (other.gameObject.tag == "Health")
        {
            health += 50;
        }

        if (other.gameObject.CompareTag("Coin"))
        {
            // Deactivating the pickup keeps it from being collected again.
            other.gameObject.SetActive(false);
            AudioSource audio = GetComponent<AudioSource>();
            audio.Play();
            count = count + 1;
            SetCountText();
        }

        if (other.gameObject.CompareTag("FBRDevice"))
        {
            other.gameObject.SetActive(false);
            AudioSource audio = GetComponent<AudioSource>();
            audio.Play();
            countFBR = countFBR + 1;
            SetFBRCountText();
        }

        if (other.gameObject.tag == "Water")
        {
            // Water removes the full 100 at once.
            health -= 100;
            myAnimator.SetTrigger("damage");
            print("Player: " + health);
        }

        if (other.gameObject.tag == "NextLevelTrigger")
        {
            nextLevelPoints++;
            print("Next level points: " + nextLevelPoints);
        }
    }

    void SetCountText()
    {
        // The leading space is kept in front of the number.
        countText.text = " " + count.ToString();
    }

    void SetFBRCountText()
    {
        countFBRText.text = " " + countFBR.ToString();
    }
}
