/*
 * Plays sounds by id, making one AudioSource per id on its first play. The clip loads from
 * Resources at Sound/<id name>, and ids whose names start with Bgm loop. Later plays reuse that
 * source, and nothing plays while the sound setting is off.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 每个声音一个 AudioSource，声音是 Sound/id；Bgm 循环；关了声音就不播
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;
    Dictionary<SoundIds, AudioSource> sources = new Dictionary<SoundIds, AudioSource>();

    void Awake()
    {
        Instance = this;
    }

    public void PlaySound(SoundIds id)
    {
        if (!LocalDataManager.isSound())
        {
            // Returning here means no source is created, so StopSound for that id then does
            // nothing.
            return;
        }
        AudioSource source;
        if (!sources.TryGetValue(id, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = Resources.Load<AudioClip>("Sound/" + id);
            source.loop = id.ToString().StartsWith("Bgm");
            sources[id] = source;
        }
        source.Play();
    }

    public void StopSound(SoundIds id)
    {
        AudioSource source;
        if (sources.TryGetValue(id, out source))
        {
            source.Stop();
        }
    }
}
