using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the interface's clips by name through its AudioSource.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundController : MonoBehaviour
{
    public static SoundController Instance;
    public List<AudioClip> clips;

    /// <summary>
    /// Raised once a clip started by startCoro has ended.
    /// </summary>
    public event System.Action EndSndStarter;

    void Awake()
    {
        Instance = this;
    }

    public void Play(string name)
    {
        AudioSource src = GetComponent<AudioSource>();
        src.Stop();
        src.clip = clips.Find(c => c.name == name);
        src.Play();
    }

    public void startCoro(string name)
    {
        StartCoroutine(coroPlay(name));
    }

    IEnumerator coroPlay(string name)
    {
        Play(name);
        while (GetComponent<AudioSource>().isPlaying)
            yield return null;
        if (EndSndStarter != null)
            EndSndStarter();
    }
}
