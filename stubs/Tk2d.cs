// Stand-in for 2D Toolkit (tk2d): sprites that remember their sprite name, colour and scale,
// and a sprite animator that prints the clip it plays. No meshes or atlases are drawn.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
}

public class tk2dBaseSprite : MonoBehaviour
{
    // Every sprite name seen so far; a sprite's id is the index of its name here,
    // so that copying spriteId from one sprite to another copies the sprite name.
    static readonly List<string> spriteNames = new List<string>();

    // Width and height of a sprite at scale 1, in world units (tk2d's pixel-per-unit setup).
    const float SpriteSize = 100f;

    string spriteName = "";

    public Color color { get; set; } = Color.white;

    public Vector3 scale { get; set; } = Vector3.one;

    public tk2dSpriteCollectionData Collection { get; set; }

    public int spriteId
    {
        get { return IdOf(spriteName); }
        set
        {
            if (value >= 0 && value < spriteNames.Count)
            {
                spriteName = spriteNames[value];
            }
        }
    }

    public bool SetSprite(string name)
    {
        spriteName = name ?? "";
        IdOf(spriteName);
        return true;
    }

    public tk2dSpriteDefinition GetCurrentSpriteDef()
    {
        tk2dSpriteDefinition def = new tk2dSpriteDefinition();
        def.name = spriteName;
        return def;
    }

    public Bounds GetUntrimmedBounds()
    {
        Vector3 size = new Vector3(SpriteSize * scale.x, SpriteSize * scale.y, 0f);
        return new Bounds(transform.position, size);
    }

    static int IdOf(string name)
    {
        int id = spriteNames.IndexOf(name);
        if (id < 0)
        {
            spriteNames.Add(name);
            id = spriteNames.Count - 1;
        }
        return id;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public void Play(string name)
    {
        UnityEngine.Engine.Print("[tk2d] " + gameObject.name + " play " + name);
    }
}
