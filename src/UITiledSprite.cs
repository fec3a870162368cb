using UnityEngine;

//------------------------------------------------------------------------------

// <summary>

// タイル表示用にUISprite拡張

// </summary>
[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	/// <summary>
	/// How the sprite is drawn.
	/// </summary>
	public override Type type { get { return Type.Tiled; } }
}
