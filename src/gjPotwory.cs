/*
 * Each time the monster animator is enabled, it gets a random speed between 0.5 and 1.1.
 */
using UnityEngine;

public class gjPotwory : MonoBehaviour
{
    void OnEnable()
    {
        GetComponent<Animator>().speed = Random.Range(0.5f, 1.1f);
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
