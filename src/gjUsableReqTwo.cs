using UnityEngine;

/// <summary>
/// Tracks up to two characters in the trigger. A set while the first slot is full goes to the
/// second slot, a clear empties the first slot and moves the second up, and a read falls back to
/// the second.
/// </summary>
public class gjUsableReqTwo : gjUsableObject
{
    protected gjCharacter mySecondInteracter;

    protected override gjCharacter myInteracter
    {
        get
        {
            if (base.myInteracter == null)
                return mySecondInteracter;

            return base.myInteracter;
        }
        set
        {
            if (value == null)
            {
                base.myInteracter = mySecondInteracter;
                mySecondInteracter = null;
            }
            else if (base.myInteracter != null)
            {
                mySecondInteracter = value;
            }
            else
                base.myInteracter = value;
        }
    }

    /// <summary>
    /// The character in the second slot leaving empties that slot; the base class clears the first.
    /// </summary>
    protected override void OnTriggerExit(Collider c)
    {
        if (mySecondInteracter == c.gameObject.GetComponent<gjCharacter>())
            mySecondInteracter = null;
        base.OnTriggerExit(c);
    }
}
