/*
 * When Teddy interacts, the door is set to a fixed world pose: yaw 45 at (-1, 2, -3).
 */
using UnityEngine;

public class gjLockedDoor : gjUsableObject
{
    public GameObject door;

    public override void Interact(Characters c)
    {
        if (c == Characters.Teddy)
        {
            door.transform.rotation = Quaternion.Euler(0, 45, 0);
            door.transform.position = new Vector3(-1.0f, 2.0f, -3.0f);
        }
    }
}
