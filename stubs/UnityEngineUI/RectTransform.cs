// Stand-in for the Unity engine (UnityEngine): RectTransform, the transform a UI graphic moves.
using System;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        // The object's own transform when it is a RectTransform, else a RectTransform component added once.
        internal static RectTransform Of(GameObject owner)
        {
            RectTransform rect = owner.transform as RectTransform;
            if (rect == null)
            {
                rect = owner.GetComponent<RectTransform>();
            }
            if (rect == null)
            {
                rect = owner.AddComponent<RectTransform>();
            }
            return rect;
        }
    }
}
