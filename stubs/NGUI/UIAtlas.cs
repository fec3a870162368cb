// Stand-in for the NGUI widget kit's UIAtlas, UIPanel and UISlider, with only the members the game
// calls. An atlas holds named sprites with their size in pixels.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public class Sprite
    {
        public string name;
        public Rect outer;
    }

    public List<Sprite> spriteList = new List<Sprite>();

    /// <summary>The sprite of that name, or null.</summary>
    public Sprite GetSprite(string name)
    {
        return spriteList.Find(s => s.name == name);
    }
}

public class UIPanel : MonoBehaviour { }

public class UISlider : MonoBehaviour
{
    private float m_Value;

    /// <summary>Kept between 0 and 1.</summary>
    public float sliderValue
    {
        get { return m_Value; }
        set { m_Value = System.Math.Clamp(value, 0f, 1f); }
    }
}
