/*
 * Moves the character between nine grid points, or to a tapped spot, while CharaManager is in
 * "Walk" mode. After 120 idle frames in "Wait", a randomly chosen route starts, and each leg moves
 * 2 units per frame along its longer axis. At each point the character may pause, setting
 * m_ReposeFlg so that the next idle resumes the same route. A tap in Wait or Walk replaces the
 * route with a straight walk to the tap. Reset clears counters and rotation, and CharaManager also
 * calls it when other modes begin.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharaWalk : MonoBehaviour {

	#region Singleton
	private static CharaWalk mInstance = null;
	
	private static CharaWalk instance
	{
		get {
			if (mInstance == null) {
				mInstance = FindObjectOfType(typeof(CharaWalk)) as CharaWalk;
			}
			return mInstance;
		}
	}
	#endregion

	[SerializeField]
	private Camera m_Camera;
	[SerializeField]
	private UIPanel m_Panel;
	private UISprite m_Sprite;
	private List<string> m_SpriteList;
	private List<int> m_MoveList;
	private bool m_TouchFlg;
	private bool m_ReposeFlg;
	private Vector3 m_TouchPos;
	private Vector3 m_MovePos;
	private float m_SpriteCount;
	private int m_MoveCount;
	private int m_WaitCount;
	private int m_MovePattern;
	private int m_MoveFrame;

	void Start () {
		if (mInstance == null) mInstance = this;
	}
	
	void Update () {
		// Characters 0 and 9 never walk; Init also loads no walk sprites while the manager's id is
		// 0.
		if (CharaManager.GetCharaID() == 0 || CharaManager.GetCharaID() == 9) {
			return;
		}

		if ((Input.GetMouseButtonUp(0) && CharaManager.GetCharaMode() == "Wait") ||
		    (Input.GetMouseButtonUp(0) && CharaManager.GetCharaMode() == "Walk")) {
			if (CharaManager.GetCharaMode() == "Evolve" || CharaManager.GetCharaMode() == "EvolveTalk") return;
			TouchMoveSet();
		}

		if (CharaManager.GetCharaMode() == "Wait") {
			// m_WaitCount counts frames, not seconds.
			m_WaitCount++;
			if (m_WaitCount > 120) {
				// Without a pending pause, a new random route starts from its first point. After a
				// pause, the route resumes at the next point. A pause at the last point has
				// already been cleared by Reset, so a fresh route is picked.
				if (!m_ReposeFlg) {
					PatternRandomSet();
					PatternMoveSet();
				} else {
					m_ReposeFlg = false;
					m_MovePattern++;
					if (m_MoveList.Count == m_MovePattern) {
						CharaManager.SetCharaMode("Wait");
						Reset();
						return;
					}
					PatternMoveSet();
				}
			}
		}
		
		if (CharaManager.GetCharaMode() == "Walk") {
			SpriteAnimation();
			Move();
		}
	}

	/// <summary>
	/// 初期化する.
	/// </summary>
	/// <param name="charaData">キャラ設定情報のExcelファイルのList</param>
	/// <param name="charaID">キャラのリストナンバー</param>
	public static void Init(List<CharaData.Param> charaData, int charaID) {
		instance.m_Sprite = instance.GetComponent<UISprite>();
		instance.m_SpriteList = new List<string>();
		if (CharaManager.GetCharaID() != 0) {
			instance.m_SpriteList.Add(charaData[charaID].Walk_Sprite01);
			instance.m_SpriteList.Add(charaData[charaID].Walk_Sprite02);
		}
		instance.m_SpriteCount = 0;
		instance.m_MoveCount = 0;
		instance.m_WaitCount = 0;
		instance.m_MovePattern = 0;
		instance.m_MoveFrame = 0;
		instance.m_TouchFlg = false;
		instance.m_ReposeFlg = false;
		instance.PatternRandomSet();
	}

	/// <summary>
	/// マウスのクリックされた場所に移動する.
	/// </summary>
	private void TouchMoveSet() {
		Vector3 t_pos = m_Camera.ScreenToWorldPoint(Input.mousePosition);
		m_TouchPos = m_Panel.gameObject.transform.InverseTransformPoint(t_pos);
		// Taps outside ±250 by ±350 in panel space are ignored. Accepted targets have y clamped to
		// ±150, the same rows the grid uses.
		if (m_TouchPos.x <= 250f && m_TouchPos.x >= -250 &&
		    m_TouchPos.y <= 350f && m_TouchPos.y >= -350) {
			Reset();
			if (m_TouchPos.x >= 250) {
				m_TouchPos.x = 250f;
			}
			if (m_TouchPos.x <= -250) {
				m_TouchPos.x = -250f;
			}
			if (m_TouchPos.y >= 150) {
				m_TouchPos.y = 150f;
			}
			if (m_TouchPos.y <= -150) {
				m_TouchPos.y = -150f;
			}
			float x, y;
			x = m_TouchPos.x - transform.localPosition.x;
			y = m_TouchPos.y - transform.localPosition.y;
			
			// The longer axis moves exactly 2 per frame, and the other axis is scaled to keep a
			// straight line. From (0,0) to (100,-40) the step is (2,-0.8) for 50 frames. A zero
			// distance gives 0 frames, so no step is applied.
			if (Mathf.Abs(x) > Mathf.Abs(y)) {
				if (x > 0) {
					m_MovePos.x = 2.0f;
				} else {
					m_MovePos.x = -2.0f;
				}
				m_MovePos.y = y / (x / m_MovePos.x);
				m_MoveFrame = (int)(Mathf.Abs(x) / Mathf.Abs(m_MovePos.x));
			} else {
				if (y > 0) {
					m_MovePos.y = 2.0f;
				} else {
					m_MovePos.y = -2.0f;
				}
				m_MovePos.x = x / (y / m_MovePos.y);
				m_MoveFrame = (int)(Mathf.Abs(y) / Mathf.Abs(m_MovePos.y));
			}
			// Rotation is changed only when the target lies to the right; Reset above has already
			// restored it otherwise.
			if (transform.localPosition.x < m_TouchPos.x) {
				transform.localRotation = new Quaternion(0, 180, 0, 0);
			}
			m_TouchFlg = true;
			if(CharaManager.GetCharaMode() == "Wait")
				CharaManager.SetCharaMode("Walk");
		}
	}

	/// <summary>
	/// 次の移動のための準備をする.
	/// </summary>
	private void PatternMoveSet() {
		// Points 1–3 form the top row (y 150), 4–6 the middle (y 0) and 7–9 the bottom (y -150),
		// each row running left to right at x -250, 0 and 250.
		m_MoveCount = 0;
		Vector2 moveTo = new Vector2();
		switch (m_MoveList[m_MovePattern]) {
		case 1:
			moveTo = new Vector2(-250.0f, 150.0f);
			break;
		case 2:
			moveTo = new Vector2(0.0f, 150.0f);
			break;
		case 3:
			moveTo = new Vector2(250.0f, 150.0f);
			break;
		case 4:
			moveTo = new Vector2(-250.0f, 0.0f);
			break;
		case 5:
			moveTo = new Vector2(0.0f, 0.0f);
			break;
		case 6:
			moveTo = new Vector2(250.0f, 0.0f);
			break;
		case 7:
			moveTo = new Vector2(-250.0f, -150.0f);
			break;
		case 8:
			moveTo = new Vector2(0.0f, -150.0f);
			break;
		case 9:
			moveTo = new Vector2(250.0f, -150.0f);
			break;
		}
		float x, y;
		x = moveTo.x - transform.localPosition.x;
		y = moveTo.y - transform.localPosition.y;
		
		if (Mathf.Abs(x) > Mathf.Abs(y)) {
			if (x > 0) {
				m_MovePos.x = 2.0f;
			} else {
				m_MovePos.x = -2.0f;
			}
			m_MovePos.y = y / (x / m_MovePos.x);
			m_MoveFrame = (int)(Mathf.Abs(x) / Mathf.Abs(m_MovePos.x));
		} else {
			if (y > 0) {
				m_MovePos.y = 2.0f;
			} else {
				m_MovePos.y = -2.0f;
			}
			m_MovePos.x = x / (y / m_MovePos.y);
			m_MoveFrame = (int)(Mathf.Abs(y) / Mathf.Abs(m_MovePos.y));
		}
		if (transform.localPosition.x < moveTo.x) {
			transform.localRotation = new Quaternion(0, 180, 0, 0);
		} else {
			transform.localRotation = new Quaternion(0, 0, 0, 0);
		}
		if(CharaManager.GetCharaMode() == "Wait")
			CharaManager.SetCharaMode("Walk");
	}

	/// <summary>
	/// 移動パターンをランダムで割り出す.
	/// </summary>
	private void PatternRandomSet() {
		// The integer Range excludes its upper bound, so 0, 1 and 2 each select one of three fixed
		// routes.
		int randomNumber = Random.Range(0, 3);
		m_MoveList = new List<int>();

		switch (randomNumber) {
		case 0:
			m_MoveList.Add(9);
			m_MoveList.Add(7);
			m_MoveList.Add(3);
			m_MoveList.Add(1);
			m_MoveList.Add(5);
			break;
		case 1:
			m_MoveList.Add(9);
			m_MoveList.Add(5);
			m_MoveList.Add(7);
			m_MoveList.Add(5);
			m_MoveList.Add(3);
			m_MoveList.Add(5);
			m_MoveList.Add(1);
			m_MoveList.Add(5);
			break;
		case 2:
			m_MoveList.Add(6);
			m_MoveList.Add(7);
			m_MoveList.Add(9);
			m_MoveList.Add(4);
			m_MoveList.Add(3);
			m_MoveList.Add(1);
			m_MoveList.Add(5);
			break;
		}
	}

	/// <summary>
	/// 移動を行う.
	/// </summary>
	private void Move() {
		if (m_TouchFlg) {
			m_MoveCount++;
			// m_MoveCount is incremented before the comparison, so a leg of 50 frames applies 49
			// steps before ending.
			if (m_MoveCount < m_MoveFrame) {
				transform.localPosition += new Vector3(m_MovePos.x, m_MovePos.y);
			} else {
				Reset();
				CharaManager.SetCharaMode("Wait");
			}
		} else {
			m_MoveCount++;
			if (m_MoveCount < m_MoveFrame) {
				transform.localPosition += new Vector3(m_MovePos.x, m_MovePos.y);
			} else {
				// There is one chance in three (r == 1) of pausing at a reached point. Otherwise
				// the next point follows at once, and after the last point the character returns
				// to Wait.
				int r = Random.Range(0, 3);
				if (r == 1){
					m_ReposeFlg = true;
					if(m_MoveList.Count == m_MovePattern + 1){
						Reset();
					}
					CharaManager.SetCharaMode("Wait");
					m_WaitCount = 0;
					return;
				}else{
					m_MovePattern++;
					if (m_MoveList.Count == m_MovePattern) {
						CharaManager.SetCharaMode("Wait");
						Reset();
						return;
					}
					PatternMoveSet();
				}
			}
		}
	}

	/// <summary>
	/// スプライトアニメーション.
	/// </summary>
	private void SpriteAnimation() {
		m_SpriteCount += Time.deltaTime;
		if (m_SpriteCount >= 0.2f) {
			// The two walk sprites swap every 0.2 seconds of game time. This needs both entries in
			// m_SpriteList, which Init fills only for characters other than 0.
			if (m_Sprite.spriteName == m_SpriteList[0]) {
				m_Sprite.spriteName = m_SpriteList[1];
			} else {
				m_Sprite.spriteName = m_SpriteList[0];
			}
			m_SpriteCount = 0;
		}
	}

	/// <summary>
	/// 初期化する.
	/// </summary>
	public static void Reset() {
		// m_MoveList is kept, but m_MovePattern returns to its first point.
		instance.transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
		instance.m_MoveCount = 0;
		instance.m_WaitCount = 0;
		instance.m_MoveFrame = 0;
		instance.m_TouchFlg = false;
		instance.m_ReposeFlg = false;
		instance.m_MovePattern = 0;
	}

}
