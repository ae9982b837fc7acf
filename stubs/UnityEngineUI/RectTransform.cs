// Stand-in for the Unity engine (UnityEngine): RectTransform, the transform a UI graphic moves.
using System;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        // The object's transform; a plain one is replaced once by a RectTransform that keeps its place.
        internal static RectTransform Of(GameObject owner)
        {
            return owner.transform as RectTransform ?? owner.AddComponent<RectTransform>();
        }
    }
}
