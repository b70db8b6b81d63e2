/*
 * Plays fireworks while the static isNewRecord flag is set: three independent timers each spawn a
 * random Salut prefab as a child at a random local position.
 */
using UnityEngine;

public class NewRecord : MonoBehaviour {

    public Transform[] Salut;

    public static bool isNewRecord;

    public float Timer1, Timer2, Timer3;

    // Use this for initialization
    void Start () {
        isNewRecord = false;
        // Starting every timer at 1.5 makes Timer1 fire on the first flagged frame, Timer2 about
        // 0.5 s later and Timer3 about 1 s later.
        Timer1 = Timer2 = Timer3 = 1.5f;
    }
	
	// Update is called once per frame
	void Update () {
	    if(isNewRecord)
        {
            Timer1 += 1 * Time.deltaTime;
            Timer2 += 1 * Time.deltaTime;
            Timer3 += 1 * Time.deltaTime;
            if(Timer1 > 1.5f)
            {
                Timer1 = 0f;
                // Integer Random.Range excludes its upper bound, so indices run 0 to 2 (Salut
                // needs at least three entries), x runs -7 to 6 and y runs -3 to 2.
                Transform a = Instantiate(Salut[Random.Range(0,3)],transform);
                a.localPosition = new Vector3(Random.Range(-7,7), Random.Range(-3, 3),0);
            }
            if (Timer2 > 2f)
            {
                Timer2 = 0f;
                Transform a = Instantiate(Salut[Random.Range(0, 3)], transform);
                a.localPosition = new Vector3(Random.Range(-7, 7), Random.Range(-3, 3), 0);
            }
            if (Timer3 > 2.5f)
            {
                Timer3 = 0f;
                Transform a = Instantiate(Salut[Random.Range(0, 3)], transform);
                a.localPosition = new Vector3(Random.Range(-7, 7), Random.Range(-3, 3), 0);
            }
        }
	}
}
