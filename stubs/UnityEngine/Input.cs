// Stand-in for the Unity engine (UnityEngine): Input, the device state the host sets.
using System;

namespace UnityEngine
{
    public static class Input
    {
        /// <summary>The device's tilt; the host plays the device and sets it.</summary>
        public static Vector3 acceleration { get; set; }
    }
}
