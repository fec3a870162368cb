/*
 * Runs one on-screen character as a string-keyed mode machine ("Wait", "Walk", "Talk", "Eat",
 * "Injection", "Evolve", "EvolveTalk", "EvolveInit"). The other character scripts read and set
 * this mode through static methods. Awake picks the character's row and per-feed gauge step, and
 * Init then loads its atlas and initialises every per-mode component with that row. Feeding raises
 * the evolve gauge. Once the gauge reaches 1.0, EvolveInit either leaves for an event or ending
 * scene or steps to the next character. Evolve then plays a move-and-blink sequence that ends in
 * EvolveTalk.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharaManager : MonoBehaviour {

	#region Singleton
	private static CharaManager mInstance = null;
	
	private static CharaManager instance {
		get {
			if (mInstance == null) {
				mInstance = FindObjectOfType(typeof(CharaManager)) as CharaManager;
			}
			return mInstance;
		}
	}
	#endregion

	[SerializeField]
	private UICamera m_UICamera;
	[SerializeField]
	private CharaData m_Excel;
	private List<CharaData.Param> m_ExcelData;
	[SerializeField]
	private UISprite m_BackGround;
	private string m_CharaMode;
	private string m_BackCharaMode;
	private Vector3 m_MovePos;
	private float m_TimeCount;
	private float m_EvolveNum;
	private float m_AddEvolve;
	private int m_CharaID;
	private int m_FadeCount;
	private bool m_IsDuringEvent;

	void Awake() {
		if (mInstance == null) mInstance = this;
		// Only the first sheet is read; each of its rows describes one character and is indexed by
		// m_CharaID.
		m_ExcelData = m_Excel.sheets[0].list;
		m_CharaMode = "Wait";
		m_BackCharaMode = m_CharaMode;
		m_TimeCount = 0.0f;

		// 詳細からキャラを表示するとき場合
		if (Application.loadedLevelName.Equals("PictureDetail")) {
			m_CharaID = GameManager.GetDetailCharaId();
			// In the detail scene, an id outside 0..10 falls back to row 0.
			if (m_CharaID < 0 || m_CharaID > 10) {
				m_CharaID = 0;
			}
		} else {
			m_CharaID = DBHandler.GetCharaID();
			if(m_CharaID == 7 && !DBHandler.IsEndingGet(1)){
				m_BackGround.spriteName = "logcabin_background";
			}
		}

		m_EvolveNum = DBHandler.GetEvolveGauge();
		if (!DBHandler.IsEndingGet(1)) {
			// m_AddEvolve is the gauge gained by one feed. With EXP1 at 20, each feed adds 0.05
			// and 20 feeds reach 1.0. Which column applies depends on whether ending 1 has been
			// obtained.
			m_AddEvolve = 1.0f / m_ExcelData[m_CharaID].EXP1;
		} else {
			m_AddEvolve = 1.0f / m_ExcelData[m_CharaID].EXP2;
		}
		SetDuringEventFlag(false);

		Init();
	}

	void Start () {
		// On return from an event scene IsEvolveOn is still set, so EvolveInit runs again and
		// takes its second-visit branch. The flag is then cleared so the next load does not repeat
		// it. Without the flag, a gauge already at 1.0 also restarts evolution.
		if(GameManager.IsEvolveOn()){
			if(m_CharaID == 6 && !DBHandler.IsEndingGet(1))
            {
				m_BackGround.spriteName = "logcabin_background";
			}
			EvolveInit();
			GameManager.SetIsEvolveOn(false);
		}else if(m_EvolveNum >= 1.0f){
			EvolveInit();
		}

		if(m_CharaID == 0 && DBHandler.IsEndingGet(1) && m_EvolveNum == 0.0f && !DBHandler.IsAfterEndingReviewLooked()){
			NativePlugin.ReviewAlert();
			DBHandler.AfterEndingReviewLooked();
		}

	}

	void Update () {
		// This block runs only on the frame the mode changes, because m_BackCharaMode is synced at
		// the end of every Update. It resets the components that the new mode would clash with.
		if (m_BackCharaMode != m_CharaMode) {
			switch(m_CharaMode) {
			case "Wait":
				break;
			case "Walk":
				TalkManager.Reset ();
				break;
			case "Talk":
				CharaWalk.Reset ();
				break;
			case "Eat":
				TalkManager.Reset ();
				CharaWalk.Reset ();
				break;
			case "Injection":
				TalkManager.Reset ();
				CharaWalk.Reset ();
				break;
			case "Evolve":
				TalkManager.Reset ();
				break;
			case "EvolveTalk":
				TalkManager.Reset ();
				break;
			}
		}
		switch(m_CharaMode) {
		case "Wait":
			break;
		case "Walk":
			break;
		case "Talk":
			// m_TimeCount accumulates seconds here, and SetCharaMode zeroed it when the talk
			// began. After 3.0 seconds the bubble is cleared and the character goes back to Wait.
			m_TimeCount += Time.deltaTime;
			if (m_TimeCount >= 3.0f) {
				TalkManager.Reset();
				m_TimeCount = 0.0f;
				m_CharaMode = "Wait";
			}
			break;
		case "Eat":
			break;
		case "Injection":
			break;
		case "Evolve":
			Evolve ();
			break;
		case "EvolveTalk":
			// The closing tap is accepted only after EvolveTalkManager has finished revealing its
			// text and cleared its flag.
			if(!EvolveTalkManager.GetTextFlg()){
				if(Input.GetMouseButtonUp(0)){
					EvolveTalkManager.Reset();
					m_UICamera.gameObject.SetActive(true);
					m_CharaMode = "Wait";
					SetDuringEventFlag(false);
					if(m_CharaID == 6 && !DBHandler.IsEndingGet(1)){
						NativePlugin.ReviewAlert();
					}
				}
			}
			break;
		}
		m_BackCharaMode = m_CharaMode;
	}

	// 初期化関数.
	private void Init() {
		// キャラのアトラスを取得する.
		GameObject obj = Instantiate(Resources.Load("Art/Atlases/" + m_ExcelData[m_CharaID].AtlasesName , typeof(GameObject))) as GameObject;
		UIAtlas atlas = obj.GetComponent<UIAtlas>();
		UISprite sprite = GetComponent<UISprite>();
		sprite.atlas = atlas;
		CharaWait.Init(m_ExcelData, m_CharaID);
		CharaEat.Init(m_ExcelData, m_CharaID);
		CharaInjection.Init(m_ExcelData, m_CharaID);
		CharaTalk.Init(m_ExcelData, m_CharaID);
		CharaWalk.Init(m_ExcelData, m_CharaID);
		ShadowController.setCharaID(m_CharaID);
		// The components above were initialised with row 9, but from here on GetCharaID reports 0.
		if (m_CharaID == 9) m_CharaID = 0;
	}

	// 進化状態に入る前の時に初期化する
	private void EvolveInit() {
		SetDuringEventFlag(true);
		// 進化中は影非表示
		ShadowController.setShadowActive(false);
		// "EvolveInit" has no case in Update, so nothing runs per frame until a branch below sets
		// another mode or the scene fades out.
		m_CharaMode = "EvolveInit";
        
        // Branches are tested in order. Id 8 or above after ending 1 goes to the hidden character.
        // Id 7 or above before ending 1 plays ending 1. Ids 6 and 7 pass through an event scene
        // first. All other ids evolve directly. For the event branches, the first visit sets
        // IsEvolveOn and fades out, and the visit after the scene reload finishes the step.
        if (m_CharaID + 1 > 8 && DBHandler.IsEndingGet(1)) {  //隠しキャラへの進化
            if (!GameManager.IsEvolveOn()) {
                GameManager.SetIsEvolveOn(true);
                GameManager.SetEventId(4);
                Fade.FadeOut(0.04f, "Event", Color.black);
            } else {
                m_CharaID++;
                m_TimeCount = 0.0f;
                m_FadeCount = 0;
                transform.localPosition = new Vector3(0.0f, 200.0f);
                CharaWait.SpriteChange();
                transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
                m_UICamera.gameObject.SetActive(false);
                SelectPanelController.SetActive(true);
                m_CharaMode = "Wait";
            }
        } else if (m_CharaID + 1 > 7 && !DBHandler.IsEndingGet(1)) {  //エンディングへの進化
            GameManager.SetEndingId(1);
            // The ending branch records ending 1 and zeroes both the gauge and the stored
            // character id before fading to the Ending scene.
            DBHandler.EndingGet(1);
            DBHandler.AddEndingLookCount();
            NativePlugin.GASendEvent("EndingGet","ending"+1,null,null);
            m_EvolveNum = 0.0f;
            DBHandler.SetEvolveGauge(m_EvolveNum);
            DBHandler.ResetCharaID();

            Fade.FadeOut(0.04f, "Ending", Color.black);
        } else if (m_CharaID + 1 == 7) { //ロードリアへの進化
            if(!GameManager.IsEvolveOn()){
				GameManager.SetIsEvolveOn(true);
				if (DBHandler.IsEndingGet(1)) {
					GameManager.SetEventId(2);
				}else{
					GameManager.SetEventId(1);
				}

                Fade.FadeOut(0.04f, "Event", Color.black);
			}else{
				TakeOverEvolveSlider();
				SetEvolveInit();
			}
		} else if(m_CharaID + 1 == 8) {   //ゲルダへの進化
			if(!GameManager.IsEvolveOn()){
				GameManager.SetIsEvolveOn(true);
				if (DBHandler.IsEndingGet(1)) {
					GameManager.SetEventId(3);
                    Fade.FadeOut(0.04f, "Event", Color.black);
                }
            } else {
				TakeOverEvolveSlider();
				SetEvolveInit();
			}
		} else {
			TakeOverEvolveSlider();
			SetEvolveInit();
		}

		// The value written is the carried-over gauge after TakeOverEvolveSlider, 0 after the
		// ending branch, or the unchanged full gauge in branches that only fade out.
		DBHandler.SetEvolveGauge(instance.m_EvolveNum);
	}

	/// <summary>
	/// 進化ゲージの余剰数を次の進化後のゲージ量に足して次のキャラの進化ゲージを描画.
	/// 呼び出し用の関数.
	/// </summary>
	private void TakeOverEvolveSlider() {
		// Carries overflow into the next character's scale by whole feeds: gauge 1.15 with step
		// 0.05 keeps 3 feeds; with a new step of 0.1 that gives 0.3. Rounded, as the summed
		// gauge may fall just short of a whole feed.
		m_EvolveNum -= 1.0f;
		int i = (int)(m_EvolveNum / m_AddEvolve + 0.5f);
		if (!DBHandler.IsEndingGet(1)) {
			m_AddEvolve = 1.0f / m_ExcelData[m_CharaID+1].EXP1;
		} else {
			m_AddEvolve = 1.0f / m_ExcelData[m_CharaID+1].EXP2;
		}
		m_EvolveNum = m_AddEvolve * i;
		EvolveSlider.AddEvolve(m_EvolveNum);
		DBHandler.SetEvolveGauge(m_EvolveNum);
	}

	/// <summary>
	/// 進化の初期化後のゲージ.
	/// </summary>
	private void SetEvolveInit() {
		// The id advances both here and in the database. The new row's atlas is loaded later by
		// Evolve, once the sprite has faded out.
		m_CharaID++;
		DBHandler.AddCharaID();
		m_CharaMode = "Evolve";
		CharaWait.SpriteChange();
		m_TimeCount = 0.0f;
		m_FadeCount = 0;
		// Move in 30-frame steps to (0, -100) before the fade begins.
		m_MovePos.x = (0 - transform.localPosition.x) / 30.0f;
		m_MovePos.y = (-100.0f - transform.localPosition.y) / 30.0f;
		transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
		m_UICamera.gameObject.SetActive(false);
	}

	/// <summary>
	/// 進化を行う関数.
	/// フェードアウト、フェードインを行う.
	/// </summary>
	private void Evolve() {
		// In this mode m_TimeCount counts frames, not seconds: 30 frames of movement, then the
		// blink.
		if (m_TimeCount < 30) {
			m_TimeCount++;
			transform.localPosition += new Vector3(m_MovePos.x, m_MovePos.y);
		} else {
			UIWidget widget = GetComponent<UIWidget>(); 
			Color color = widget.color;
			// An even m_FadeCount fades out and an odd one fades in, by 0.025 per frame, so each
			// half takes 40 frames. The count becomes 1 at alpha 0, 2 at 1, 3 at 0, 4 at 1 and 5
			// at 0.
			if (m_FadeCount % 2 == 0) {
				color.a -= 0.025f;
			}else{
				color.a += 0.025f;
			}

			if (color.a <= 0.0f) {
				m_FadeCount++;
			}
			if (color.a >= 1.0f) {
				m_FadeCount++;
			}

			widget.color = color;

			// On the third fade-out, the frame alpha reaches 0 swaps in the new character's atlas
			// and sprites while nothing is visible. The sixth crossing, back at full alpha, starts
			// the evolve talk.
			if (m_FadeCount == 5 && color.a <= 0.0f) {
				Init();
				CharaWait.SpriteChange();
			}
			
			if (m_FadeCount >= 6) {
				EvolveTalkManager.NextTalkSet(m_ExcelData, m_CharaID);
				m_FadeCount = 0;
				// 進化完了後影表示
				ShadowController.setShadowActive(true);
				m_CharaMode = "EvolveTalk";
			}
		}
	}

	public static string GetCharaMode() {
		return instance.m_CharaMode;
	}

	/// <summary>
	/// Every mode change zeroes m_TimeCount, which the Talk and Evolve modes use as their timers.
	/// </summary>
	public static void SetCharaMode(string mode) {
		instance.m_CharaMode = mode;
		instance.m_TimeCount = 0.0f;
	}

	/// <summary>
	/// Feeds are ignored during events. A drug feed adds eight steps, so with a step of 0.05 it
	/// adds 0.4. The gauge is not capped here; anything above 1.0 is carried over by
	/// TakeOverEvolveSlider.
	/// </summary>
	public static void AddEvolve(bool drugFlg) {
		if(!IsDuringEvent()){
			if(drugFlg){
				instance.m_EvolveNum += instance.m_AddEvolve * 8;
			}else{
				instance.m_EvolveNum += instance.m_AddEvolve;
			}
			EvolveSlider.AddEvolve(instance.m_EvolveNum);
			DBHandler.SetEvolveGauge(instance.m_EvolveNum);
		}
	}

	public static void EvolveStart() {
		instance.EvolveInit();
	}

	public static int GetCharaID() {
		return instance.m_CharaID;
	}

	public static Vector3 GetCharaPos() {
		return instance.transform.localPosition;
	}

	public static Vector3 GetCharaScale() {
		return instance.transform.localScale;
	}

	public static bool IsDuringEvent(){
		return instance.m_IsDuringEvent;
	}

	public static void SetDuringEventFlag(bool flag){
		instance.m_IsDuringEvent = flag;
	}
}
