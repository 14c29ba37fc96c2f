/*
 * A key that only Teddy picks up. It hides the Key object, shows the Icon that gjKraty later
 * checks, and destroys this trigger.
 */
using UnityEngine;

public class gjKlucz : gjUsableObject
{
    bool used;
    public GameObject Key;
    public GameObject Icon;
    public override void Interact(Characters c)
    {
        if (c == Characters.Teddy)
        {
            if (used)
                return;

            Key.SetActive(false);
            Icon.SetActive(true);
            used = true;
            Destroy(this.gameObject);
        }
    }
}
