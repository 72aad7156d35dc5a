using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverManager : MonoBehaviour
{
    private Animator myAnimator;
    private float restartTimer;
    public float restartDelay = 5f;		//Amount of time to wait before restarting the level

    void Awake()
    {
        myAnimator = GetComponent<Animator>();
    }

    void Start()
    {
    }
    void Update()
    {
        // Player.health is static and survives a scene reload, so it is reset to 100 below.
        if (Player.health <= 0)
        {
            myAnimator.SetTrigger("GameOver");
            // The timer runs only while dead, so the level reloads after 5 s of game over.
            restartTimer += Time.deltaTime;
            // ... And if the Restart Delay has passed...
            if (restartTimer >= restartDelay)
            {
                // .. reload the level
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                Player.health = 100;
            }
        }
    }
}
