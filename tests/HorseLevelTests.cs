/*
 * Drives the full dungeon scene through Dungeon: Alpha4 starts the custom horse level and C mounts
 * or dismounts. Tests check positions, camera, HUD and the static flags MountHorse.isMounted,
 * HorseControl.canMount and ArrowKeyMovement.controlsOn. The helpers below are reused in each
 * test: StartLevel reaches the level's start, and PlaceHorse moves the horse directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The horse level of the start program's scene.</summary>
public class HorseLevelTests
{
    /// <summary>
    /// Each access looks the objects up again, so a property never holds a reference left over from
    /// an earlier scene.
    /// </summary>
    static GameObject Horse => GameObject.Find("Horse");
    static MountHorse Mount => Dungeon.Player.GetComponent<MountHorse>();
    static HorseControl Control => Horse.GetComponent<HorseControl>();

    static void StartLevel(bool mounted)
    {
        Dungeon.Load();
        Dungeon.Press(KeyCode.Alpha4);
        if (mounted) Dungeon.Press(KeyCode.C);
    }

    // Puts the ridden horse somewhere without riding there.
    static void PlaceHorse(float x, float y)
    {
        Horse.transform.position = new Vector3(x, y, 0);
        // One frame lets the new position take effect before the caller's next input or assertion.
        Engine.Frame();
    }

    [Fact]
    public void Alpha4StartsTheLevelAndTheMenuButtonEndsIt()
    {
        Dungeon.Load();
        Dungeon.Press(KeyCode.Alpha4);
        // The level starts the player at (3, 80) and the camera at (7.5, 83.5). Ending the level
        // restores the dungeon start at (39.5, 3) and leaves the horse at (4, 82).
        Assert.Equal(new Vector3(3, 80, 0), Dungeon.Player.transform.position);
        Assert.Equal(new Vector3(7.5f, 83.5f, -10), Dungeon.Camera);
        Assert.All(new[] { "CarrotCanvas", "MountHorseCanvas", "HorseTimeSlider" }, name => Assert.NotNull(GameObject.Find(name)));

        Program.Run("click EndCustomLevelButton");
        Assert.Equal(new Vector3(39.5f, 3, 0), Dungeon.Player.transform.position);
        Assert.Equal(new Vector3(39.5f, 6.5f, -10), Dungeon.Camera);
        Assert.Equal(new Vector3(4, 82, 0), Horse.transform.position);
        Assert.All(new[] { "CarrotCanvas", "MountHorseCanvas", "HorseTimeSlider" }, name => Assert.Null(GameObject.Find(name)));
    }

    [Fact]
    public void AfterTheLevelEndsTheHorseStaysBehindAndAlpha4StartsItAgain()
    {
        StartLevel(false);
        Dungeon.PickUp("Carrot");
        Program.Run("click EndCustomLevelButton");
        // Even after a carrot is picked up, the horse no longer follows once the level has ended,
        // and C does not mount it.
        Dungeon.Hold(KeyCode.RightArrow, 10);
        Assert.Equal(new Vector3(4, 82, 0), Horse.transform.position);
        Dungeon.Press(KeyCode.C);
        Assert.False(MountHorse.isMounted);

        Dungeon.Press(KeyCode.Alpha4);
        Assert.Equal(new Vector3(3, 80, 0), Dungeon.Player.transform.position);
    }

    [Fact]
    public void WithCarrotsTheHorseWalksBesideThePlayer()
    {
        StartLevel(false);
        // With no carrots the horse stays put. After one pickup, the HUD shows 1 and the horse
        // keeps the offset (-0.75, -0.25) from the player.
        Dungeon.Hold(KeyCode.RightArrow, 10);
        Assert.Equal(new Vector3(4, 82, 0), Horse.transform.position);

        Dungeon.PickUp("Carrot");
        Assert.Equal("1", Dungeon.Hud("CarrotText"));
        Dungeon.Hold(KeyCode.RightArrow, 10);
        Assert.Equal(Dungeon.Player.transform.position + new Vector3(-0.75f, -0.25f, 0), Horse.transform.position);
    }

    [Fact]
    public void CMountsAndDismountsAndTheHudSwapsItsPrompts()
    {
        StartLevel(true);
        Assert.True(MountHorse.isMounted);
        Assert.False(Mount.SecondaryWeaponUI.activeSelf || Mount.mountUI.activeSelf);
        Assert.True(Mount.FeedCarrotUI.activeSelf && Mount.dismountUI.activeSelf);

        Dungeon.Hold(KeyCode.RightArrow, 30);
        // Mounted, 30 frames of RightArrow take the horse from x 4 to between 6.5 and 7.2, with
        // the rider held at the horse's position plus (-0.1, 0.5).
        Assert.InRange(Horse.transform.position.x, 6.5f, 7.2f);
        Assert.Equal(Horse.transform.position + new Vector3(-0.1f, 0.5f, 0), Dungeon.Player.transform.position);

        Dungeon.Press(KeyCode.C);
        Assert.False(MountHorse.isMounted);
        Assert.True(Mount.SecondaryWeaponUI.activeSelf && Mount.mountUI.activeSelf);
        Assert.False(Mount.FeedCarrotUI.activeSelf || Mount.dismountUI.activeSelf);
        Assert.True(Dungeon.Player.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void CDoesNothingFarFromTheHorse()
    {
        StartLevel(false);
        // (10, 82) is 6 units from the horse at (4, 82), so C is ignored there.
        Dungeon.Place(10, 82);
        Dungeon.Press(KeyCode.C);
        Assert.False(MountHorse.isMounted);
    }

    [Fact]
    public void TheRideTimerRunsWhileMovingCarrotsFeedItAndAtZeroTheHorseThrowsThePlayer()
    {
        StartLevel(false);
        Dungeon.PickUp("Carrot");
        Dungeon.Press(KeyCode.C);
        Slider slider = Control.HorseTimeSlider;
        Assert.True(slider.gameObject.activeSelf);
        Dungeon.Wait(60);
        // Standing still for 60 frames leaves the timer at 5, so it runs only while moving. Then
        // 30 frames of movement take it to about 4.5.
        Assert.Equal(5f, slider.value, 2);
        Dungeon.Hold(KeyCode.DownArrow, 30);
        Assert.InRange(slider.value, 4.4f, 4.6f);

        Dungeon.Press(KeyCode.Z);
        Assert.Equal("0", Dungeon.Hud("CarrotText"));
        // Z spends the one carrot and adds about 2 to the timer: 4.5 becomes 6.5.
        Assert.InRange(slider.value, 6.4f, 6.6f);

        Control.rideTimer = 0.1f;
        Dungeon.Hold(KeyCode.DownArrow, 10);
        Assert.False(MountHorse.isMounted);
        // At zero the rider is thrown, becomes invincible and is refused remounting at once. After
        // 300 frames, C mounts again.
        Assert.True(Dungeon.Player.GetComponent<HitStun>().isInvincible);
        Assert.StartsWith("horse_mad_", Horse.GetComponent<SpriteRenderer>().sprite.name);
        Dungeon.Press(KeyCode.C);
        Assert.False(MountHorse.isMounted);

        Dungeon.Wait(300);
        Dungeon.Press(KeyCode.C);
        Assert.True(MountHorse.isMounted);
    }

    [Fact]
    public void RidingThroughADoorSwitchesRoomsWithTheCamera()
    {
        StartLevel(true);
        Dungeon.Hold(KeyCode.RightArrow, 35);
        Dungeon.Hold(KeyCode.DownArrow, 60);
        Dungeon.Wait(100);
        // The camera moves from y 83.5 to 72.5, and both horse and rider end up in Room Custom 3
        // with controls turned back on.
        Assert.Equal(new Vector3(7.5f, 72.5f, -10), Dungeon.Camera);
        Assert.Equal("Room Custom 3", Dungeon.Room(Horse));
        Assert.Equal("Room Custom 3", Dungeon.Room(Dungeon.Player));
        Assert.True(ArrowKeyMovement.controlsOn);
    }

    [Fact]
    public void TheRiddenHorseJumpsObstaclesAlongItsWay()
    {
        StartLevel(true);
        PlaceHorse(20, 71);
        Dungeon.Hold(KeyCode.RightArrow, 20);
        Dungeon.Wait(40);
        // Starting at x 20, the horse clears the obstacle and lands near x 23 with its collider
        // enabled again. Walking the same route on foot, the player stays below x 21.2.
        Assert.InRange(Horse.transform.position.x, 22.9f, 23.3f);
        Assert.True(Horse.GetComponent<BoxCollider>().enabled);

        PlaceHorse(27, 70);
        Dungeon.Hold(KeyCode.UpArrow, 25);
        Dungeon.Wait(40);
        Assert.InRange(Horse.transform.position.y, 73.9f, 74.3f);

        Dungeon.Press(KeyCode.C);
        Dungeon.Place(20, 71);
        Dungeon.Hold(KeyCode.RightArrow, 40);
        Assert.True(Dungeon.Player.transform.position.x < 21.2f);
    }

    [Fact]
    public void TheHorseKillsGelsAndStalfosOrBladeTrapsThrowTheRider()
    {
        StartLevel(true);
        GameObject gel = Dungeon.InRoom("Gel", "Room Custom 3").Single();
        // Starting 2 units left of the gel and riding into it kills it without unseating the
        // rider. Riding from (40, 73) does unseat the rider, and canMount is then false.
        PlaceHorse(gel.transform.position.x - 2, gel.transform.position.y);
        Dungeon.Hold(KeyCode.RightArrow, 20);
        Assert.True(gel == null);
        Assert.True(MountHorse.isMounted);

        PlaceHorse(40, 73);
        Dungeon.Hold(KeyCode.RightArrow, 20);
        Assert.False(MountHorse.isMounted);
        Assert.False(HorseControl.canMount);
    }

    [Fact]
    public void AGelTheHorseKillsOpensTheDoorsItsRoomShut()
    {
        StartLevel(false);
        Dungeon.Hold(KeyCode.RightArrow, 68);
        Dungeon.Hold(KeyCode.DownArrow, 60);
        Dungeon.Wait(160);
        GameObject[] doors = Dungeon.InRoom("Door", "Room Custom 3");
        // Reaching Room Custom 3 on foot shuts its doors. Putting the horse on the room's one gel
        // reopens them within one frame.
        Assert.All(doors, door => Assert.False(door.GetComponent<BoxCollider>().isTrigger));

        Dungeon.Press(KeyCode.C);
        GameObject gel = Dungeon.InRoom("Gel", "Room Custom 3").Single();
        PlaceHorse(gel.transform.position.x, gel.transform.position.y);
        Dungeon.Wait(1);
        Assert.All(doors, door => Assert.True(door.GetComponent<BoxCollider>().isTrigger));
    }

    [Fact]
    public void WallsHoldTheLevelsEnemiesLeftMoving()
    {
        StartLevel(false);
        GameObject gel = Dungeon.InRoom("Gel", "Room Custom 3").Single();
        GameObject stalfos = Dungeon.InRoom("Stalfos", "Room Custom 5").Single();
        // Into Custom 3, then Custom 5, then back up to Custom 1.
        foreach (Vector3 at in new[] { new Vector3(7.5f, 72, 0), new Vector3(39.5f, 72, 0), new Vector3(3, 80, 0) })
        {
            Dungeon.Place(at.x, at.y);
            // After each move the player's UpdateEnemyMovement is called. After 600 more frames,
            // each enemy is still in its own room.
            Dungeon.Player.GetComponent<Player>().UpdateEnemyMovement();
            Dungeon.Wait(30);
        }
        Dungeon.Wait(600);
        Assert.Equal("Room Custom 3", Dungeon.Room(gel));
        Assert.Equal("Room Custom 5", Dungeon.Room(stalfos));
    }

    [Fact]
    public void TheSwitchesOpenTheGateLockTheDoorAndOpenItForGood()
    {
        StartLevel(true);
        GameObject door = GameObject.Find("ButtonDoor");
        GameObject gate = GameObject.Find("Gate");
        PlaceHorse(-2, 71);
        Dungeon.Hold(KeyCode.LeftArrow, 30);
        // Riding left from (-2, 71) locks ButtonDoor on the Default layer. Moving the horse to
        // (-11, 69) opens the gate, and Button2 pressed on foot gives the door its open sprite and
        // the Doorway layer two frames later.
        Assert.Equal("door_right_locked", door.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Default", LayerMask.LayerToName(door.layer));

        PlaceHorse(-11, 69);
        Assert.False(gate.GetComponent<BoxCollider>().enabled);
        Assert.Equal("gate_open", gate.GetComponent<SpriteRenderer>().sprite.name);

        Dungeon.Press(KeyCode.C);
        Dungeon.Hold(KeyCode.UpArrow, 60);
        Assert.True(GameObject.Find("Button2").GetComponent<Button>().is_pressed);
        Dungeon.Wait(2);
        Assert.Equal("door_right_open", door.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Doorway", LayerMask.LayerToName(door.layer));
    }

    [Fact]
    public void SteppingOnTheEndSwitchSpawnsItsItemsInALineAndCelebrates()
    {
        StartLevel(false);
        Dungeon.Place(7.5f, 60);
        float[] item_heights = Dungeon.InRoom("", "Room Custom 6").Where(p => p.CompareTag("Pickup")).Select(p => p.transform.position.y).OrderBy(y => y).ToArray();
        // Standing on the end switch spawns the room's pickups 1.5 apart, from y 57 to 61.5. The
        // player then celebrates and returns to the link_down_0 sprite.
        Assert.Equal(new[] { 57f, 58.5f, 60f, 61.5f }, item_heights);
        Assert.Equal("switch_down", GameObject.Find("EndButton").GetComponent<SpriteRenderer>().sprite.name);

        Dungeon.Wait(35);
        Assert.StartsWith("link_celebrate_", Dungeon.Player.GetComponent<SpriteRenderer>().sprite.name);
        Dungeon.Wait(150);
        Assert.Equal("link_down_0", Dungeon.Player.GetComponent<SpriteRenderer>().sprite.name);
    }
}
