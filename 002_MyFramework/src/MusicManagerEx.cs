using UnityEngine;
using MyFramework;

/// <summary>
/// Sound effects: each clip plays on a source of its own that is removed after lifeTime seconds.
/// </summary>
public class MusicManagerEx : MonoSingleton<MusicManagerEx>
{
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// With single set, a clip that is still playing is not started again.
    /// </summary>
    public void PlayMusic(AudioClip clip, float lifeTime, bool loop, bool single = false)
    {
        if (single && transform.Find(clip.name) != null)
        {
            return;
        }
        GameObject go = new GameObject(clip.name);
        go.transform.SetParent(transform);
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.loop = loop;
        source.Play();
        Destroy(go, lifeTime);
    }
}
