/*
 * When Timmy interacts, hides the lusterko object and sets gjPlayer.mirrorPickedUp. Any other
 * character only gets a logged warning.
 */
using UnityEngine;

public class gjMirrorBox : gjUsableObject
{
    public GameObject lusterko;

    public override void Interact(Characters c)
    {
        if (c == Characters.Timmy)
        {
            lusterko.SetActive(false);
            gjPlayer.instance.mirrorPickedUp = true;
        }
        else
            Debug.LogWarning("I can't reach it!");
    }
}
