/*
 * Holds the room most recently entered by either character; gjRoom sets it.
 */
using UnityEngine;

public class gjGame : MonoBehaviour
{
    public static gjRoom currentRoom;
}
