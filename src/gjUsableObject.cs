/*
 * Base class for interactable props. Entering the trigger shows the parent's name through
 * gjAnnouncer, makes this the current character's interactable object and records who entered.
 * Leaving clears both. Interact does nothing here and is overridden by each prop.
 */
using UnityEngine;

public class gjUsableObject : MonoBehaviour
{
    public gjRoom myRoom;

    protected virtual gjCharacter myInteracter { get; set; }

    void OnTriggerEnter(Collider c)
    {
        if (c.tag != "character")
            return;

        gjAnnouncer.instance.AddToQueue(transform.parent.name);
        // The target is assigned to whichever character is currently controlled, which may not be
        // the one that entered.
        gjPlayer.instance.currChar.interactableObject = this;
        myInteracter = c.gameObject.GetComponent<gjCharacter>();
    }

    protected virtual void OnTriggerExit(Collider c)
    {
        if (c.tag != "character")
            return;

        if(gjPlayer.instance.currChar.interactableObject == this)
            gjPlayer.instance.currChar.interactableObject = null;

        gjCharacter character = c.gameObject.GetComponent<gjCharacter>();
        if (myInteracter == character)
            myInteracter = null;
    }

    public virtual void Interact(Characters c)
    {

    }
}
