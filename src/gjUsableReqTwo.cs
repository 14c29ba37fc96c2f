using UnityEngine;

/// <summary>
/// Tracks up to two characters in the trigger. A set while the first slot is full goes to the
/// second slot, and a read falls back to the second.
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
            // Clearing while the first slot is full clears only the second slot, so the first slot
            // stays set until it is empty.
            if (base.myInteracter != null)
            {
                mySecondInteracter = value;
            }
            else
                base.myInteracter = value;
        }
    }
}
