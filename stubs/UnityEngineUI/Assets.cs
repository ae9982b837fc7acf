// Stand-in for the Unity engine (UnityEngine): textures, sprites, materials and audio clips, holding state only.
using System;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    public class Texture : Object
    {
        protected Texture()
        {
        }

        public virtual int width { get; protected set; }

        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// textureFormat and mipChain are ignored, unlike Unity, which keeps the format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        Sprite()
        {
        }

        public Texture2D texture { get; private set; }

        public Rect rect { get; private set; }

        /// <summary>
        /// Pivot and pixelsPerUnit are dropped, though Unity's Sprite exposes both.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class Material : Object
    {
        internal Material()
        {
        }

        internal Renderer owner;

        public Texture mainTexture { get; set; }
    }

    public class AudioClip : Object
    {
        AudioClip()
        {
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }
}
