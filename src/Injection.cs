/*
 * Moves a syringe sprite onto the character over 30 frames and then applies the injection.
 * InjectionStart, called by InjBtn after it activates the object, places the sprite 50 units right
 * of and above the character's centre and works out a step per frame. Update moves it by that step
 * until the frame count reaches 30. Init then hides it, ends the injection pose and, outside
 * PictureDetail, spends a syringe for evolve gain.
 */
using UnityEngine;

public class Injection : MonoBehaviour
{
    private bool m_InjStartFlg;
    private Vector2 m_Move;
    private	int	m_FrameCnt;

    //静的化対象クラス
    private static Injection mInstance = null;

    //インスタンス
    private static Injection instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(Injection)) as Injection;
            }
            return mInstance;
        }
    }

    void Start()
    {
        // The instance is stored before the object hides itself, since FindObjectOfType does not
        // find inactive objects.
        mInstance = this;
        m_InjStartFlg = false;
        m_FrameCnt = 0;
		gameObject.SetActive(false);
	}

    void Update()
    {
        if (m_InjStartFlg)
        {
            // The count rises before the test, so the sprite moves on counts 1 to 29 and Init runs
            // on the 30th frame.
            m_FrameCnt++;
            if (m_FrameCnt < 30)
            {
                transform.localPosition += new Vector3(m_Move.x, m_Move.y);
            }
            else
            {
                Init();
            }
        }
    }

    private void Init()
    {
        gameObject.SetActive(false);
        m_InjStartFlg = false;
        CharaInjection.InjectionEnd();

		//図鑑から見ている時
		if (Application.loadedLevelName.Equals("PictureDetail"))
        {
            Singleton<SoundPlayer>.instance.PlaySE("SE_Drug");
			return;
		}
        if (DBHandler.GetDrugNum() > 0)
        {
            DBHandler.SubDrugNum();
            DrugNumView.LabelUpdate();
            CharaManager.AddEvolve(true);
        	Singleton<SoundPlayer>.instance.PlaySE("SE_Drug");
		}
    }

    public static void InjectionStart()
    {
        Vector3 pos = CharaManager.GetCharaPos();
        Vector3 scale = CharaManager.GetCharaScale();
        instance.m_FrameCnt = 0;

        switch(CharaManager.GetCharaID())
        {
            //翼
            case 0:
                pos.y -= 100.0f;
                break;

            //とんねるうさぎ
            case 1:
                pos.x += 70.0f;
                pos.y -= 20.0f;
                // Uses the height as the width too, so the centre is worked out from a square.
                scale.x = scale.y;
                break;

            //黄金ラール
            case 6:
                pos.x += 40.0f;
                pos.y -= 70.0f;
                break;

            default:
                break;
        }

        instance.transform.localPosition = new Vector3(pos.x + (scale.x / 2) + 50.0f, 
                                                        pos.y + (scale.y / 2) + 50.0f);

        instance.m_InjStartFlg = true;
        // The start is the target plus 50 on each axis, so each step is -50 / 30, about -1.67
        // units.
        instance.m_Move.x = ((pos.x + (scale.x / 2)) - instance.transform.localPosition.x) / 30.0f;
        instance.m_Move.y = ((pos.y + (scale.y / 2)) - instance.transform.localPosition.y) / 30.0f;
    }
}
