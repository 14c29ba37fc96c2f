/*
 * A small mirror that Timmy picks up. It is reparented to his hand with a fixed local pose and
 * doubled scale, and this trigger is destroyed. gjDuzeLustro then finds it as the hand's child.
 */
using UnityEngine;

public class gjLusterko : gjUsableObject
{
    bool used;
    public GameObject lusterko;
    public override void Interact(Characters c)
    {
        if (c == Characters.Timmy)
        {
            lusterko.transform.parent = gjPlayer.instance.Timmy.hand;
            lusterko.transform.localPosition = new Vector3(-0.47557f, 5.074e-07f, -0.072787f);
            lusterko.transform.localScale = Vector3.one * 2;
            lusterko.transform.localEulerAngles = new Vector3(340.0f, 0.0f, 270.0f);
            Destroy(this.gameObject);
        }
        else
            gjConsole.instance.AddToQueue("I can't carry big objects!");
    }
}
