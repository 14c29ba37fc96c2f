/*
 * Shows a message in the console text for two seconds. Each call overwrites the text, and a
 * counter of running timers clears it only when the last timer ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class gjConsole : MonoBehaviour
{
    public static gjConsole instance;

    int visible;
    public Text consoleTxt;

	void Start ()
    {
        instance = this;
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void AddToQueue(string message)
    {
        consoleTxt.text = message;
        StartCoroutine(InvisibleTimer());
    }

    IEnumerator InvisibleTimer()
    {
        visible++;
        yield return new WaitForSeconds(2.0f);
        visible--;
        if (visible == 0)
        {
            consoleTxt.text = string.Empty;
        }
    }
}
