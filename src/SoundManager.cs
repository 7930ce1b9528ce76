/*
 * Global sound player that builds itself before the first scene loads and survives scene changes,
 * owning four sound-effect sources and two music sources. Start loads the clip table and applies
 * saved volumes, so PlayBGM and PlaySE need Start to have run first. Music changes crossfade
 * through two coroutines, then swap the music sources so the current track sits at index 0; each
 * source's volume is its config level times its fade level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// At most four sound effects overlap; a request while all four play is dropped.
    /// </summary>
    const int channelsSE = 4;
    const int channelsBGM = 2;
    /// <summary>
    /// Set once before scene load; every static method reaches the sources through it.
    /// </summary>
    static SoundManager instance;

    ClipContainer clipContainer;        //クリップ保持クラス
    /// <summary>
    /// Each fade step waits one frame, so the fade lasts 120 frames and its length in seconds
    /// depends on frame rate.
    /// </summary>
    const int fadeTime = 120;           //BGMのフェードアウトが完了するフレーム数
    AudioSource[] audiosSE = new AudioSource[channelsSE];       //SEの再生用AudioSource
    AudioSource[] audiosBGM = new AudioSource[channelsBGM];     //BGM切り替え時のフェード用に２つ用意


    //シーン読み込みの前に、BGM再生用と、SE再生用の、計６つのAudioSourceを生成する
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    static void InitializeBeforeSceneLoad()
    {
        GameObject obj = new GameObject("SoundManager", typeof(SoundManager));
        DontDestroyOnLoad(obj);
        instance = obj.GetComponent<SoundManager>();

        //AudioSource生成
        for(int i=0; i<channelsSE; i++)
        {
            var audioObj = new GameObject("SoundChannel" + i, typeof(AudioSource), typeof(AudioVolumeChannel));
            instance.audiosSE[i] = audioObj.GetComponent<AudioSource>();
            //以下の処理がないと、読み込む度にAudioSource生成してしまう
            audioObj.transform.parent = obj.transform;
        }

        //AudioSource生成
        for (int i = 0; i < channelsBGM; i++)
        {
            var audioObj = new GameObject("SoundChannelBGM" + i, typeof(AudioSource), typeof(AudioVolumeChannel));
            instance.audiosBGM[i] = audioObj.GetComponent<AudioSource>();
            //以下の処理がないと、読み込む度にAudioSource生成してしまう
            audioObj.transform.parent = obj.transform;
        }

    }

    // Use this for initialization
    void Start()
    {

        GameObject sample = (GameObject)Resources.Load("AudioClips");     //何故かResources.Load<T>()が使えない。
        // The Resources prefab must carry a ClipContainer; its clone is parented here, so it
        // survives scene loads too.
        var sampleObj = Instantiate(sample, transform);
        clipContainer = sampleObj.GetComponent<ClipContainer>();

        UpdateBGMVolume();
        UpdateSEVolume();
    }

    #region private関数
    //空いているSEチャンネルの取得
    //空いていない場合、nullを返す
    AudioSource GetActiveSESource()
    {
        // Returns the first idle source in index order; a source whose clip has ended counts as
        // idle.
        for (int i = 0; i < audiosSE.Length; i++)
        {
            if (!audiosSE[i].isPlaying)
            {
                return audiosSE[i];
            }
        }
        return null;

    }

    //フェードイン（コルーチン用）
    //1/60*fadeTimeでフェードイン
    IEnumerator Fadein(AudioVolumeChannel audio)
    {
        audio.GetComponent<AudioSource>().Play();
        // Play starts before the ramp; with fadeTime 120, frame 0 sets 0, frame 60 sets 0.5, frame
        // 119 about 0.99, then the last line snaps to 1.
        for (int i = 0; i < fadeTime; i++)
        {
            audio.SetVolume(AudioVolumeChannel.VolumeChannel.fade, i / (float)fadeTime);
            yield return null;
        }
        audio.SetVolume(AudioVolumeChannel.VolumeChannel.fade, 1f);
    }

    //フェードアウト（コルーチン用）
    //1/60*fadeTimeでフェードアウト
    IEnumerator Fadeout(AudioVolumeChannel audio)
    {
        for (int i = fadeTime; i > 0; i--)
        {
            audio.SetVolume(AudioVolumeChannel.VolumeChannel.fade, i / (float)fadeTime);
            yield return null;
        }
        audio.SetVolume(AudioVolumeChannel.VolumeChannel.fade, 0f);
        // Stopping after the ramp makes isPlaying false, which sends the next PlayBGM to its
        // no-fade branch.
        audio.GetComponent<AudioSource>().Stop();
    }

    #endregion

    //BGMの再生
    //bgm : BGM enum参照
    public static void PlayBGM(ClipContainer.BGM bgm)
    {
        // none leaves current music untouched rather than stopping it.
        if (bgm == ClipContainer.BGM.none) return;

        AudioClip clip = instance.clipContainer.GetClip(bgm);
        AudioSource source0 = instance.audiosBGM[0];

        //再生中のBGMがある場合フェードアウト処理
        if (source0.isPlaying)
        {
            // Halts fades left from an earlier change so old and new ramps don't both drive one
            // fade level.
            instance.StopAllCoroutines();

            AudioSource source1 = instance.audiosBGM[1];
            AudioVolumeChannel ac1 = source1.GetComponent<AudioVolumeChannel>();
            AudioVolumeChannel ac0 = source0.GetComponent<AudioVolumeChannel>();
            // The new clip goes on the second source while the old track keeps playing on the
            // first during its fade-out.
            source1.clip = clip;

            instance.StartCoroutine("Fadein", ac1);
            instance.StartCoroutine("Fadeout", ac0);

            // Swap so index 0 holds the incoming track, which the next call tests with isPlaying;
            // in this branch only the incoming source is set to loop.
            AudioSource temp = instance.audiosBGM[1];
            instance.audiosBGM[1] = instance.audiosBGM[0];
            instance.audiosBGM[0] = temp;
            instance.audiosBGM[0].loop = true;

        }
        else
        {
            AudioVolumeChannel ac = source0.GetComponent<AudioVolumeChannel>();
            // Resets the fade level, since a finished Fadeout leaves it at 0 and the track would
            // start silent.
            ac.SetVolume(AudioVolumeChannel.VolumeChannel.fade, 1);
            source0.clip = clip;
            source0.loop = true;
            source0.Play();
        }
    }


    //SEの再生
    //se : SE enum参照
    public static void PlaySE(ClipContainer.SE se)
    {
        if (se == ClipContainer.SE.none) return;

        AudioClip clip = instance.clipContainer.GetClip(se);
        // A null result means all four channels are busy; the sound is skipped, not queued.
        AudioSource source = instance.GetActiveSESource();
        if (source == null)
        {
            Debug.Log("Sound Channel Full.");
            return;
        }
        source.clip = clip;
        source.Play();
    }

    //SEの再生
    //motion : BATTLE_MOTION enum参照
    public static void PlaySE(Defs.BATTLE_MOTION motion)
    {
        ClipContainer.SE se;
        // fire and curse share the fire sound; any unlisted motion falls back to the sword sound
        // with a log.
        switch (motion)
        {
            case Defs.BATTLE_MOTION.slash:
                se = ClipContainer.SE.attack_sword;
                break;
            case Defs.BATTLE_MOTION.buff:
                se = ClipContainer.SE.buff;
                break;
            case Defs.BATTLE_MOTION.debuff:
                se = ClipContainer.SE.debuff;
                break;
            case Defs.BATTLE_MOTION.fire:
            case Defs.BATTLE_MOTION.curse:
                se = ClipContainer.SE.fire;
                break;
            case Defs.BATTLE_MOTION.ice:
                se = ClipContainer.SE.ice;
                break;
            case Defs.BATTLE_MOTION.thunder:
                se = ClipContainer.SE.thunder;
                break;
            case Defs.BATTLE_MOTION.heal:
                se = ClipContainer.SE.heal;
                break;
            case Defs.BATTLE_MOTION.blow:
                se = ClipContainer.SE.blow;
                break;
            default:
                se = ClipContainer.SE.attack_sword;
                Debug.Log("SE not defined");
                break;
        }
        PlaySE(se);
    }


    //BGMの再生音量更新
    public static void UpdateBGMVolume()
    {
        // Stored settings are ints scaled by 0.1, so 10 gives a config level of 1.0 and 7 gives
        // 0.7.
        int v = GameEnvironment.GetValue(GameEnvironment.EnvID.volumeBGM);
        for (int i = 0; i < channelsBGM; i++)
        {
            instance.audiosBGM[i].GetComponent<AudioVolumeChannel>().SetVolume(AudioVolumeChannel.VolumeChannel.config, 0.1f * v);
        }
    }

    //SEの再生音量更新
    public static void UpdateSEVolume()
    {
        int v = GameEnvironment.GetValue(GameEnvironment.EnvID.volumeSE);
        for (int i = 0; i < channelsSE; i++)
        {
            instance.audiosSE[i].GetComponent<AudioVolumeChannel>().SetVolume(AudioVolumeChannel.VolumeChannel.config, 0.1f * v);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
