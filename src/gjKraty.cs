/*
 * The exit that Timmy unlocks once the key icon is shown. It hides the rest of the scene, shows
 * the end screen for three seconds, then the credits for three more, and reloads the scene.
 */
using UnityEngine;
using System.Collections;

public class gjKraty : gjUsableObject
{
    bool used;
    public GameObject Icon;
    public GameObject endgameScreen;
    public GameObject credits;
    public GameObject rest;

    public override void Interact(Characters c)
    {
        if (c == Characters.Timmy)
        {
            // The key check is Icon.activeSelf; gjKlucz turns that icon on.
            if (Icon.activeSelf)
            {
                rest.SetActive(false);
                endgameScreen.SetActive(true);
                StartCoroutine(WaitAndReset());
            }
            else
                gjConsole.instance.AddToQueue("I need a key to open this.");
        }
        else
            gjConsole.instance.AddToQueue("Timmy knows how to unlock this.");
    }

    IEnumerator WaitAndReset()
    {
        yield return new WaitForSeconds(3.0f);
        endgameScreen.SetActive(false);
        credits.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        Application.LoadLevel(Application.loadedLevel);
    }
}
