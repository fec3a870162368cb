using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the eat sprites while the mode is Eat and, after a short eat, returns to Wait or starts
/// evolving.
/// </summary>
public class CharaEat : MonoBehaviour {

	#region Singleton
	private static CharaEat mInstance = null;

	private static CharaEat instance
	{
		get {
			if (mInstance == null) {
				mInstance = FindObjectOfType(typeof(CharaEat)) as CharaEat;
			}
			return mInstance;
		}
	}
	#endregion

	private UISprite m_Sprite;
	private List<string> m_SpriteList;
	private float m_Count;
	private float m_EatTime;

	void Start () {
		mInstance = this;
	}

	void Update () {
		if (CharaManager.GetCharaMode() == "Eat") {
			SpriteAnimation();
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
		instance.m_SpriteList.Add(charaData[charaID].Eat_Sprite01);
		instance.m_SpriteList.Add(charaData[charaID].Eat_Sprite02);
		instance.m_Count = 0;
		instance.m_EatTime = 0;
	}

	/// <summary>
	/// Shows the first eat sprite and starts the eat from the beginning.
	/// </summary>
	public static void SpriteChange() {
		instance.m_Sprite.spriteName = instance.m_SpriteList[0];
		instance.m_Count = 0;
		instance.m_EatTime = 0;
	}

	/// <summary>
	/// Swaps the two eat sprites every 0.2 seconds; after one second of eating the saved gauge
	/// decides between Wait and the evolution.
	/// </summary>
	private void SpriteAnimation() {
		m_Count += Time.deltaTime;
		m_EatTime += Time.deltaTime;
		if (m_Count >= 0.2f) {
			if (m_Sprite.spriteName == m_SpriteList[0]) {
				m_Sprite.spriteName = m_SpriteList[1];
			} else {
				m_Sprite.spriteName = m_SpriteList[0];
			}
			m_Count = 0;
		}
		if (m_EatTime >= 1.0f) {
			if (DBHandler.GetEvolveGauge() >= 1.0f) {
				CharaManager.EvolveStart();
			} else {
				CharaManager.SetCharaMode("Wait");
			}
		}
	}
}
