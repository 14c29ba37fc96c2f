/*
 * A room trigger. When a character enters, this room is stored on that character and as
 * gjGame.currentRoom, and the main camera moves to camPoint's local pose.
 */
using UnityEngine;

public class gjRoom : MonoBehaviour
{
    public RoomType myType;
    public Transform camPoint;
    public Vector3 additionalRotation;

    public Light mainLamp;
    public Light[] additionalLights;

    public GameObject myMonsters;

    void OnTriggerEnter(Collider c)
    {
        gjCharacter character = c.gameObject.GetComponent<gjCharacter>();
        if (character != null)
        {
            gjGame.currentRoom = this;
            Camera.main.transform.rotation = camPoint.localRotation;
            Camera.main.transform.position = camPoint.localPosition;
            character.myRoom = this;
        }
    }
}
