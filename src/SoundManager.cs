/*
 * Plays sounds by SoundId, using the enum's numeric value as the index into clips, so clips must
 * follow enum order. An id whose name starts with Music replaces and loops the background track.
 * Any other id plays once on the effect source, and an empty slot plays nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Enums;

/// <summary>
/// 声音管理：Music 开头的是背景音乐（循环），其余是音效。
/// </summary>
public class SoundManager : MonoSingleton<SoundManager>
{
    [Header("背景音乐")]
    public AudioSource bgSource;
    [Header("音效")]
    public AudioSource effectSource;
    [Header("音频，按 SoundId 顺序")]
    public List<AudioClip> clips;

    //可随机的背景音乐
    private static readonly SoundId[] musics = { SoundId.MusicPoint, SoundId.MusicWar, SoundId.MusicMerge, SoundId.MusicGoal_1, SoundId.MusicGoal_2, SoundId.MusicGoal_3 };

    public void Play(SoundId id, bool loop = false)
    {
        AudioClip clip = clips[(int)id];
        if (clip == null)
        {
            return;
        }
        if (id.ToString().StartsWith("Music"))
        {
            bgSource.clip = clip;
            bgSource.loop = true;
            bgSource.Play();
        }
        else
        {
            effectSource.PlayOneShot(clip);
        }
    }

    //暂停背景音乐
    public void PauseBG()
    {
        bgSource.Pause();
    }

    //恢复背景音乐
    public void RecoveryBG()
    {
        bgSource.UnPause();
    }

    //随机播放一首背景音乐
    public void RangeBg()
    {
        // The integer Random.Range excludes its upper bound, so indices 0 to 5 give all six tracks
        // an equal chance.
        Play(musics[Random.Range(0, musics.Length)]);
    }
}
