/*
 * Enables Porshen's BoxCollider2D only while UIControllerGame.isGameStart is true, rechecking it
 * every physics step.
 */
using UnityEngine;

public class PorshenControll : MonoBehaviour {
    public GameObject Porshen;
    void FixedUpdate()
    {
        if(UIControllerGame.isGameStart)
        {
            Porshen.GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            Porshen.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
