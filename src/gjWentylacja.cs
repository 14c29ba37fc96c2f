/*
 * Runs a lift sequence when Timmy interacts and both interacters are set. Other cases only queue a
 * console message. The coroutine makes both bodies kinematic and slides Timmy to pos1 and Teddy to
 * pos2. It then parents Teddy to Timmy's mount point and drops him at target.
 */
using UnityEngine;
using System.Collections;

public class gjWentylacja : gjUsableReqTwo
{
    public Vector3 target;
    public Vector3 pos1;
    public Vector3 pos2;
    bool used = false;
    public int rot;

    public override void Interact(Characters c)
    {
        if (c == Characters.Timmy)
        {
            // Both interacter slots must be non-null, or the lift is refused.
            if (myInteracter != null && mySecondInteracter != null)
            {
                StartCoroutine(Anim());
            }
            else
            {
                gjConsole.instance.AddToQueue("Where's Teddy when I need him?");
            }
        }
        else
        {
            gjConsole.instance.AddToQueue("I need Timmy to lift me up!");
        }
    }

    IEnumerator Anim()
    {
        gjCharacter timmy = gjPlayer.instance.Timmy;
        gjCharacter teddy = gjPlayer.instance.Teddy;
        // Scripted moves run with physics disabled, and both flags are restored only at the end.
        timmy.overloadAnim = true;
        teddy.overloadAnim = true;
        timmy.rigidbody.isKinematic = true;
        teddy.rigidbody.isKinematic = true;
        timmy.anims.SetInteger("state", 1);
        teddy.anims.SetInteger("state", 1);
        
        // Loops until both are within 0.1 of their spots, moving each up to 0.02 per physics step.
        // A start 1 unit away takes 45 steps.
        while(Vector3.Distance(timmy.transform.position, pos1) > 0.1f || Vector3.Distance(teddy.transform.position, pos2) > 0.1f)
        {
            timmy.transform.position = Vector3.MoveTowards(timmy.transform.position, pos1, 0.02f);
            teddy.transform.position = Vector3.MoveTowards(teddy.transform.position, pos2, 0.02f);
            yield return new WaitForFixedUpdate();
        }
        teddy.anims.SetInteger("state", 0);
        timmy.transform.localEulerAngles = new Vector3(0.0f, rot,0.0f);
        timmy.anims.SetInteger("state", 4);
        yield return new WaitForSeconds(0.5f);
        // Teddy goes 0.3 below the mount point and is parented so he follows Timmy for half a
        // second.
        teddy.transform.position = timmy.mountPoint.position + Vector3.down * 0.3f;
        teddy.transform.parent = timmy.mountPoint;
        yield return new WaitForSeconds(0.5f);
        teddy.transform.localEulerAngles = Vector3.zero;
        // Teddy is unparented after being placed 0.2 above target.
        teddy.transform.position = target + Vector3.up * 0.2f;
        teddy.transform.parent = null;
        yield return new WaitForSeconds(0.1f);
        timmy.anims.SetInteger("state", 5);
        teddy.anims.SetInteger("state", 0);

        timmy.overloadAnim = false;
        teddy.overloadAnim = false;
        timmy.rigidbody.isKinematic = false;
        teddy.rigidbody.isKinematic = false;


        used = true;
    }
}
