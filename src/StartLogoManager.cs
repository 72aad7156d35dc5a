using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartLogoManager : MonoBehaviour
{
    private Animator myAnimator;
    private float restartTimer;
    private float restartDelay = 5.5f;        //Amount of time to wait before loading the first level

    void Update()
    {
        // The timer starts with the scene. After 5.5 s it loads the scene named "1st Level".
        restartTimer += Time.deltaTime;
        // ... And if the Restart Delay has passed...
        if (restartTimer >= restartDelay)
        {
            // .. load the first level
            SceneManager.LoadScene("1st Level");
        }
    }
}
