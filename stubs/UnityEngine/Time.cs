// Stand-in for the Unity engine (UnityEngine): Time, the host's frame clock on scaled time.
using System;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scale of game time: 0 pauses Time.time, Invoke, WaitForSeconds and FixedUpdate.</summary>
        public static float timeScale { get; set; } = 1f;

        /// <summary>Seconds of this frame: the host's fixed step times timeScale.</summary>
        public static float deltaTime { get { return Host.FixedStep * timeScale; } }

        /// <summary>Scaled seconds since the host's start (or last Reset).</summary>
        public static float time { get { return (float)Host.now; } }

        public static float fixedDeltaTime
        {
            get { return Host.FixedStep; }
            set { Host.FixedStep = value; }
        }
    }
}
