/*
 * Tests drive the game frame by frame through Engine and check what each object in the level does
 * when a character uses it. xUnit builds a new instance for each test, so the constructor
 * redirects console output into a fresh writer, loads the level and passes the start menu. Helpers
 * move a character, switch control with Tab, put a character in an object's trigger and press E.
 * Tests then assert on positions, animator parameters, which named objects are active, and the
 * console text. Test parallelization is disabled because Console.SetOut and Engine are shared by
 * all tests.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays each job of the game in the example's level, with keys and frames, past the start menu.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Collects everything the game writes to the console, such as "sound ..." lines and character
    /// replies, so tests can search it with Contains.
    /// </summary>
    StringWriter output = new StringWriter();

    public JobTests()
    {
        // Console.SetOut is process-wide, which is one reason the tests must not run in parallel.
        System.Console.SetOut(output);
        Engine.Load(Level.Build);
        // Enter, 25 frames and Enter again get through the menu: the Rules panel appears on the
        // 25th frame after the first Enter, and the second Enter hides it and frees both
        // characters.
        Engine.Hold(KeyCode.Return, 1);
        Engine.Step(25);
        Engine.Hold(KeyCode.Return, 1);
    }

    /// <summary>
    /// Both properties read gjPlayer.instance on every call, so after a level reload they return
    /// the new characters, while a local copy keeps the old one.
    /// </summary>
    static gjCharacter Timmy { get { return gjPlayer.instance.Timmy; } }
    static gjCharacter Teddy { get { return gjPlayer.instance.Teddy; } }

    static void Control(gjCharacter c)
    {
        // Tab toggles between the two characters, so it is pressed only when c is not already
        // controlled; a second call for the same character does nothing.
        if (gjPlayer.instance.currChar != c)
            Engine.Hold(KeyCode.Tab, 1);
    }

    static void Place(gjCharacter c, float x, float z)
    {
        // The height is forced to 0, and one frame is stepped so the game registers the move
        // before anything else happens.
        c.transform.position = new Vector3(x, 0, z);
        Engine.Step(1);
    }

    /// <summary>
    /// Places the character at (x, 0, -4) and holds the key for 10 frames; returns how far it
    /// went along x.
    /// </summary>
    static float Walked(gjCharacter c, float x, KeyCode key)
    {
        Place(c, x, -4);
        Engine.Hold(key, 10);
        // The change along x is signed, so a move toward smaller x gives a negative result; for
        // example, Walked(Timmy, 33, KeyCode.S) returns 0.5 in the dark room.
        return c.transform.position.x - x;
    }

    /// <summary>
    /// Puts the character, made the controlled one, in the trigger of the named object.
    /// </summary>
    static T Near<T>(string name, gjCharacter c) where T : gjUsableObject
    {
        Control(c);
        // The usable component is on the first child of the named object. GameObject.Find returns
        // null for an unknown or inactive name, so the .transform access then throws.
        T usable = GameObject.Find(name).transform.GetChild(0).GetComponent<T>();
        // The character is placed at the trigger's x and z with y at 0, inside the trigger.
        Place(c, usable.transform.position.x, usable.transform.position.z);
        return usable;
    }

    static T BothNear<T>(string name) where T : gjUsableObject
    {
        // Teddy is placed first and Timmy last, so Timmy ends up as the controlled character,
        // ready to press E.
        Near<T>(name, Teddy);
        return Near<T>(name, Timmy);
    }

    static void Use()
    {
        Engine.Hold(KeyCode.E, 1);
    }

    static void At(Vector3 expected, Transform t, float within = 0.001f)
    {
        // The check passes at distance <= within, with 0.001 by default. The message names the
        // transform and its actual position.
        Assert.True(Vector3.Distance(expected, t.position) <= within, t.name + " is at " + t.position);
    }

    static bool Shown(string name)
    {
        // GameObject.Find matches only active objects, so this means an object with that name is
        // active, not merely that it exists.
        return GameObject.Find(name) != null;
    }

    [Fact]
    public void StartMenuFreezesBothUntilEnterIsPressedTwice()
    {
        // The level is reloaded without passing the menu, so W must leave Timmy at his start
        // point.
        Engine.Load(Level.Build);
        Engine.Hold(KeyCode.W, 5);
        At(new Vector3(1, 0, -4.3f), Timmy.transform);
        Engine.Hold(KeyCode.Return, 1);
        // After 24 frames the menu is still up; the next frame, the 25th, replaces it with the
        // rules.
        Engine.Step(24);
        Assert.True(Shown("Menu") && !Shown("Rules"));
        Engine.Step(1);
        Assert.True(!Shown("Menu") && Shown("Rules"));
        Assert.True(Timmy.overloadAnim && Teddy.overloadAnim);
        Engine.Hold(KeyCode.Return, 1);
        Assert.False(Shown("Rules"));
        Assert.Contains("sound whisper", output.ToString());
        Assert.False(Timmy.overloadAnim || Teddy.overloadAnim);
    }

    [Fact]
    public void WasdWalkTheControlledCharacterAsSeenFromTheCamera()
    {
        // Holding W for 10 frames moves Timmy 0.5 along +x, and holding A moves him 0.5 along +z.
        // The directions follow the screen, not the world axes.
        Engine.Hold(KeyCode.W, 10);
        At(new Vector3(1.5f, 0, -4.3f), Timmy.transform);
        Assert.Equal(2, Timmy.anims.GetInteger("state"));
        Engine.Hold(KeyCode.A, 10);
        At(new Vector3(1.5f, 0, -3.8f), Timmy.transform);
        Engine.Hold(KeyCode.S, 10);
        Assert.Equal(1, Timmy.anims.GetInteger("state"));
        Engine.Hold(KeyCode.D, 10);
        At(new Vector3(1, 0, -4.3f), Timmy.transform);
        Engine.Step(1);
        Assert.Equal(0, Timmy.anims.GetInteger("state"));
        // Teddy is not controlled, so he stays at his start point while Timmy walks.
        At(new Vector3(1, 0, -3.7f), Teddy.transform);
    }

    [Fact]
    public void InARoomSeenFromTheOtherSideTheKeysKeepTheirScreenDirections()
    {
        Control(Teddy);
        // In the room at x 34, W moves Teddy 0.5 toward -x, the opposite of the first room. The
        // last argument of Assert.Equal is the number of decimal places compared.
        Assert.Equal(-0.5f, Walked(Teddy, 34, KeyCode.W), 3);
        Engine.Hold(KeyCode.A, 10);
        At(new Vector3(33.5f, 0, -4.5f), Teddy.transform);
    }

    [Fact]
    public void InADarkRoomTimmyStepsOnlyWhereAnActiveLightReaches()
    {
        // At x 33 an additional light reaches the floor and Timmy moves 0.5. At 36 he stays still
        // and logs the shadow message.
        Assert.Equal(0.5f, Walked(Timmy, 33, KeyCode.S), 3);
        Assert.Equal(0, Walked(Timmy, 36, KeyCode.S), 3);
        Assert.Contains("Shadow - not going!", output.ToString());
        // With that light off, x 33 is dark too; switching on the main lamp then lights x 36.
        Timmy.myRoom.additionalLights[0].gameObject.SetActive(false);
        Assert.Equal(0, Walked(Timmy, 33, KeyCode.S), 3);
        Timmy.myRoom.mainLamp.gameObject.SetActive(true);
        Assert.Equal(0.5f, Walked(Timmy, 36, KeyCode.S), 3);
        Timmy.myRoom.mainLamp.gameObject.SetActive(false);
        // Teddy walks at x 36 with the lamp off, so only Timmy is stopped by darkness.
        Control(Teddy);
        Assert.Equal(0.5f, Walked(Teddy, 36, KeyCode.S), 3);
    }

    [Fact]
    public void TabSwapsControlSpritesAndCamera()
    {
        Place(Teddy, 20, -4);
        Engine.Hold(KeyCode.Tab, 1);
        Assert.Equal(Teddy, gjPlayer.instance.currChar);
        // These are the sprite scales asserted once Teddy is controlled; after switching back,
        // Timmy's sprite is 0.2.
        Assert.Equal(0.3f, gjPlayer.instance.timmySpr.localScale.x);
        Assert.Equal(0.2f, gjPlayer.instance.teddySpr.localScale.x);
        Engine.Hold(KeyCode.W, 10);
        At(new Vector3(20.5f, 0, -4), Teddy.transform);
        Engine.Hold(KeyCode.Tab, 1);
        Assert.Equal(Timmy, gjPlayer.instance.currChar);
        Assert.Equal(0.2f, gjPlayer.instance.timmySpr.localScale.x);
        // After the swap the camera sits at the camPoint of the controlled character's room.
        At(Timmy.myRoom.camPoint.position, Camera.main.transform);
    }

    [Fact]
    public void WalkingIntoARoomMakesItTheCurrentOne()
    {
        // Holding W for 158 frames walks Timmy into the parents' room, which becomes both his
        // myRoom and gjGame.currentRoom.
        Engine.Hold(KeyCode.W, 158);
        Assert.Equal(RoomType.ParentsRoom, Timmy.myRoom.myType);
        Assert.Equal(Timmy.myRoom, gjGame.currentRoom);
        At(Timmy.myRoom.camPoint.position, Camera.main.transform);
    }

    [Fact]
    public void AnObjectNearbyIsOfferedUsedWithEAndWithdrawn()
    {
        // Pressing E with nothing in range must not log an exception.
        Use();
        Assert.DoesNotContain("Exception", output.ToString());
        // Four frames of D take Timmy into the ball's trigger. The announcer shows "Ball", and
        // interactableObject is the child named "Ball use"; four frames of A clear it again.
        Engine.Hold(KeyCode.D, 4);
        Assert.Equal("Ball", gjAnnouncer.instance.objName.text);
        Assert.True(Shown("Text panel"));
        Assert.Equal("Ball use", Timmy.interactableObject.name);
        Engine.Hold(KeyCode.A, 4);
        Assert.True(Timmy.interactableObject == null);
        Engine.Step(40);
        Place(Teddy, 2, -5.5f);
        Engine.Step(60);
        Assert.True(Shown("Text panel"));
        Engine.Step(50);
        Assert.False(Shown("Text panel"));
        Near<gjLusterko>("Small mirror", Teddy);
        // E is given with W in the same call and still gets Teddy's reply.
        Engine.Hold(KeyCode.W, 1, KeyCode.E);
        Assert.Contains("I can't carry big objects!", output.ToString());
    }

    [Fact]
    public void AMessageIsClearedTwoSecondsAfterTheLast()
    {
        Near<gjBall>("Ball", Teddy);
        Use();
        // The second use comes 50 frames after the first. The message is still shown 60 frames
        // after that second use and is gone 110 frames after it, so the clearing delay counts from
        // the latest message.
        Engine.Step(50);
        Use();
        Engine.Step(60);
        Assert.Equal("Teddy can't push it, it's too heavy!", gjConsole.instance.consoleTxt.text);
        Engine.Step(50);
        Assert.Equal("", gjConsole.instance.consoleTxt.text);
    }

    [Fact]
    public void EscapeQuits()
    {
        Engine.Hold(KeyCode.Escape, 1);
        Assert.True(Engine.quit);
        Engine.Load(Level.Build);
        // Escape also quits when it is given in the same call as another key.
        Engine.Hold(KeyCode.S, 1, KeyCode.Escape);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TouchingAMonsterLosesAndReloadsTheLevel()
    {
        // The old Timmy is kept in a local because the property would return the reloaded
        // character. Unity's == null turns true once the old object is destroyed.
        gjCharacter timmy = Timmy;
        // From (6, -5.5), ten frames of W bring Timmy onto a monster.
        Place(Timmy, 6, -5.5f);
        Engine.Hold(KeyCode.W, 10);
        Assert.True(timmy.anims.GetBool("die"));
        Assert.False(Shown("Game panel"));
        // For 100 frames the lose screen shows while the old Timmy still exists; after 100 more
        // the level has reloaded and the menu is back.
        Engine.Step(100);
        Assert.True(Shown("Lose screen") && timmy != null);
        Engine.Step(100);
        Assert.True(timmy == null && Shown("Menu"));
    }

    [Fact]
    public void AMonsterGroupGetsARandomSpeedEachTimeItIsEnabled()
    {
        GameObject group = GameObject.Find("Monsters");
        float first = group.GetComponent<Animator>().speed;
        group.SetActive(false);
        group.SetActive(true);
        // Each enable draws a speed in [0.5, 1.1]. NotEqual holds only if the two draws differ.
        Assert.InRange(first, 0.5f, 1.1f);
        Assert.InRange(group.GetComponent<Animator>().speed, 0.5f, 1.1f);
        Assert.NotEqual(first, group.GetComponent<Animator>().speed);
    }

    [Fact]
    public void AnEmitterPlaysOnceAndUnknownClipsAreIgnored()
    {
        Engine.Hold(KeyCode.W, 100);
        Engine.Hold(KeyCode.S, 20);
        Engine.Hold(KeyCode.W, 20);
        soundmanager.instance.PlayClip("nothing");
        // Splitting on "sound creak" gives two pieces only when the text occurs exactly once,
        // although the emitter is walked past again.
        Assert.Equal(2, output.ToString().Split("sound creak").Length);
        // Playing an unknown clip writes no "sound" line and does not throw.
        Assert.DoesNotContain("sound nothing", output.ToString());
    }

    [Fact]
    public void TimmyPushesTheBallOnceAndTheMonstersGo()
    {
        Transform ball = GameObject.Find("Ball").transform;
        gjBall use = Near<gjBall>("Ball", Timmy);
        Use();
        Engine.Step(50);
        Use();
        // The ball must end 0.89 to 1.01 from (2, 0, -5.5), and the monsters must be gone. use ==
        // null shows the ball's usable component was destroyed, so it can be used only once.
        Engine.Step(120);
        Assert.InRange(Vector3.Distance(new Vector3(2, 0, -5.5f), ball.position), 0.89f, 1.01f);
        Assert.False(Shown("Monsters"));
        Assert.Contains("sound switch", output.ToString());
        Assert.True(use == null && !Timmy.overloadAnim);
    }

    [Fact]
    public void TimmySlidesTheBoxAndTeddyClimbsItWithBothNear()
    {
        gjCorridorBox box = Near<gjCorridorBox>("Box", Timmy);
        Use();
        // The first use slides the box to x 22, and the second moves it back to x 20.
        At(new Vector3(22, 0, -2.5f), box.transform);
        Use();
        At(new Vector3(20, 0, -2.5f), box.transform);
        // Teddy is placed at the box's current position, and using it parents him to the box at
        // height 1.2.
        Near<gjCorridorBox>("Box", Teddy);
        Use();
        Assert.Equal(box.transform, Teddy.transform.parent);
        At(new Vector3(20, 1.2f, -2.5f), Teddy.transform);
    }

    [Fact]
    public void TeddyDrawsTheCurtain()
    {
        Animator curtain = GameObject.Find("Curtain").GetComponent<Animator>();
        gjCurtain use = Near<gjCurtain>("Curtain", Teddy);
        Use();
        // After 80 frames Teddy is back at startPos within 0.1, facing yaw 270.
        Engine.Step(80);
        At(use.startPos, Teddy.transform, 0.1f);
        Assert.Equal(270, Teddy.transform.localEulerAngles.y, 3);
        Assert.True(curtain.GetBool("switch") && use == null && !Teddy.overloadAnim);
    }

    [Fact]
    public void TeddyOpensTheBedroomDoor()
    {
        Transform door = GameObject.Find("Bedroom door").transform;
        gjDrzwiSypialnia use = Near<gjDrzwiSypialnia>("Bedroom door", Teddy);
        Use();
        // Opening the door takes up to 900 frames; Teddy ends at targetPos and the door at yaw
        // 240.
        Engine.Step(900);
        At(use.targetPos, Teddy.transform, 0.1f);
        Assert.Equal(240, door.localEulerAngles.y, 1);
        Assert.True(use == null && !Teddy.overloadAnim);
    }

    [Fact]
    public void TimmyWithTheSmallMirrorDrivesTheMonstersOffForAWhile()
    {
        // Timmy must hold the small mirror before the big mirror does anything.
        Near<gjLusterko>("Small mirror", Timmy);
        Use();
        gjDuzeLustro mirror = Near<gjDuzeLustro>("Big mirror", Timmy);
        Light held = Timmy.hand.GetChild(0).GetChild(0).GetComponent<Light>();
        Light big = mirror.transform.GetChild(0).GetComponent<Light>();
        Use();
        Engine.Step(60);
        // 60 frames after the use, both lights are on and the monsters are hidden. 300 frames
        // later the lights are off and the monsters are back.
        Assert.True(held.enabled && big.enabled && !Shown("Monsters 2"));
        Engine.Step(300);
        Assert.False(held.enabled || big.enabled || Timmy.overloadAnim);
        Assert.True(Shown("Monsters 2"));
    }

    [Fact]
    public void TheBathroomSwitchLightsTheRoomForAWhile()
    {
        gjHighSwitch use = BothNear<gjHighSwitch>("Bathroom switch");
        GameObject lamp = use.myRoom.mainLamp.gameObject;
        Use();
        // After the first use and 100 frames, Teddy is parented to Timmy's mountPoint. The second
        // use lights the lamp and releases him.
        Engine.Step(100);
        Assert.Equal(Timmy.mountPoint, Teddy.transform.parent);
        Use();
        Engine.Step(80);
        Assert.True(lamp.activeSelf && !Shown("Monsters 3") && !Timmy.overloadAnim);
        Assert.Null(Teddy.transform.parent);
        // 820 frames later the lamp is off and the monsters are back. The switch still works: one
        // use and 140 frames light it again.
        Engine.Step(820);
        Assert.True(!lamp.activeSelf && Shown("Monsters 3"));
        At(new Vector3(19, 0, -4.5f), Timmy.transform);
        BothNear<gjHighSwitch>("Bathroom switch");
        Use();
        Engine.Step(140);
        Assert.True(lamp.activeSelf);
    }

    [Fact]
    public void TeddyTakesTheKeyOnce()
    {
        gjKlucz use = Near<gjKlucz>("Key", Teddy);
        Use();
        // Taking the key hides it, shows its icon and destroys the usable component.
        Assert.True(!Shown("Key") && Shown("Key icon") && use == null);
    }

    [Fact]
    public void TimmyWithTheKeyOpensTheGrate()
    {
        Near<gjKlucz>("Key", Teddy);
        Use();
        gjCharacter timmy = Timmy;
        Near<gjKraty>("Grate", Timmy);
        Use();
        // Opening the grate shows the end screen at once. After 150 frames the credits show, and
        // after 150 more the level reloads.
        Assert.True(Shown("End screen") && !Shown("Game panel"));
        Engine.Step(150);
        Assert.True(!Shown("End screen") && Shown("Credits"));
        Engine.Step(150);
        Assert.True(timmy == null && Shown("Menu"));
    }

    [Fact]
    public void TeddyMovesTheLockedDoor()
    {
        Transform door = GameObject.Find("Locked door").transform;
        Near<gjLockedDoor>("Locked door", Teddy);
        Use();
        // The locked door moves in the same frame as the use: it goes to (-1, 2, -3) at yaw 45.
        At(new Vector3(-1, 2, -3), door);
        Assert.Equal(45, door.localEulerAngles.y, 3);
    }

    [Fact]
    public void TimmyTakesTheSmallMirrorIntoHisHand()
    {
        Transform mirror = GameObject.Find("Small mirror").transform;
        Near<gjLusterko>("Small mirror", Timmy);
        Use();
        Assert.Equal(Timmy.hand, mirror.parent);
    }

    [Fact]
    public void TimmyTakesTheMirrorFromTheBox()
    {
        Near<gjMirrorBox>("Mirror box", Timmy);
        Use();
        Assert.True(!Shown("Mirror") && gjPlayer.instance.mirrorPickedUp);
    }

    [Fact]
    public void TimmyLiftsTeddyIntoTheVent()
    {
        // Teddy enters the vent trigger and is then moved away to x 23, so Timmy's next uses
        // happen without Teddy in range.
        Near<gjWentylacja>("Vent", Teddy);
        Place(Teddy, 23, -4);
        Near<gjWentylacja>("Vent", Timmy);
        Use();
        Near<gjWentylacja>("Vent", Teddy);
        Place(Teddy, 23, -4);
        Control(Timmy);
        Use();
        // A use without Teddy must not leave Timmy stuck in overloadAnim.
        Assert.False(Timmy.overloadAnim);
        gjWentylacja vent = BothNear<gjWentylacja>("Vent");
        Use();
        Engine.Step(120);
        // With both in range, one use and 120 frames put Teddy 0.2 above target. He is unparented
        // and both characters are free again.
        At(vent.target + Vector3.up * 0.2f, Teddy.transform);
        Assert.True(Teddy.transform.parent == null && !Teddy.overloadAnim && !Timmy.overloadAnim);
    }

    [Fact]
    public void TeddyClimbsTheVentShaft()
    {
        gjWentylacja2 shaft = Near<gjWentylacja2>("Vent shaft", Teddy);
        Use();
        // Teddy's climb animation is running 35 frames after the use; after 80 more frames he is
        // at endPos.
        Engine.Step(35);
        Assert.True(Teddy.anims.GetBool("climb"));
        Engine.Step(80);
        At(shaft.endPos, Teddy.transform);
    }

    [Theory]
    [InlineData("Ball", Characters.Teddy, "Teddy can't push it, it's too heavy!")]
    [InlineData("Box", Characters.Teddy, "Warning: It's too high, I cannot climb it!")]
    [InlineData("Big mirror", Characters.Timmy, "If only I had a small mirror...")]
    [InlineData("Big mirror", Characters.Teddy, "Only Timmy can do something here!")]
    [InlineData("Switch", Characters.Timmy, "I need to lift Teddy!")]
    [InlineData("Switch", Characters.Teddy, "I can't reach it on my own!")]
    [InlineData("Grate", Characters.Timmy, "I need a key to open this.")]
    [InlineData("Grate", Characters.Teddy, "Timmy knows how to unlock this.")]
    [InlineData("Small mirror", Characters.Teddy, "I can't carry big objects!")]
    [InlineData("Mirror box", Characters.Teddy, "Warning: I can't reach it!")]
    [InlineData("Vent", Characters.Timmy, "Where's Teddy when I need him?")]
    [InlineData("Vent", Characters.Teddy, "I need Timmy to lift me up!")]
    public void AWrongUseIsAnswered(string name, Characters who, string answer)
    {
        // Asking for the base type gjUsableObject finds whichever subclass the object has. Each
        // case checks only that the reply appears somewhere in the output.
        Near<gjUsableObject>(name, who == Characters.Timmy ? Timmy : Teddy);
        Use();
        Assert.Contains(answer, output.ToString());
    }

    [Theory]
    [InlineData("Bedroom door")]
    [InlineData("Key")]
    [InlineData("Locked door")]
    [InlineData("Vent shaft")]
    public void TimmyCannotUseTeddysObjects(string name)
    {
        Transform thing = GameObject.Find(name).transform;
        Vector3 teddy = Teddy.transform.position;
        // Timmy starts as the controlled character, so Near sends no Tab and Teddy stays where he
        // was.
        gjUsableObject use = Near<gjUsableObject>(name, Timmy);
        Use();
        Engine.Step(100);
        // After 100 frames the component still exists, the object is still active and unrotated,
        // and it still sits at ground level under its trigger's x and z.
        Assert.True(use != null && Shown(name));
        Assert.Equal(0, thing.localEulerAngles.y, 3);
        At(new Vector3(use.transform.position.x, 0, use.transform.position.z), thing);
        At(teddy, Teddy.transform);
    }
}
