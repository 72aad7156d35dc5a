/*
 * Loads the scene named Options when its public LoadScene method is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Load1stLevel : MonoBehaviour
{
    public void LoadScene()
    {
        SceneManager.LoadScene("Options");
    }
}
