// Stand-in for the NGUI widget kit's widgets: UIWidget, UISprite, UISlicedSprite and UILabel, with
// only the members the game calls. Nothing is drawn; NGUI 2 sizes a widget by its scale.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
}

public class UISprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled }

    public UIAtlas atlas;
    public string spriteName;

    public virtual Type type { get { return Type.Simple; } }
}

public class UISlicedSprite : UISprite
{
    public override Type type { get { return Type.Sliced; } }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
    public int lineWidth;

    /// <summary>The text's size in characters: x the longest line, y the number of lines.</summary>
    public Vector2 relativeSize
    {
        get
        {
            string[] lines = text.Split('\n');
            int longest = 0;
            foreach (string line in lines) longest = System.Math.Max(longest, line.Length);
            return new Vector2(longest, lines.Length);
        }
    }
}
