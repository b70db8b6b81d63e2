using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes go through here: a script sets LoadedScene and raises startTimer, and the
/// SplashUpDown of the scene loads LoadedScene after a short splash.
/// </summary>
public class SplashUpDown : MonoBehaviour
{
    public static string LoadedScene;
    public static bool startTimer;

    const float SplashTime = 0.5f;
    float timer;

    void Update()
    {
        if (startTimer)
        {
            timer += 1 * Time.deltaTime;
            if (timer >= SplashTime)
            {
                startTimer = false;
                timer = 0;
                SceneManager.LoadScene(LoadedScene);
            }
        }
    }
}
