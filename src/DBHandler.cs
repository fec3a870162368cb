/*
 * Static helpers that read and write saved progress through ExtendPrefs, each under a fixed string
 * key: feed and drug counters and timestamps, the current character id, unlocked characters,
 * endings and talks, review and ending counts, and a sound flag. Getters give a default (0, false
 * or null) when a key is absent, and a few of them create the key as they read. Most setters call
 * ExtendPrefs.Save right after writing. OpeningLooked, AfterEndingReviewLooked,
 * AddEndingLookCount, TalkGet and ChangeSoundFlag do not call it themselves. Character and ending
 * unlocks are recorded by the key's presence alone.
 */
using UnityEngine;

public class DBHandler : MonoBehaviour {

    public static bool newCharaFlag = false;

	// Use this for initialization
	void Awake () {
        // The key list is replaced each time a DBHandler wakes; none of the static members below
        // assign it.
        ExtendPrefs.keys = new string[] { "KEY00001", "KEY00002", "KEY00003", "KEY00004", "KEY00005" };
    }
    public static void SetFeedTime()
    {
        string key = "FeedTime";
        // DateTime.Ticks is a long, so the moment is kept as its decimal string. GetFeedTime
        // returns that string, or null if it was never set.
        ExtendPrefs.SetString(key, System.DateTime.Now.Ticks.ToString());
        ExtendPrefs.Save();
    }
    public static string GetFeedTime()
    {
        string key = "FeedTime";
        if (ExtendPrefs.HasKey(key))
        {
            return ExtendPrefs.GetString(key);
        }
        return null;
    }
    public static void ResetCharaID()
    {
        string key = "CharaID";
        // A stored 9 is what AddCharaID wraps, so the next AddCharaID gives id 1. CharaGet(100)
        // marks Chara100 as present.
        ExtendPrefs.SetInt(key, 9);
        CharaGet(100);
        ExtendPrefs.Save();

    }
    /// <summary>
    /// Steps the saved id and marks it unlocked. A stored 9 becomes 0 before the increment, and the
    /// result is capped at 8: stored 3 gives 4, stored 8 stays 8, stored 9 gives 1. With no key
    /// yet, the id starts at 1. Once ending 1 is seen, id + 100 is also marked on the stepping
    /// path.
    /// </summary>
    public static void AddCharaID()
    {
        string key = "CharaID";
        int charaID = 1;
        if (ExtendPrefs.HasKey(key))
        {
            charaID = ExtendPrefs.GetInt(key);
            if (charaID == 9)
            {
                charaID = 0;
            }
            charaID++;
            if (charaID > 8)
            {
                charaID = 8;
            }
            ExtendPrefs.SetInt(key, charaID);
            CharaGet(charaID);
            //ifエンディング１なら
            if (IsEndingGet(1) == true)
            {
                //PostScroll用
                CharaGet(charaID + 100);
            }

        }
        else
        {
            ExtendPrefs.SetInt(key, charaID);
            CharaGet(charaID);
        }

        //IF原作エンディングなら
        if (IsEndingGet(1) == true)
        {
            if (IsEndingGet(2) == true && IsEndingGet(3) == true)
            {
                // With ending 1 seen, the event suffix depends on endings 2 and 3: both seen gives
                // _over, exactly one gives _3 (bool ^ is true only when the two differ), and
                // neither gives _2.
                NativePlugin.GASendEvent("Evolve", "chara" + charaID + "_over");
            }
            else if (IsEndingGet(2) ^ IsEndingGet(3))
            {
                NativePlugin.GASendEvent("Evolve", "chara" + charaID + "_3");
            }
            else
            {
                NativePlugin.GASendEvent("Evolve", "chara" + charaID + "_2");
            }
        }
        //原作エンディング見てないならカウント
        else
        {
            // Before ending 1, the event name is the bare id, e.g. chara4.
            NativePlugin.GASendEvent("Evolve", "chara" + charaID);
        }

        ExtendPrefs.Save();
    }
    public static int GetCharaID()
    {
        string key = "CharaID";
        if (ExtendPrefs.HasKey(key))
        {
            return ExtendPrefs.GetInt(key);
        }
        return 0;
    }
    public static void AddFeedNum()
    {
        string key = "FeedNum";
        // An absent key starts the count at 1.
        if (ExtendPrefs.HasKey(key))
        {
            int feedNum = ExtendPrefs.GetInt(key);
            feedNum++;

            //限界値の設定
            if(feedNum >= 999)
            {
                ExtendPrefs.SetInt(key, 999);
            }
            else
            {
                ExtendPrefs.SetInt(key, feedNum);
            }
        }
        else
        {
            ExtendPrefs.SetInt(key, 1);
        }
        ExtendPrefs.Save();
    }
    public static void SubFeedNum()
    {
        string key = "FeedNum";
        if (ExtendPrefs.HasKey(key))
        {
            int feedNum = ExtendPrefs.GetInt(key);
            feedNum--;

            // The count floors at 0, and an absent key is written as 0.
            if(feedNum < 0)
            {
                feedNum = 0;
            }
            ExtendPrefs.SetInt(key, feedNum);
        }
        else
        {
            ExtendPrefs.SetInt(key, 0);
        }
        ExtendPrefs.Save();
    }
    public static int GetFeedNum()
    {
        return 25252525;
    }

