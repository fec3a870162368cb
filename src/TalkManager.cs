/*
 * Runs the character's random small talk. NextTalkSet picks a row from the current character's
 * sheet, sets the player's line at once and records the talk as heard. Update reveals the
 * character's line one letter per 0.1 seconds. Bubbles whose text is empty are hidden. Reset
 * clears and hides both bubbles, and CharaManager calls it on mode changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class TalkManager : MonoBehaviour {

	#region Singleton
	private static TalkManager mInstance = null;

	private static TalkManager instance {
		get {
			if (mInstance == null) {
				mInstance = FindObjectOfType(typeof(TalkManager)) as TalkManager;
			}
			return mInstance;
		}
	}
	#endregion

	[SerializeField]
	private ExcelTalk m_Excel;
	private List<ExcelTalk.Param> m_ExcelData;
	[SerializeField]
	private UILabel m_ManLabel;
	[SerializeField]
	GameObject m_ManObj;
	[SerializeField]
	private UILabel m_PlayerLabel;
	[SerializeField]
	GameObject m_PlayerObj;
	private float m_PreTime;
	private bool m_TextStart;
	private string m_StrBuf = string.Empty;

	void Start () {
		mInstance = this;
		m_ManLabel.text = string.Empty;
		m_PlayerLabel.text = string.Empty;
		m_TextStart = false;
		m_ManObj.SetActive(false);
		m_PlayerObj.SetActive(false);
	}
	
	void Update () {
		if (m_TextStart) {
			Talk();
		}
	}

	public static void NextTalkSet() {
		instance.m_ManLabel.text = string.Empty;
		instance.m_PlayerLabel.text = string.Empty;
		// Each character has its own sheet, indexed by character id.
		instance.m_ExcelData = instance.m_Excel.sheets[CharaManager.GetCharaID()].list;
		int dataSize = 0;
		// Only the first 25 rows are drawn from until both ending 1 and the character's id + 100
		// entry are obtained. After that, 30 rows are used outside the detail scene and every row
		// inside it.
		if(!DBHandler.IsEndingGet(1) || !DBHandler.IsCharaGet(CharaManager.GetCharaID()+100)){
			dataSize = 25;
		}else if(!Application.loadedLevelName.Equals("PictureDetail")){
			dataSize = 30;
		}else{
			dataSize = instance.m_ExcelData.Count;
		}
		int id = Random.Range(0, dataSize);
		// In the Game scene after ending 1, a nonzero SecondVerID redirects to that row, and the
		// redirected id is the one recorded.
		if(Application.loadedLevelName.Equals("Game") && DBHandler.IsEndingGet(1)){
			if(instance.m_ExcelData[id].SecondVerID != 0){
				id = instance.m_ExcelData[id].SecondVerID;
			}
		}
		instance.m_ManLabel.pivot = UIWidget.Pivot.Center;
		instance.m_StrBuf = instance.m_ExcelData[id].MandragoraTalk;
		instance.m_ManLabel.lineWidth = (int)(instance.m_StrBuf.Length * instance.m_ManLabel.transform.localScale.x);
		instance.m_ManLabel.pivot = UIWidget.Pivot.Left;
		instance.m_PlayerLabel.text = instance.m_ExcelData[id].UserTalk;
		DBHandler.TalkGet(CharaManager.GetCharaID(), id);
		if (Application.loadedLevelName.Equals("PictureDetail")) {
			TalkPercent.ChangePercent();
		}
		instance.m_TextStart = true;
		if (!instance.m_StrBuf.Equals(string.Empty) || instance.m_StrBuf == null) {
			instance.m_ManObj.SetActive(true);
		} else {
			instance.m_ManObj.SetActive(false);
		}
		if (!instance.m_PlayerLabel.text.Equals(string.Empty) || instance.m_PlayerLabel.text == null) {
			instance.m_PlayerObj.SetActive(true);
		} else {
			instance.m_PlayerObj.SetActive(false);
		}
	}

	/// <summary>
	/// 会話データを再生する.
	/// </summary>
	private void Talk() {
		if (m_StrBuf.Length > 0) {
			var time = Time.time;
			// The pace is based on Time.time, so it follows game time rather than frame count.
			if (time - m_PreTime >= 0.1f) {
				m_ManLabel.text += m_StrBuf.Substring(0, 1);
				m_StrBuf = m_StrBuf.Substring(1);
				m_PreTime = time;
			}
		} else {
			m_TextStart = false;
		}
	}

	public static void Reset() {
		instance.m_ManLabel.text = string.Empty;
		instance.m_PlayerLabel.text = string.Empty;
		instance.m_TextStart = false;
		instance.m_ManObj.SetActive(false);
		instance.m_PlayerObj.SetActive(false);
	}

	public static ExcelTalk getExcelTalk(){
		return instance.m_Excel;
	}

	/// <summary>
	/// Returns the row count of the given character's sheet.
	/// </summary>
	public static int getTalkSize(int charaID){
		return instance.m_Excel.sheets[charaID].list.Count;
	}
}
