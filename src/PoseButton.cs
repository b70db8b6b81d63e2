/*
 * Cycles the shared static _Pose through 0, 1 and 2 with wrap-around, so 2 plus one gives 0; Start
 * resets it to 0.
 */
using UnityEngine;

public class PoseButton : MonoBehaviour {
    public static int _Pose;
    void Start()
    {
        _Pose = 0;
    }

    public void SetPlus()
    {
        _Pose++;
        if(_Pose > 2)
        {
            _Pose = 0;
        }
    }

    public void SetMinus()
    {
        _Pose--;
        if (_Pose < 0)
        {
            _Pose = 2;
        }
    }
}
