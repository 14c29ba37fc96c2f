/*
 * A high switch that needs two characters registered in its trigger and Timmy to press it. Both
 * walk to pos1 and pos2, Timmy lifts Teddy on his mountPoint, and the room's main lamp object is
 * switched on. Without lazienka, the switch then destroys itself. With lazienka set, the room's
 * monsters are also hidden. About 16 seconds later the lamp flickers and goes off, the monsters
 * return, Timmy is moved if he is still in the bathroom, and the switch becomes usable again.
 */
using UnityEngine;
using System.Collections;

public class gjHighSwitch : gjUsableReqTwo
{
    public Vector3 pos1;
    public Vector3 pos2;

    bool used;

    public int rot;
    public bool lazienka;

    public override void Interact(Characters c)
    {
        if (c == Characters.Timmy)
        {
            // The getter falls back to the second slot, so both being non-null means two
            // characters are registered in the trigger.
            if (myInteracter != null && mySecondInteracter != null)
            {
                if (used)
                    return;

                used = true;
                StartCoroutine(Anim());
            }
            else
                gjConsole.instance.AddToQueue("I need to lift Teddy!");
        }
        else
            gjConsole.instance.AddToQueue("I can't reach it on my own!");
    }

    IEnumerator Anim()
    {
        gjCharacter timmy = gjPlayer.instance.Timmy;
        gjCharacter teddy = gjPlayer.instance.Teddy;
        timmy.overloadAnim = true;
        teddy.overloadAnim = true;
        timmy.GetComponent<Rigidbody>().isKinematic = true;
        teddy.GetComponent<Rigidbody>().isKinematic = true;

        timmy.anims.SetInteger("state", 1);
        teddy.anims.SetInteger("state", 1);
        // The loop keeps running while either character is farther than 0.1 from its target.
        // MoveTowards leaves a character that has already arrived in place.
        while (Vector3.Distance(timmy.transform.position, pos1) > 0.1f ||
            Vector3.Distance(teddy.transform.position, pos2) > 0.1f)
        {
            timmy.transform.position = Vector3.MoveTowards(timmy.transform.position, pos1, 0.02f);
            teddy.transform.position = Vector3.MoveTowards(teddy.transform.position, pos2, 0.02f);
            yield return new WaitForFixedUpdate();
        }

        teddy.anims.SetInteger("state", 0);
        timmy.transform.localEulerAngles = new Vector3(0, rot, 0);
        timmy.anims.SetInteger("state", 4);
        yield return new WaitForSeconds(0.5f);
        // Teddy is placed 0.3 below the mount point and parented to it, so he follows Timmy's lift
        // animation.
        teddy.transform.position = timmy.mountPoint.position + Vector3.down * 0.3f;
        teddy.transform.parent = timmy.mountPoint;
        yield return new WaitForSeconds(0.5f);
        teddy.transform.localEulerAngles = Vector3.zero;
        teddy.anims.SetInteger("state", 3);
        yield return new WaitForSeconds(0.5f);
        // Activating mainLamp lets Timmy move freely in this room, as gjCharacter.Move allows.
        myRoom.mainLamp.gameObject.SetActive(true);

        if (lazienka)
            myRoom.myMonsters.SetActive(false);

        timmy.anims.SetInteger("state", 5);
        yield return new WaitForSeconds(0.5f);
        // Once unparented, both characters are snapped to fixed spots: Teddy at pos2 facing rot,
        // and Timmy 0.3 to the left of pos1 in local space.
        teddy.transform.parent = null;
        timmy.anims.SetInteger("state", 0);
        teddy.anims.SetInteger("state", 0);

        teddy.transform.position = pos2;
        teddy.transform.localEulerAngles = new Vector3(0, rot, 0);
        timmy.transform.localPosition = pos1 + Vector3.left * 0.3f;

        timmy.overloadAnim = false;
        teddy.overloadAnim = false;
        timmy.GetComponent<Rigidbody>().isKinematic = false;
        teddy.GetComponent<Rigidbody>().isKinematic = false;

        if (lazienka)
        {
            // After a 13-second wait, the flicker adds 0.2+1.0+0.3+0.8+0.2+0.7 = 3.2 seconds
            // before the lamp object goes off.
            yield return new WaitForSeconds(13.0f);
            myRoom.mainLamp.light.enabled = false;
            yield return new WaitForSeconds(0.2f);
            myRoom.mainLamp.light.enabled = true;
            yield return new WaitForSeconds(1.0f);
            myRoom.mainLamp.light.enabled = false;
            yield return new WaitForSeconds(0.3f);
            myRoom.mainLamp.light.enabled = true;
            yield return new WaitForSeconds(0.8f);
            myRoom.mainLamp.light.enabled = false;
            yield return new WaitForSeconds(0.2f);
            myRoom.mainLamp.light.enabled = true;
            yield return new WaitForSeconds(0.7f);

            myRoom.mainLamp.gameObject.SetActive(false);
            // The Light component is re-enabled while its object is inactive, so the lamp shines
            // again the next time the switch activates it.
            myRoom.mainLamp.light.enabled = true;
            myRoom.myMonsters.SetActive(true);
            if(gjPlayer.instance.Timmy.myRoom.myType == RoomType.Bathroom)
                gjPlayer.instance.Timmy.transform.position = new Vector3(19.0f, 0.0f, -4.5f);
            // Clearing used lets the whole sequence run again on the next press.
            used = false;
        }
        else
            Destroy(this.gameObject);
    }
}
