/*
 * Shows the speech after an evolution. NextTalkSet splits the row's EvolveTalk text (EvolveTalk2
 * once ending 1 is obtained) into lines, one per label. Update then reveals the lines in order,
 * one character per 0.05 seconds. When all four slots are consumed, the tap prompt appears and
 * m_TextStart clears. CharaManager polls that flag through GetTextFlg before it accepts the
 * closing tap. Reset hides everything and empties the slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvolveTalkManager : MonoBehaviour {

	#region Singleton
	private static EvolveTalkManager mInstance = null;

	private static EvolveTalkManager instance {
		get {
			if (mInstance == null) {
				mInstance = FindObjectOfType(typeof(EvolveTalkManager)) as EvolveTalkManager;
			}
			return mInstance;
		}
	}
	#endregion

	[SerializeField]
	private UILabel[] m_Labels;
	[SerializeField]
	private GameObject m_Obj;
	[SerializeField]
	private GameObject m_TapObj;
	private string m_StrBuf = string.Empty;
	/// <summary>
	/// There are four line slots. Unused slots hold empty strings, and Talk passes over each of
	/// them in a single frame.
	/// </summary>
	private string[] m_StrArray = new string[4];
	private bool m_TextStart;
	private float m_PreTime;
	private int count;

	void Start () {
		if (mInstance == null) mInstance = this;
		for (int i =0; i < m_Labels.Length; i++) {
			m_Labels[i].text = string.Empty;
		}
		for(int i = 0; i < m_StrArray.Length; i++) {
			m_StrArray[i] = string.Empty;
		}
		m_Obj.SetActive(false);
		m_TapObj.SetActive(false);
		m_TextStart = false;
	}
	
	void Update () {
		if (m_TextStart) {
			Talk();
		}
	}

	/// <summary>
	/// 一問一答の初期化関数.
	/// </summary>
	public static void NextTalkSet(List<CharaData.Param> charaData, int charaID) {
		for(int i = 0; i < instance.m_Labels.Length; i++) {
			instance.m_Labels[i].text = string.Empty;
		}

		string[] t_strs;
		if (!DBHandler.IsEndingGet(1)) {
			t_strs = charaData[charaID].EvolveTalk.Split('\n');
		} else {
			t_strs = charaData[charaID].EvolveTalk2.Split('\n');
		}

		for (int i = 0; i < t_strs.Length; i++) {
			instance.m_StrArray[i] = t_strs[i];

			instance.m_Labels[i].pivot = UIWidget.Pivot.Center;
			// The width comes from the character count times the label's x scale and is set while
			// the pivot is centred. The pivot then switches to left, so characters appended later
			// fill that box from its left edge.
			instance.m_Labels[i].lineWidth = (int)(t_strs[i].Length * instance.m_Labels[i].transform.localScale.x);
			instance.m_Labels[i].pivot = UIWidget.Pivot.Left;
		}

		instance.m_TextStart = true;
		instance.m_Obj.SetActive(true);
		instance.count = 0;
	}

	/// <summary>
	/// 文字数の時間経過を利用し会話の描画.
	/// </summary>
	private void Talk() {
		// count points one past the line being typed, which is why the label index is count-1.
		if (m_StrBuf.Length == 0 && count < m_StrArray.Length) {
			m_StrBuf = m_StrArray[count];
			count++;
		}else if(m_StrBuf.Length > 0){
			var time = Time.time;
			if ((time - m_PreTime) >= 0.05f) {
				m_Labels[count-1].text += m_StrBuf.Substring(0, 1);
				m_StrBuf = m_StrBuf.Substring(1);
				m_PreTime = time;
			}
		} else {
			instance.m_TapObj.SetActive(true);
			m_TextStart = false;
		}
	}

	/// <summary>
	/// 会話を初期化する.
	/// </summary>
	public static void Reset() {
		for(int i=0; i < instance.m_Labels.Length; i++) {
			instance.m_Labels[i].text = string.Empty;
		}
		instance.m_TextStart = false;
		instance.m_TapObj.SetActive(false);
		instance.m_Obj.SetActive(false);
		instance.count = 0;
		instance.m_StrArray = new string[4];
		for(int i = 0; i < instance.m_StrArray.Length; i++) {
			instance.m_StrArray[i] = string.Empty;
		}
	}

	public static bool GetTextFlg() {
		return instance.m_TextStart;
	}

	public static void SetPositionY(float posY){
		instance.gameObject.transform.localPosition = new Vector3(0.0f, posY);
	}
}
