/*
 * Reads keyboard input and drives the controlled character. Update handles E to interact with that
 * character's current object, Escape to quit and Tab to switch characters. FixedUpdate turns WASD
 * into x and y in -1..1 and calls Move every physics step. With no key held, that call sets the
 * idle state.
 */
using UnityEngine;

public class gjPlayer : MonoBehaviour
{
    [HideInInspector]
    public gjCharacter currChar;

    public gjCharacter Timmy;
    public gjCharacter Teddy;

    int x, y;

    public static gjPlayer instance;

    public bool mirrorPickedUp;

    public RectTransform timmySpr;
    public RectTransform teddySpr;

    void OnEnable()
    {
        instance = this;
    }

    void Start()
    {
        currChar = Timmy;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            if (currChar.interactableObject != null)
                currChar.interactableObject.Interact(currChar.myType);
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
        if(Input.GetKeyDown(KeyCode.Tab))
            SwitchControll();
    }
    void FixedUpdate()
    {
        x = y = 0;
        // When both keys of a pair are held, A wins over D and W wins over S.
        if (Input.GetKey(KeyCode.A))
        {
            x = 1;
        }
        else if (Input.GetKey(KeyCode.D))
        {
            x = -1;
        }

        if (Input.GetKey(KeyCode.W))
        {
            y = -1;
        }
        else if (Input.GetKey(KeyCode.S))
        {
            y = 1;
        }
        currChar.Move(x, y);
    }

    void SwitchControll()
    {
        if (currChar.myType == Characters.Timmy)
        {
            currChar = Teddy;
            timmySpr.localScale = new Vector3(0.3f, 0.3f, 0.2f);
            teddySpr.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        }
        else
        {
            currChar = Timmy;
            teddySpr.localScale = new Vector3(0.3f, 0.3f, 0.2f);
            timmySpr.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        }

        // The camera jumps to the new character's room view using camPoint's local position and
        // rotation, the same way gjRoom does on entry.
        Camera.main.transform.position = currChar.myRoom.camPoint.transform.localPosition;
        Camera.main.transform.rotation = currChar.myRoom.camPoint.transform.localRotation;
    }
}
