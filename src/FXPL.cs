using UnityEngine;

/// <summary>
/// Hit sounds: StickmanPart raises isUs on a bruise and isPer on a fracture; each raise plays its
/// sound once while the stored "BGM" setting is 0.
/// </summary>
public class FXPL : MonoBehaviour
{
    public static bool isUs, isPer;
    public AudioSource Us, Per;

    void Update()
    {
        if (isUs)
        {
            isUs = false;
            if (PlayerPrefs.GetInt("BGM") == 0)
            {
                Us.Play();
            }
        }
        if (isPer)
        {
            isPer = false;
            if (PlayerPrefs.GetInt("BGM") == 0)
            {
                Per.Play();
            }
        }
    }
}
