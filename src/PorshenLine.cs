/*
 * Each physics step, stretches Line from this object to Parent.
 */
using UnityEngine;

public class PorshenLine : MonoBehaviour {

    public LineRenderer Line;
    public Transform Parent;
    void FixedUpdate()
    {
        Line.SetPosition(0,transform.position);
        Line.SetPosition(1, Parent.position);
    }
}
