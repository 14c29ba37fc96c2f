/*
 * A large mirror that Timmy uses while holding something in his hand. He walks to startPos, turns
 * to yaw 330 and plays the mirror trigger. Then the held item's light and the mirror's own light
 * come on, and the monsters are hidden for six seconds before everything is restored.
 */
using UnityEngine;
using System.Collections;

public class gjDuzeLustro : gjUsableObject
{
    public Vector3 startPos;
    public GameObject Monsters;

    public override void Interact(Characters c)
    {
        if (c == Characters.Timmy)
        {
            // Any child of hand passes this check. The sequence then expects that child to have a
            // child of its own carrying a Light component.
            if (gjPlayer.instance.Timmy.hand.childCount > 0 && gjPlayer.instance.Timmy.hand.GetChild(0) != null)
                StartCoroutine(Anim());
            else
                gjConsole.instance.AddToQueue("If only I had a small mirror...");
        }
        else
            gjConsole.instance.AddToQueue("Only Timmy can do something here!");
    }

    IEnumerator Anim()
    {
        gjCharacter timmy = gjPlayer.instance.Timmy;
        timmy.overloadAnim = true;
        timmy.GetComponent<Rigidbody>().isKinematic = true;
        timmy.anims.SetInteger("state", 1);
        while (Vector3.Distance(timmy.transform.position, startPos) > 0.1f)
        {
            timmy.transform.position = Vector3.MoveTowards(timmy.transform.position, startPos, 0.02f);
            yield return new WaitForFixedUpdate();
        }

        timmy.transform.localEulerAngles = new Vector3(0, 330, 0);
        timmy.anims.SetTrigger("mirror");
        // The short waits stagger the hand light, the mirror light and the monster removal by 0.2
        // and 0.1 seconds.
        yield return new WaitForSeconds(0.2f);
        gjPlayer.instance.Timmy.hand.GetChild(0).GetChild(0).GetComponent<Light>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        transform.GetChild(0).light.enabled = true;
        yield return new WaitForSeconds(0.1f);

        Monsters.SetActive(false);
        yield return new WaitForSeconds(6.0f);

        gjPlayer.instance.Timmy.hand.GetChild(0).GetChild(0).GetComponent<Light>().enabled = false;
        transform.GetChild(0).light.enabled = false;
        timmy.anims.SetInteger("state", 0);
        Monsters.SetActive(true);
        timmy.overloadAnim = false;
        timmy.GetComponent<Rigidbody>().isKinematic = false;
    }
}