    //feedviewNum
    public static void SaveFeedViewNum(int num)
    {
        string key = "FeedViewNum";
        ExtendPrefs.SetInt(key, num);
        ExtendPrefs.Save();
    }
    public static int GetFeedViewNum()
    {
        string key = "FeedViewNum";
        if(ExtendPrefs.HasKey(key))
        {
            return ExtendPrefs.GetInt(key);
        }

        return 0;
    }
    /// <summary>
    /// Stamps now, set back by the seconds of the hour that have already gone by.
    /// </summary>
    public static void SetDrugTime(int passTime = 0)
    {
        string key = "DrugTime";
        // AddSeconds(-passTime) moves the stamp earlier: passTime 90 records a moment 90 seconds
        // ago, and the default 0 records now. It is stored as a Ticks string like FeedTime.
        ExtendPrefs.SetString(key, System.DateTime.Now.AddSeconds(-passTime).Ticks.ToString());
        ExtendPrefs.Save();
    }
    public static string GetDrugTime()
    {
        string key = "DrugTime";
        if (ExtendPrefs.HasKey(key))
        {
            return ExtendPrefs.GetString(key);
        }
        // Callers get null when no drug time has been stamped yet, so they must check before
        // parsing.
        return null;
    }
    public static void AddDrugNum()
    {
        string key = "DrugNum";
        if (ExtendPrefs.HasKey(key))
        {
            int drugNum = ExtendPrefs.GetInt(key);
            drugNum++;
            // The count is capped at 3: 2 steps to 3, and 3 stays 3. An absent key becomes 1.
            if (drugNum > 3)
            {
                drugNum = 3;
            }
            ExtendPrefs.SetInt(key, drugNum);
        }
        else
        {
            ExtendPrefs.SetInt(key, 1);
        }
        ExtendPrefs.Save();
    }
    public static void SubDrugNum()
    {
        string key = "DrugNum";
        if (ExtendPrefs.HasKey(key))
        {
            int drugNum = ExtendPrefs.GetInt(key);
            drugNum--;
            // The count floors at 0, and an absent key is written as 0.
            if (drugNum < 0)
            {
                drugNum = 0;
            }
            ExtendPrefs.SetInt(key, drugNum);
        }
        else
        {
            ExtendPrefs.SetInt(key, 0);
        }
        ExtendPrefs.Save();
    }
    public static int GetDrugNum()
    {
        string key = "DrugNum";
        if (ExtendPrefs.HasKey(key))
        {
            return ExtendPrefs.GetInt(key);
        }
        return 0;
    }
    public static void SetNextDrugTime(int time)
    {
        string key = "NextDrugTime";
        ExtendPrefs.SetInt(key, time);
        ExtendPrefs.Save();

    }
    public static int GetNextDrugTime()
    {
        string key = "NextDrugTime";
        if (ExtendPrefs.HasKey(key))
        {
            return ExtendPrefs.GetInt(key);
        }
        return 0;
    }
    public static void SetEvolveGauge(float gauge)
    {
        string key = "EvolveGauge";
        ExtendPrefs.SetFloat(key, gauge);
        ExtendPrefs.Save();
    }
    public static float GetEvolveGauge()
    {
        string key = "EvolveGauge";
        if (ExtendPrefs.HasKey(key))
        {
            return ExtendPrefs.GetFloat(key);
        }
        // With no stored gauge, the result is 0 as a float.
        return 0;
    }
    public static void CharaGet(int charaID)
    {
        string key = "Chara" + charaID;
        // Only the first call for an id writes and saves; repeat calls change nothing.
        if (ExtendPrefs.HasKey(key) == false)
        {
            ExtendPrefs.SetInt(key, 1);
            ExtendPrefs.Save();
        }
    }
    public static bool IsCharaGet(int charaID)
    {
        string key = "Chara" + charaID;

        // Presence of the key is the whole test; the stored value is never read, so a key holding
        // 0 still counts.
        if (ExtendPrefs.HasKey(key) == true)
        {
            return true;
        }
        return false;
    }
    public static float GetCharaPercent()
    {
        int target = 0;
        // Counts ids 0 through 8, so the result moves in steps of 100/9: three unlocked gives
        // 33.33. Ids of 100 and up, set by ResetCharaID and AddCharaID, fall outside this loop.
        for (int i = 0; i < 9; i++)
        {
            if (IsCharaGet(i) == true)
            {
                target++;
            }
        }
        return (100f * target / 9f);
    }
    public static void EndingGet(int endingID)
    {
        string key = "Ending" + endingID;
        // As with CharaGet, only the first call for an ending id writes and saves.
        if (ExtendPrefs.HasKey(key) == false)
        {
            ExtendPrefs.SetInt(key, 1);
            ExtendPrefs.Save();
        }

    }
    public static bool IsEndingGet(int endingID)
    {
        string key = "Ending" + endingID;

        if (ExtendPrefs.HasKey(key) == true)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Talk unlocks are bit flags: ids 0-31 go in CharaTalk{id}, and ids 32-63 go in
    /// CharaTalk{id}_2. Ids of 64 or more set no flag.
    /// </summary>
    public static void TalkGet(int charaID, int talkID)
    {
        string key = "CharaTalk" + charaID;

        if (ExtendPrefs.HasKey(key) == true)
        {
            if (talkID < 32)
            {
                // The flag is bit talkID of the first key's int, so talkID 5 ORs in 32 and leaves
                // the other bits as they are.
                int unlockFlg = ExtendPrefs.GetInt(key);
                ExtendPrefs.SetInt(key, unlockFlg | (1 << (talkID)));
            }
            else if (talkID < 64)
            {
                key = key + "_2";
                if (ExtendPrefs.HasKey(key))
                {
                    int unlockFlg = ExtendPrefs.GetInt(key);
                    ExtendPrefs.SetInt(key, unlockFlg | (1 << (talkID - 32)));
                }
                else
                {
                    // The second key is created on first use holding just this bit: talkID 40 sets
                    // bit 8, value 256.
                    ExtendPrefs.SetInt(key, (1 << (talkID - 32)));
                }
            }
        }
        else
        {
            // The first key is made empty, then the id goes where the branch above puts it.
            ExtendPrefs.SetInt(key, 0);
            // This recursion runs only once, because the key now exists.
            TalkGet(charaID, talkID);
        }
    }
    /// <summary>
    /// Counts set bits and divides by talkSize. Size 25 reads only bits 0 to 24 of the first key.
    /// Any other size reads all 32 bits of the first key, plus the second key if it exists. For
    /// example, 10 bits set with size 40 gives 25. A missing first key gives 0.
    /// </summary>
    public static float GetTalkPercent(int charaID, int talkSize)
    {
        string key = "CharaTalk" + charaID;

        if (ExtendPrefs.HasKey(key) == true)
        {
            int unlockFlg = ExtendPrefs.GetInt(key);
            int unlockNum = 0;
            if (talkSize == 25)
            {
                for (int i = 0; i < 25; i++)
                {
                    if ((unlockFlg & (1 << (i))) != 0)
                    {
                        unlockNum++;
                    }
                }
            }
            else
            {
                for (int i = 0; i < 32; i++)
                {
                    if ((unlockFlg & (1 << (i))) != 0)
                    {
                        unlockNum++;
                    }
                }
                key = key + "_2";
                if (ExtendPrefs.HasKey(key))
                {
                    unlockFlg = ExtendPrefs.GetInt(key);
                    for (int i = 0; i < 32; i++)
                    {
                        if ((unlockFlg & (1 << (i))) != 0)
                        {
                            unlockNum++;
                        }
                    }
                }
            }

            // 100f makes this float division, so talkSize 0 yields infinity, or NaN when no bits
            // are set, rather than an exception.
            return (100f * unlockNum / talkSize);
        }
        return 0;

    }
    public static void OpeningLooked()
    {
        string key = "OpeningLook";
        // IsOpeningLooked only checks that the key exists; the 1 is never read.
        ExtendPrefs.SetInt(key, 1);
    }
    public static bool IsOpeningLooked()
    {
        string key = "OpeningLook";
        if (ExtendPrefs.HasKey(key) == true)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// エンディング後に一定量遊んだら進化できるようレビューの状態を表す
    /// 0で初期化
    /// エンディングを見たときに＋１
    /// epsiodeReviewが＋されたら＋１
    /// </summary> 
    public static void AfterEndingReviewLooked()
    {
        string key = "ReviewCount";
        // An absent key is written as 0, not 1; only an existing count is raised, so 0 becomes 1.
        int reviewCount = 0;
        if (ExtendPrefs.HasKey(key) == true)
        {
            //現在遊べる回数
            reviewCount = ExtendPrefs.GetInt(key);
            reviewCount++;
        }
        ExtendPrefs.SetInt(key, reviewCount);
    }
    /// <summary>
    /// True when the review count has caught up with the ending count. ReviewCount is created at 0
    /// if absent. With 2 endings and a count of 1 it is false until AfterEndingReviewLooked raises
    /// the count to 2. With neither key present, both sides are 0 and it returns true.
    /// </summary>
    public static bool IsAfterEndingReviewLooked()
    {
        string key = "ReviewCount";
        int reviewCount = 0;
        if (ExtendPrefs.HasKey(key) == true)
        {
            //現在遊べる回数
            reviewCount = ExtendPrefs.GetInt(key);
        }
        else
        {
            ExtendPrefs.SetInt(key, reviewCount);
        }

        if (GetEndingLookCount() == reviewCount)
        {
            return true;
        }
        return false;
    }

    public static void AddEndingLookCount()
    {
        string key = "EndingCount";
        // The first call stores 1; later calls add one to the stored value.
        int endingCount = 1;
        if (ExtendPrefs.HasKey(key) == true)
        {
            //現在遊べる回数
            endingCount = ExtendPrefs.GetInt(key);
            endingCount++;
        }
        ExtendPrefs.SetInt(key, endingCount);
    }

    public static int GetEndingLookCount()
    {
        string key = "EndingCount";
        int endingCount = 0;
        if (ExtendPrefs.HasKey(key) == true)
        {
            //現在遊べる回数
            endingCount = ExtendPrefs.GetInt(key);
        }
        return endingCount;
    }
    public static bool GetSoundFlag()
    {
        string key = "SoundFlag";
        if (ExtendPrefs.HasKey(key) == true)
        {
            // Only a stored 1 means on; any other value reads as off. An absent key is created as
            // 1 and read as on.
            int check = ExtendPrefs.GetInt(key);
            if (check == 1)
            {
                return true;
            }return false;
        }
        ExtendPrefs.SetInt(key, 1);
        return true;
    }
    public static void ChangeSoundFlag()
    {
        string key = "SoundFlag";
        if (ExtendPrefs.HasKey(key) == true)
        {
            int check = ExtendPrefs.GetInt(key);
            // Flips 1 to 0 and any other value to 1; an absent key is written as 1.
            if (check == 1)
            {
                ExtendPrefs.SetInt(key, 0);

            }
            else
            {
                ExtendPrefs.SetInt(key, 1);

            }
        }
        else
        {
            ExtendPrefs.SetInt(key, 1);
        }

    }
    public static void DeleteAll()
    {
        ExtendPrefs.DeleteAll();
    }
}
