/*
 * Maps coordinates from a fixed design screen to real screen pixels, fitting the design aspect
 * inside the screen with centred bars. Calc stores a scale and a pixel offset on the scene's
 * RectSet, and GetRect and GetRectHalf apply them, so Calc must run first.
 */
using UnityEngine;

public class RectSet : MonoBehaviour {
	private float		_scale;
	private Vector2		_offset;

	public static RectSet mInstance = null;
	static RectSet instance
	{
		get
		{
			if( mInstance == null )
			{

				mInstance = FindObjectOfType(typeof(RectSet) ) as RectSet;
			}
			return mInstance;
		}
	}

	/// <summary>
	/// 画面中央を原点にスケーリングした矩形情報を取得
	/// </summary>
	public static void Calc( int w, int h, bool portrait )
	{
		float vw = portrait ? h : w;
		float vh = portrait ? w : h;

		// pa is the design aspect and va the screen aspect. da below 1 means the screen is
		// narrower, so the width fills and the bars go top and bottom.
		float pa = vw / vh;
		float va = (float)Screen.width / Screen.height;

		float da = va / pa;

		//画面に表示出来る有効な0.0～1.0の平方
		Rect r = new Rect( 0f, 0f, 1f, 1f );
		if( 1.0f > da ) {
			r.x = 0f;
			r.width = 1f;
			r.y = ( 1.0f - da ) / 2.0f;
			r.height = da;

			//スケールの計算
			instance._scale = Screen.width / vw;
		} else {
			// Otherwise the height fills. Example: 640x1136 on 768x1024 gives da about 1.331,
			// inverted to 0.751, so r.x is about 0.124 and the x offset about 95.5 pixels.
			da = 1.0f / da;

			r.x = ( 1.0f - da ) / 2.0f;
			r.width = da;
			r.y = 0f;
			r.height = 1f;

			//スケールの計算
			instance._scale = Screen.height / vh;
		}
		instance._offset.x = ( r.x * Screen.width );
		instance._offset.y = ( r.y * Screen.height );
	}

	/// <summary>
	/// 実際の描画サイズの矩形情報を取得
	/// </summary>
	public static Rect GetRect( float x, float y, float width, float height )
	{
		return new Rect( instance._offset.x + x * instance._scale, instance._offset.y + y * instance._scale, width * instance._scale, height * instance._scale );
	}

	public static Rect GetRect( Rect rect )
	{
		return GetRect( rect.x, rect.y, rect.width, rect.height );
	}

	/// <summary>
	/// 実際の描画サイズの半分の矩形情報を取得
	/// </summary>
	public static Rect GetRectHalf( float x, float y, float width, float height )
	{
		// Halves the offset as well as the size, so the result is the full rect scaled by one half
		// about the screen origin.
		return new Rect(( instance._offset.x + x * instance._scale ) / 2, ( instance._offset.y + y * instance._scale ) / 2, width * instance._scale /2, height * instance._scale / 2 );
	}

	public static Rect GetRectHalf( Rect rect )
	{
		return GetRectHalf( rect.x, rect.y, rect.width, rect.height );
	}
}
