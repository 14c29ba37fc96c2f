/*
 * Moves the controlled character 0.05 per call and registers the static reference for its type.
 * Move picks the forward or backward animation state and faces the character by the room's
 * additionalRotation, which is flipped when the room camera's yaw is under 180. It then decides
 * whether the step is allowed. Teddy, or anyone in a room whose main lamp object is active, can
 * always step. Otherwise the step needs a spot lit by at least one of the room's active
 * additionalLights.
 */
using UnityEngine;

public class gjCharacter : MonoBehaviour
{
    public Characters myType;
    public Animator anims;
    public gjUsableObject interactableObject;
    public bool overloadAnim = false;
    public Transform mountPoint;
    public Transform hand;

    public gjRoom myRoom;
    public Transform myPos;

    public static gjCharacter teddy;
    public static gjCharacter timmy;

	void Start ()
    {
        anims = GetComponent<Animator>();
        if (myType == Characters.Teddy)
            teddy = this;
        else if (myType == Characters.Timmy)
            timmy = this;
	}

    public void Move(int x, int y)
    {
        // overloadAnim hands control to scripted sequences that set position and animation
        // themselves, so input is ignored while it is set.
        if (overloadAnim)
            return;

        if (x == 0 && y == 0)
        {
            anims.SetInteger("state", 0);
            return;
        }

        if(y < 0)
            anims.SetInteger("state", 2);
        else
            anims.SetInteger("state", 1);

        // side is -1 when the camPoint yaw is below 180. Multiplying the whole Euler vector
        // negates every axis, so (0,180,0) becomes (0,-180,0).
        int side = 1;
        if (myRoom.camPoint.rotation.eulerAngles.y < 180)
            side = -1;

        if (x < 0)
        {
            transform.localEulerAngles = myRoom.additionalRotation;
        }
        else
        {
            transform.localEulerAngles = Vector3.up * 180 + myRoom.additionalRotation;
        }
        transform.localEulerAngles *= side;

        // probe is a point 0.05 from myPos, used only for the light test below.
        Vector3 probe;
        if(x < 0)
            probe = myPos.position + transform.right * x * 0.05f;
        else
            probe = myPos.position + transform.right * x * -1.0f * 0.05f;
        probe += transform.forward * y * -1.0f * 0.05f;

        bool canStep = false;
        if (myRoom.mainLamp.gameObject.activeSelf || myType == Characters.Teddy)
            canStep = true;
        else
        {
            foreach(Light l in myRoom.additionalLights)
            {
                if(l.gameObject.activeSelf)
                {
                    float dist = Vector3.Distance(probe, l.transform.position);
                    // A ray is cast from the light toward the probe. Any non-trigger hit closer to
                    // the light than the probe shadows it, unless the hit object is named podloga,
                    // Teddy or Timmy. One unblocked light is enough to allow the step.
                    RaycastHit[] hits = Physics.RaycastAll(l.transform.position, probe - l.transform.position, 50);
                    canStep = true;
                    foreach (RaycastHit hit in hits)
                    {
                        if (hit.collider.gameObject.name != "podloga" &&
                            !hit.collider.isTrigger &&
                            hit.collider.gameObject.name != "Teddy" &&
                            hit.collider.gameObject.name != "Timmy" &&
                            Vector3.Distance(hit.point, l.transform.position) < dist)
                        {
                            canStep = false;
                            break;
                        }
                    }
                    if (canStep)
                        break;
                }
            }
        }

        if (canStep)
        {
            if (x < 0)
            {
                transform.position += transform.right * x * 0.05f;
                transform.position += transform.forward * y * 0.05f;
            }
            else
            {
                transform.position += transform.right * x * -1.0f * 0.05f;
                transform.position += transform.forward * y * -1.0f * 0.05f;
            }
            // Taking a step detaches Teddy from any parent, such as the corridor box he was placed
            // on.
            if(myType == Characters.Teddy)
                transform.parent = null;
        }
        else
            Debug.LogError("Shadow - not going!");
    }
}
