using UnityEngine;

/// <summary>
/// The game camera: follows its target, takes its size from the stored "Camsize" and slows time
/// for a moment on a hit while "Slowmo" is 0 (on).
/// </summary>
public class Camera2DFollow : MonoBehaviour
{
    public Transform target;
    const float SlowScale = 0.3f;
    const float SlowTime = 0.3f;
    float slowTimer;

    void Start()
    {
        // 0 or less means no size has been saved from the settings.
        if (PlayerPrefs.GetFloat("Camsize") > 0)
        {
            GetComponent<Camera>().orthographicSize = PlayerPrefs.GetFloat("Camsize");
        }
    }

    void Update()
    {
        if (target != null)
        {
            transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
        }
        if (slowTimer > 0)
        {
            slowTimer -= 1 * Time.deltaTime;
            if (slowTimer <= 0)
            {
                Time.timeScale = 1;
            }
        }
    }

    public void DoSlowMotion()
    {
        if (PlayerPrefs.GetInt("Slowmo") == 0)
        {
            Time.timeScale = SlowScale;
            slowTimer = SlowTime;
        }
    }
}
