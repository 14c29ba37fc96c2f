/*
 * Shows a name on a text panel for two seconds and runs the death sequence, which reloads the
 * current scene. Loose hides the game panel, shows the lose screen two seconds later, and reloads
 * the scene after two more seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class gjAnnouncer : MonoBehaviour
{
    public static gjAnnouncer instance;

    /// <summary>
    /// Counts the running InvisibleTimer coroutines. The panel hides only when this drops back to
    /// zero, so an older timer ending never cuts a newer message short.
    /// </summary>
    int visible;
    public Text objName;
    public GameObject textPanel;
    public GameObject looseScreen;
    public GameObject gamePanel;

    void Start()
    {
        instance = this;
    }

    public void Loose(gjCharacter character)
    {
        character.overloadAnim = true;
        character.anims.SetTrigger("die");
        gamePanel.SetActive(false);
        StartCoroutine(WaitAndRestart());
    }

    // Update is called once per frame
	void Update () {
	
	}

    public void AddToQueue(string message)
    {
        objName.text = message;
        StartCoroutine(InvisibleTimer());
    }

    IEnumerator InvisibleTimer()
    {
        textPanel.SetActive(true);
        visible++;
        yield return new WaitForSeconds(2.0f);
        visible--;
        if(visible == 0)
        {
            textPanel.SetActive(false);
        }
    }

    IEnumerator WaitAndRestart()
    {
        yield return new WaitForSeconds(2.0f);
        looseScreen.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        Application.LoadLevel(Application.loadedLevel);
    }
}
