/*
 * A door only Teddy opens, and only once. He walks to targetPos, then the parent swings to local
 * yaw 240 at 0.3 degrees per fixed update. After that Teddy gets control back and this trigger is
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class gjDrzwiSypialnia : gjUsableObject
{
    bool used;
    public Vector3 targetPos;
    public override void Interact(Characters c)
    {
        if (c == Characters.Teddy)
        {
            if (used)
                return;

            // used is set before the coroutine starts, so presses during the animation do nothing.
            used = true;
            StartCoroutine(Anim());
        }
    }

    IEnumerator Anim()
    {
        gjCharacter teddy = gjPlayer.instance.Teddy;
        teddy.overloadAnim = true;
        teddy.GetComponent<Rigidbody>().isKinematic = true;
        teddy.anims.SetInteger("state", 1);
        while (Vector3.Distance(teddy.transform.position, targetPos) > 0.1f)
        {
            teddy.transform.position = Vector3.MoveTowards(teddy.transform.position, targetPos, 0.02f);
            yield return new WaitForFixedUpdate();
        }

        teddy.anims.SetInteger("state", 0);
        Vector3 targetRot = new Vector3(0, 240, 0);
        // From a yaw of 0, steps of 0.3 take about 800 fixed updates to reach 240.
        while (Vector3.Distance(transform.parent.localEulerAngles, targetRot) > 0.1f)
        {
            transform.parent.localEulerAngles = Vector3.MoveTowards(transform.parent.localEulerAngles, targetRot, 0.3f);
            yield return new WaitForFixedUpdate();
        }
        teddy.overloadAnim = false;
        teddy.GetComponent<Rigidbody>().isKinematic = false;
        Destroy(this.gameObject);
    }
}
