/*
 * Runs the character's injection pose. Init loads two sprite names from the character's row.
 * SpriteChange shows the first, and InjectionEnd shows the second and arms a short timer. While
 * CharaManager reports "Injection" mode, Update runs that timer. After 0.2 seconds it either
 * starts evolution, if the stored gauge is full, or hands the character back to "Wait".
 */
using UnityEngine;
using System.Collections.Generic;

public class CharaInjection : MonoBehaviour {

	#region Singleton
	private static CharaInjection mInstance = null;
	
	private static CharaInjection instance
	{
		get {
			if (mInstance == null) {
				mInstance = FindObjectOfType(typeof(CharaInjection)) as CharaInjection;
			}
			return mInstance;
		}
	}
	#endregion

	private UISprite m_Sprite;
	private List<string> m_SpriteList;
	private float m_Count;
	private bool m_WaitFlg;

	void Start () {
		mInstance = this;
	}
	
	void Update () {
		if (CharaManager.GetCharaMode() == "Injection") {
			if (m_WaitFlg) {
				Wait();
			}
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
		instance.m_SpriteList.Add(charaData[charaID].Drug_Sprite01);
		instance.m_SpriteList.Add(charaData[charaID].Drug_Sprite02);
		instance.m_Count = 0;
		instance.m_WaitFlg = false;
	}

	public static void InjectionEnd() {
		instance.m_WaitFlg = true;
		instance.m_Sprite.spriteName = instance.m_SpriteList[1];
	}

	public static void SpriteChange() {
		instance.m_Sprite.spriteName = instance.m_SpriteList[0];
	}

	/// <summary>
	/// 表示を戻す.
	/// </summary>
	private void Wait() {
		m_Count += Time.deltaTime;
		if (m_Count >= 0.2f) {
			// At 1.0 or above the gauge is full. m_WaitFlg and m_Count stay set on this path, and
			// further calls stop because EvolveInit moves the mode away from "Injection".
			if (DBHandler.GetEvolveGauge() >= 1.0f) {
				CharaManager.EvolveStart();
			} else {
				CharaManager.SetCharaMode("Wait");
				m_WaitFlg = false;
				m_Count = 0;
			}
		}
	}

}
