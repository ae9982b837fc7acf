// Stand-in for the Unity engine (UnityEngine): renderers, Animator, AudioSource, ParticleSystem, Camera, Gizmos; state only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class Renderer : Component
    {
        Material own;

        public bool enabled { get; set; } = true;

        // Each renderer gets its own material on first use, as Unity's instanced material; a copy made
        // by Instantiate still holds its original's and takes its own copy of it here.
        public Material material
        {
            get
            {
                if (own == null || own.owner != this)
                {
                    own = new Material { mainTexture = own == null ? null : own.mainTexture, owner = this };
                }
                return own;
            }
            set
            {
                own = value;
                if (own != null)
                {
                    own.owner = this;
                }
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }
    }

    public class AudioSource : Behaviour
    {
        float level = 1f;

        public AudioClip clip { get; set; }

        public float volume
        {
            get { return level; }
            set { level = Mathf.Clamp01(value); }
        }
    }

    public class ParticleSystem : Component
    {
    }

    public class Camera : Behaviour
    {
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawRay(Vector3 from, Vector3 direction)
        {
        }
    }
}
