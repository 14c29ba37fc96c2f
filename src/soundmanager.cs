/*
 * Indexes each clip in ss by name at Start. It plays a requested clip on one AudioSource,
 * replacing its current clip.
 */
using UnityEngine;
using System.Collections.Generic;

public class soundmanager : MonoBehaviour {

    Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();
    AudioSource source;
    public static soundmanager instance;

    public List<AudioClip> ss = new List<AudioClip>();

    void Start()
    {
        instance = this;
        source = GetComponent<AudioSource>();
        foreach(AudioClip clip in ss)
        {
            // Add throws if two clips share a name.
            sounds.Add(clip.name, clip);
        }
    }

    public void PlayClip(string clipName)
    {
        // Unknown names are silently ignored.
        if (sounds.ContainsKey(clipName))
        {
            source.clip = sounds[clipName];
            source.Play();
        }
    }
	
}
