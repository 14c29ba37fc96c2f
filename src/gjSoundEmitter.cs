/*
 * Plays the named sound through soundmanager the first time an object tagged character enters the
 * trigger; later entries are ignored.
 */
using UnityEngine;

public class gjSoundEmitter : MonoBehaviour
{
    bool played;
    public string sound;

    void Start()
    {
        played = false;
    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        Debug.LogError(col.tag);
        if (col.tag == "character" && !played)
        {
            soundmanager.instance.PlayClip(sound);
            played = true;
        }
    }
}
