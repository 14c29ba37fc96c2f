/*
 * A heavy object that only Timmy can move. On his first interaction he walks to startPos, then he
 * and the object's parent are pushed together one unit along his negative right axis. After that
 * the monsters are disabled and this trigger is destroyed. Any other character gets a console
 * message instead.
 */
using UnityEngine;
using System.Collections;

public class gjBall : gjUsableObject
{
    public GameObject monsters;

    bool moved = false;

    public Vector3 startPos;

    public override void Interact(Characters c)
    {
        if (c == Characters.Timmy)
        {
            // Once set, moved is never cleared, so repeated presses while the push runs do
            // nothing.
            if (moved)
                return;

            moved = true;
            StartCoroutine(Anim());
        }
        else
            gjConsole.instance.AddToQueue("Teddy can't push it, it's too heavy!");
    }

    IEnumerator Anim()
    {
        gjCharacter timmy = gjPlayer.instance.Timmy;
        timmy.overloadAnim = true;
        timmy.anims.SetInteger("state", 1);
        // Each fixed update moves Timmy 0.02, and the loop ends as soon as he is within 0.1 of the
        // target rather than exactly on it.
        while (Vector3.Distance(timmy.transform.position, startPos) > 0.1f)
        {
            timmy.transform.position = Vector3.MoveTowards(timmy.transform.position, startPos, 0.02f);
            yield return new WaitForFixedUpdate();
        }

        timmy.anims.SetInteger("state", 3);
        // Both targets are fixed before the loop, so the object keeps its offset from Timmy. One
        // unit at 0.02 per step stops 0.1 short, which takes about 45 fixed updates.
        Vector3 endPos = timmy.transform.position + timmy.transform.right * -1.0f;
        Vector3 ballEndPos = transform.parent.position + timmy.transform.right * -1.0f;
        while (Vector3.Distance(timmy.transform.position, endPos) > 0.1f)
        {
            timmy.transform.position = Vector3.MoveTowards(timmy.transform.position, endPos, 0.02f);
            transform.parent.position = Vector3.MoveTowards(transform.parent.position, ballEndPos, 0.02f);
            yield return new WaitForFixedUpdate();
        }

        monsters.SetActive(false);
        timmy.anims.SetInteger("state", 0);
        timmy.overloadAnim = false;
        soundmanager.instance.PlayClip("switch");
        Destroy(this.gameObject);
    }
}
