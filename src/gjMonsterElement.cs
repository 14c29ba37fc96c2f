/*
 * Any collision with an object tagged character ends the game through gjAnnouncer.Loose for that
 * character.
 */
using UnityEngine;

public class gjMonsterElement : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    void OnCollisionEnter(Collision col)
    {
        if(col.collider.tag == "character")
        {
            gjAnnouncer.instance.Loose(col.gameObject.GetComponent<gjCharacter>());
        }
    }
}
