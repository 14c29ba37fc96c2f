/*
 * When Teddy interacts, a coroutine walks him to startPos, fires the climb trigger and waits 1.5
 * seconds. It then places him at endPos; Timmy's interaction does nothing.
 */
using UnityEngine;
using System.Collections;

public class gjWentylacja2 : gjUsableObject {
    public Vector3 startPos;
    public Vector3 endPos;

    public override void Interact(Characters c)
    {
        if(c == Characters.Teddy)
        {
            StartCoroutine(Anim());
        }
    }

    IEnumerator Anim()
    {
        gjCharacter teddy = gjPlayer.instance.Teddy;
        teddy.overloadAnim = true;
        // A kinematic body keeps physics from opposing the scripted moves until it is cleared at
        // the end.
        teddy.rigidbody.isKinematic = true;

        while (Vector3.Distance(teddy.transform.position, startPos) > 0.1f)
        {
            teddy.transform.position = Vector3.MoveTowards(teddy.transform.position, startPos, 0.02f);
            yield return new WaitForFixedUpdate();
        }
        teddy.transform.localEulerAngles = Vector3.zero;
        teddy.anims.SetTrigger("climb");
        yield return new WaitForSeconds(1.5f);
        teddy.anims.SetInteger("state", 0);
        // The jump to endPos happens after the wait.
        teddy.transform.position = endPos;

        teddy.overloadAnim = false;
        teddy.rigidbody.isKinematic = false;
    }
}
