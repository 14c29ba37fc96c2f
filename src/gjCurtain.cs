/*
 * Any character's interaction walks Teddy to startPos and turns him to yaw 270. After a quarter
 * second it fires the switch trigger on the parent's Animator. Teddy then gets control back and
 * this trigger is destroyed.
 */
using UnityEngine;
using System.Collections;

public class gjCurtain : gjUsableObject {
    public Vector3 startPos;

    public override void Interact(Characters c)
    {
        StartCoroutine(Anim());
    }

    IEnumerator Anim()
    {
        gjCharacter teddy = gjPlayer.instance.Teddy;
        teddy.overloadAnim = true;
        // Kinematic, so physics does not fight the script while it sets Teddy's transform
        // directly.
        teddy.GetComponent<Rigidbody>().isKinematic = true;
        teddy.anims.SetInteger("state", 1);
        while (Vector3.Distance(teddy.transform.position, startPos) > 0.1f)
        {
            teddy.transform.position = Vector3.MoveTowards(teddy.transform.position, startPos, 0.02f);
            yield return new WaitForFixedUpdate();
        }

        teddy.transform.localEulerAngles = new Vector3(0, 270, 0);
        teddy.anims.SetInteger("state", 3);
        yield return new WaitForSeconds(0.25f);
        transform.parent.GetComponent<Animator>().SetTrigger("switch");
        teddy.GetComponent<Rigidbody>().isKinematic = false;
        teddy.overloadAnim = false;
        Destroy(gameObject);
    }
}
