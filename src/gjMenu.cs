/*
 * Blocks both characters until Return is pressed. The first press waits half a second and swaps
 * the menu for the zasady panel. A further Return hides that panel, plays the whisper clip and
 * gives control back.
 */
using UnityEngine;
using System.Collections;

public class gjMenu : MonoBehaviour
{
    public GameObject menu;
    public GameObject zasady;
    bool wasClosed;

    void Start()
    {
        // Relies on gjPlayer.instance already being set; gjPlayer assigns it in OnEnable, which
        // runs before any Start.
        gjPlayer.instance.Timmy.overloadAnim = true;
        gjPlayer.instance.Teddy.overloadAnim = true;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            if (!wasClosed)
                StartCoroutine(Menu());
        }
    }

    IEnumerator Menu()
    {
        wasClosed = true;
        yield return new WaitForSeconds(0.5f);
        menu.SetActive(false);
        zasady.SetActive(true);
        // Polls once per frame, and holding Return down is enough to close the panel.
        while(!Input.GetKey(KeyCode.Return))
            yield return new WaitForEndOfFrame();

        zasady.SetActive(false);
        soundmanager.instance.PlayClip("whisper");
        gjPlayer.instance.Timmy.overloadAnim = false;
        gjPlayer.instance.Teddy.overloadAnim = false;
    }
}
