/*
 * Plain class, used through Singleton<SoundPlayer>, that plays named sound effects and holds the
 * on/off flag BGMPlayer and AudioButton read. The constructor registers each clip key with its
 * file under Sounds/ and reads the stored flag from DBHandler. PlaySE loads a clip on first use
 * and plays it through one lazily created AudioSource. SoundPlayChange flips the flag and the
 * stored value together.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundPlayer
{
    /// <summary>
    /// Keys are the names callers pass to PlaySE. Each value is one shared object, so a clip loaded
    /// once stays cached in its entry. Adding a key twice would throw in the constructor.
    /// </summary>
    private Dictionary<string, AudioClipInfo> audioClips = new Dictionary<string, AudioClipInfo>();
    private bool PlayFlg;

    /// <summary>
    /// Made on the first successful PlaySE and shared by both overloads.
    /// </summary>
    private GameObject soundPlayerObj = null;
    private AudioSource audioSource = null;

    public SoundPlayer()
    {
        //ここにAudioClipのファイル登録
        audioClips.Add("BGM_Main", new AudioClipInfo("bgm_home", "BGM_Main"));
        audioClips.Add("BGM_Feed", new AudioClipInfo("bgm_field", "BGM_Feed"));
        audioClips.Add("BGM_PictureBook", new AudioClipInfo("bgm_picturebook", "BGM_PictureBook"));
        audioClips.Add("BGM_OPED", new AudioClipInfo("bgm_oped", "BGM_OPED"));
        //SE
        audioClips.Add("SE_Btn", new AudioClipInfo("se_push", "SE_Btn"));
		audioClips.Add("SE_Eat", new AudioClipInfo("se_eat", "SE_Eat"));
		audioClips.Add("SE_Feed01", new AudioClipInfo("se_field1", "SE_Feed01"));
		audioClips.Add("SE_Feed02", new AudioClipInfo("se_field2", "SE_Feed02"));
		audioClips.Add("SE_Drug", new AudioClipInfo("se_drug", "SE_Drug"));

        //BGMと効果音の再生フラグ
        PlayFlg = DBHandler.GetSoundFlag();
    }

    /// <summary>
    /// SE・効果音の再生
    /// </summary>
    /// <param name="seName">再生する効果音のファイル名</param>
    /// <returns>再生に成功したら、trueが返る</returns>
    public bool PlaySE(string seName)
    {
        //ファイルがなければ再生しない
        if (!audioClips.ContainsKey(seName) || !PlayFlg)
        {
            return false;
        }

        AudioClipInfo info = audioClips[seName];

        //キャッシュ
        if (info.clip == null)
        {
            // If the load finds nothing, the entry stays null and the load is tried again on the
            // next call.
            info.clip = (AudioClip)Resources.Load("Sounds/" + info.resourceName);
        }

        // Unity's equality treats a destroyed object as null, so if a scene change destroys this
        // object it is made again here.
        if (soundPlayerObj == null)
        {
            soundPlayerObj = new GameObject("SoundPlayer");
            audioSource = soundPlayerObj.AddComponent<AudioSource>();
        }

        //再生
        audioSource.PlayOneShot(info.clip);

        return true;
    }

    /// <summary>
    /// SE・効果音の再生
    /// </summary>
    /// <param name="seName">再生する効果音のファイル名</param>
    /// <returns>再生に成功したら、trueが返る</returns>
    public bool PlaySE(string seName, float time)
    {
        //ファイルがなければ再生しない
        if (!audioClips.ContainsKey(seName) || !PlayFlg)
        {
            return false;
        }

        AudioClipInfo info = audioClips[seName];

        //キャッシュ
        if (info.clip == null)
        {
            info.clip = (AudioClip)Resources.Load("Sounds/" + info.resourceName);
        }

        if (soundPlayerObj == null)
        {
            soundPlayerObj = new GameObject("SoundPlayer");
            audioSource = soundPlayerObj.AddComponent<AudioSource>();
        }

        // End time on the DSP clock: with time 1.5 the clip is cut 1.5 seconds after this call,
        // and a shorter clip just ends on its own.
        double delaytime = AudioSettings.dspTime + time;

        //再生
        audioSource.clip = info.clip;
        audioSource.Play();
        audioSource.SetScheduledEndTime(delaytime); 

        return true;
    }

    /// <summary>
    /// BGMと効果音の再生フラグ変更
    /// </summary>
    public void SoundPlayChange()
    {
        // Both branches call ChangeSoundFlag, so each flip here is mirrored by one change to the
        // stored flag.
        if (PlayFlg)
        {
            PlayFlg = false;
            DBHandler.ChangeSoundFlag();
        }
        else
        {
            PlayFlg = true;
            DBHandler.ChangeSoundFlag();
        }
    }

    /// <summary>
    /// BGM・SEが流れてるかどうか
    /// </summary>
    /// <returns>trueなら流れている</returns>
    public bool GetSoundPlay()
    {
        return PlayFlg;
    }

    /// <summary>
    /// オーディオクリップの情報
    /// </summary>
    private class AudioClipInfo
    {
        /// <summary>
        /// 再生するオーディオファイルへのパス
        /// </summary>
        public string resourceName;

        /// <summary>
        /// このオブジェクトの名前
        /// </summary>
        public string name;

        /// <summary>
        /// オーディオクリップ
        /// </summary>
        public AudioClip clip;

        public AudioClipInfo(string resourceName, string name)
        {
            this.resourceName = resourceName;
            this.name = name;
        }
    }
}
