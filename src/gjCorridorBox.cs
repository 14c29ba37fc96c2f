/*
 * A box that Timmy slides back and forth and that Teddy can climb onto when a second character is
 * registered in its trigger.
 */
using UnityEngine;

public class gjCorridorBox : gjUsableReqTwo
{
    /// <summary>
    /// Offset for the next slide. Its sign flips after each use, so the box alternates +2 and -2
    /// along local x and returns to its start.
    /// </summary>
    int moved = 2;

    public override void Interact(Characters c)
    {
        if (c == Characters.Timmy)
        {
            print("Timmy used!");
            // While Teddy is parented, both interaction slots and both characters' interactable
            // targets are cleared before the slide.
            if (gjPlayer.instance.Teddy.transform.parent != null)
            {
                mySecondInteracter = null;
                myInteracter = null;
                gjPlayer.instance.Timmy.interactableObject = null;
                gjPlayer.instance.Teddy.interactableObject = null;
            }
            transform.parent.localPosition += Vector3.right * moved;
            moved *= -1;
        }
        else
        {
            if (mySecondInteracter != null)
            {
                gjPlayer.instance.Teddy.gameObject.transform.position = gameObject.transform.position + Vector3.up * 1.2f;
                gjPlayer.instance.Teddy.gameObject.transform.parent = gameObject.transform;
            }
            else
                Debug.LogWarning("It's too high, I cannot climb it!");
        }
    }
}
