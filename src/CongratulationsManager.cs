/*
 * Watches the static Player.nextLevelPoints; while it is positive, it sets the Congratulations
 * trigger every frame and adds up elapsed time. After restartDelay seconds it loads the Splash
 * screen scene and resets player health to 100 and the points to zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CongratulationsManager : MonoBehaviour
{
    private Animator myAnimator;
    private float restartTimer;

    public float restartDelay = 5f;
    void Awake()
    {
        myAnimator = GetComponent<Animator>();
    }
    void Start()
    {
    }

    void Update()
    {
        if (Player.nextLevelPoints > 0)
        {
            myAnimator.SetTrigger("Congratulations");
            restartTimer += Time.deltaTime;
            
            if (restartTimer >= restartDelay)
            {
                SceneManager.LoadScene("Splash screen");
                Player.health = 100f;
                Player.nextLevelPoints = 0;
            }

        }
    }
}
