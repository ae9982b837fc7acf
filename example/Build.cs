// The start's scene-building helpers: what the Unity editor's scene files would hold, made in code.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Build
{
    /// <summary>A new GameObject under parent (or at the root), active or not.</summary>
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.SetActive(active);
        return go;
    }

    /// <summary>A new GameObject holding one component of type T.</summary>
    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent)
    {
        return Add<Image>(name, parent);
    }

    /// <summary>A button whose onClick calls the given action (a scene's persistent listener).</summary>
    public static Button Button(string name, Transform parent, Action onClick = null)
    {
        Button b = Add<Button>(name, parent);
        if (onClick != null)
        {
            b.onClick.AddListener(() => onClick());
        }
        return b;
    }

    public static Toggle Toggle(string name, Transform parent, bool isOn = false)
    {
        Toggle t = Add<Toggle>(name, parent);
        t.isOn = isOn;
        return t;
    }

    public static Slider Slider(string name, Transform parent, float min = 0f, float max = 1f)
    {
        Slider s = Add<Slider>(name, parent);
        s.minValue = min;
        s.maxValue = max;
        return s;
    }

    public static InputField Input(string name, Transform parent)
    {
        return Add<InputField>(name, parent);
    }

    /// <summary>A box collider of the given size on go, a trigger or solid.</summary>
    public static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
    {
        BoxCollider c = go.AddComponent<BoxCollider>();
        c.size = size;
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>An empty placeholder for missing art, named after what it stands for.</summary>
    public static Sprite Sprite(string name)
    {
        Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    /// <summary>Blank paint textures named after their ColorID.</summary>
    public static Texture[] Paints()
    {
        return Textures(Enum.GetNames(typeof(ColorID)));
    }

    /// <summary>Blank decal textures named DecalType1..DecalType6.</summary>
    public static Texture[] Decals()
    {
        string[] names = new string[(int)DecalID.Type6];
        for (int d = 0; d < names.Length; d++)
        {
            names[d] = "Decal" + (DecalID)(d + 1);
        }
        return Textures(names);
    }

    static Texture[] Textures(string[] names)
    {
        Texture[] textures = new Texture[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            textures[i] = new Texture2D(1, 1) { name = names[i] };
        }
        return textures;
    }
}
