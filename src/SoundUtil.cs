/*
 * Keeps one persistent "Sounds" GameObject with one looping BGM AudioSource followed by seven
 * sound-effect sources. createComponentAudioSource must run first, because each play call returns
 * silently when the object is missing or manner mode is on. A BGM fade is requested by clearing
 * m_bPlayBgm and carried out by repeated update calls.
 */
using UnityEngine;

public static class SoundUtil
{
    private const string SOUND_GAME_OBJECT_NAME = "Sounds";
    private const int BGM_NUM = 1;
    private const int SE_NUM = 7;
    /// <summary>
    /// m_playBgmNum is the 1-based number of the BGM being played or faded, and -1 means none.
    /// m_bPlayBgm is true while that BGM should keep playing.
    /// </summary>
    static private bool m_bPlayBgm = false;
    static private int m_playBgmNum = -1;
    /// <summary>
    /// Creates the sources only once and keeps them across scene loads. Source 0 loads
    /// "sound/bgm01". Sources 1 to 7 load "sound/se001" to "sound/se007"; for example i = 3 gives
    /// "sound/se003".
    /// </summary>
    static public void createComponentAudioSource()
    {
        //音声用Objectが既に存在した場合、何もしない
        GameObject goTarget = GameObject.Find(SOUND_GAME_OBJECT_NAME);
        if (null != goTarget)
        {
            return;
        }

        GameObject goSounds = new GameObject(SOUND_GAME_OBJECT_NAME);
        GameObject.DontDestroyOnLoad(goSounds);
        int i = 0;
        int soundNum = BGM_NUM + SE_NUM;
        AudioSource[] aAudioSource = null;
        AudioSource audio = null;
        for (i = 0; i < soundNum; ++i)
        {
            goSounds.AddComponent(typeof(AudioSource));
        }
        aAudioSource = goSounds.GetComponents<AudioSource>();
        for (i = 0; i < BGM_NUM; ++i)
        {
            audio = aAudioSource[i];
            audio.playOnAwake = false;
            audio.loop = true;
            audio.clip = Resources.Load("sound/bgm0" + (i + 1).ToString()) as AudioClip;
        }
        for (; i < soundNum; ++i)
        {
            audio = aAudioSource[i];
            audio.playOnAwake = false;
            audio.clip = Resources.Load("sound/se00" + ((i - BGM_NUM) + 1).ToString()) as AudioClip;
        }
    }

    static public void soundPlayBGM(int num)
    {
		//マナーモード
		if (AdMobActivity.mannerMode() != 0)
			return;

		GameObject goTarget = GameObject.Find(SOUND_GAME_OBJECT_NAME);
        if (null == goTarget)
        {
            return;
        }

        AudioSource[] sourceList = goTarget.GetComponents<AudioSource>();
        // num is 1-based, so num 1 selects source 0. Volume goes back to 1 because a fade lowers
        // it, and Stop followed by Play restarts the clip from the start.
        AudioSource audio = sourceList[num - 1];
        audio.volume = 1.0f;
        audio.Stop();
        audio.Play();
        m_playBgmNum = num;
        m_bPlayBgm = true;
    }
    static public void soundPlayOnShotNamekoSE(int num)
    {
		//マナーモード
		if (AdMobActivity.mannerMode() != 0)
			return;
		
		GameObject goTarget = GameObject.Find(SOUND_GAME_OBJECT_NAME);
        if (null == goTarget)
        {
            return;
        }

        AudioSource[] sourceList = goTarget.GetComponents<AudioSource>();
        // num is 1-based and counted after the BGM sources, so num 1 selects source 1.
        AudioSource audio = sourceList[BGM_NUM + num - 1];
        audio.Stop();
        audio.PlayOneShot(audio.clip);
    }

    static public void soundFadeOutNowPlayBGM()
    {
        m_bPlayBgm = false;
    }

    /// <summary>
    /// While a fade is pending, each call lowers the volume by 0.025, so a full volume of 1.0 needs
    /// about 40 calls. The source stops when it reaches 0 or is no longer playing, and resetting
    /// the number to -1 makes later calls return at once.
    /// </summary>
    static public void update()
    {
        if (-1 >= m_playBgmNum)
        {
            return;
        }
        if (m_bPlayBgm)
        {
            return;
        }

        GameObject goTarget = GameObject.Find(SOUND_GAME_OBJECT_NAME);
        if (null == goTarget)
        {
            return;
        }

        AudioSource[] sourceList = goTarget.GetComponents<AudioSource>();
        AudioSource audio = sourceList[m_playBgmNum - 1];
        bool bStop = false;
        if (audio.isPlaying)
        {
            audio.volume = audio.volume - 0.025f;
            if (0.0f >= audio.volume)
            {
                bStop = true;
            }
        }
        else
        {
            bStop = true;
        }
        if (bStop)
        {
            audio.Stop();
            m_playBgmNum = -1;
        }
    }
}
