using UnityEngine;
using MyFramework;

/// <summary>
/// Background music. Site sends Bgm 1 (on) or 0 (off); while off nothing plays.
/// </summary>
public class MusicManager : MonoSingleton<MusicManager>, IMsgReceiver
{
    private AudioSource music;
    private AudioSource musicEx;
    private bool musicOn = true;

    void Awake()
    {
        instance = this;
        music = gameObject.AddComponent<AudioSource>();
        musicEx = gameObject.AddComponent<AudioSource>();
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.Bgm, Bgm);
    }

    protected override void OnDestroy()
    {
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.Bgm, Bgm);
        base.OnDestroy();
    }

    private void Bgm(params object[] paramList)
    {
        musicOn = (int)paramList[0] == 1;
        if (!musicOn)
        {
            music.Stop();
            musicEx.Stop();
        }
    }

    /// <summary>
    /// Plays clip as the music; the same clip already playing is left alone unless restart is set.
    /// </summary>
    public void PlayMusic(AudioClip clip, bool loop, bool restart)
    {
        Play(music, clip, loop, restart);
    }

    /// <summary>
    /// Plays clip on the second source, beside the music.
    /// </summary>
    public void PlayMusicEx(AudioClip clip, bool loop, bool restart)
    {
        Play(musicEx, clip, loop, restart);
    }

    public void StopMusic()
    {
        music.Stop();
    }

    private void Play(AudioSource source, AudioClip clip, bool loop, bool restart)
    {
        if (!musicOn || (!restart && source.isPlaying && source.clip == clip))
        {
            return;
        }
        source.clip = clip;
        source.loop = loop;
        source.Play();
    }
}
