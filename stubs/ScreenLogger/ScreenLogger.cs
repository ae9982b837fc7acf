// Stand-in for the ScreenLogger asset: the on-screen log panel, reached through its static instance.
using UnityEngine;

public class ScreenLogger : MonoBehaviour
{
    public static ScreenLogger instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
