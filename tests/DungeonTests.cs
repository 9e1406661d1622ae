/*
 * Drives the start program's dungeon scene frame by frame and checks the game through what a
 * player would see: positions, HUD texts, sprite names, enabled components and printed lines. Each
 * test begins with Dungeon.Load, which resets static state and rebuilds the scene. The test then
 * moves the player, either by placing it outright or by holding keys for a count of frames, and
 * asserts after letting frames run. Dungeon keeps no fields, and every helper finds objects afresh
 * by name or tag, so no helper holds on to a destroyed or restarted object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The start program's scene, loaded through its builder and played through the stand-in's input.</summary>
static class Dungeon
{
    /// <summary>
    /// Found anew on every use, so after a death restarts the scene this gives the new player;
    /// GameObject.Find skips destroyed and inactive objects.
    /// </summary>
    public static GameObject Player => GameObject.Find("Player");
    public static HasInventory Inventory => Player.GetComponent<HasInventory>();
    public static HasHealth Health => Player.GetComponent<HasHealth>();

    /// <summary>
    /// Statics are reset before Program.StartGame builds the scene, so state left by an earlier
    /// test does not carry over; one frame then runs before the test takes its first step.
    /// </summary>
    public static void Load()
    {
        TestScene.ResetStatics();
        Program.StartGame();
        Engine.Frame();
    }

    /// <summary>Puts the player somewhere without walking there; a frame lets the physics see it.</summary>
    public static void Place(float x, float y)
    {
        // The transform is set directly, so Physics.Step's blocking never applies and the player
        // can be put straight onto a trigger, a door or a tile.
        Player.transform.position = new Vector3(x, y, 0);
        Engine.Frame();
    }

    /// <summary>
    /// Engine.Hold with no key follows the frames to end the hold, so the key is down for exactly
    /// the given count: Hold(RightArrow, 15) is fifteen frames of walking.
    /// </summary>
    public static void Hold(KeyCode key, int frames)
    {
        Engine.Hold(key);
        Engine.Frames(frames);
        Engine.Hold();
    }

    public static void Press(params KeyCode[] keys) => Program.Press(keys);
    public static void Wait(int frames) => Engine.Frames(frames);
    /// <summary>
    /// Find gives null when no active object has that name, so a missing HUD object throws here
    /// rather than giving an empty text.
    /// </summary>
    public static string Hud(string name) => GameObject.Find(name).GetComponent<Text>().text;
    public static Vector3 Camera => GameObject.Find("Main Camera").transform.position;
    public static string Room(GameObject obj) => Utils.GetCurrentRoom(obj);

    /// <summary>
    /// Only objects with one of these seven tags are looked at. The name is matched as a prefix, so
    /// "Door" takes every door in the room and "Stalfos" every Stalfos, and the room comes from the
    /// same Utils.GetCurrentRoom that Room uses.
    /// </summary>
    public static GameObject[] InRoom(string name, string room) =>
        new[] { "Enemy", "DoorLeft", "DoorRight", "DoorUp", "DoorDown", "Untagged", "Pickup" }.SelectMany(GameObject.FindGameObjectsWithTag)
            .Where(o => o.name.StartsWith(name) && Utils.GetCurrentRoom(o) == room).ToArray();

    /// <summary>Picks up the named pickup by standing on it.</summary>
    public static void PickUp(string name)
    {
        // Find gives the first active object of that name, so two PickUp("rupee") calls take two
        // different rupees once the first is gone; a name with none left throws here.
        GameObject pickup = GameObject.Find(name);
        Place(pickup.transform.position.x, pickup.transform.position.y);
        // This frame, after the one Place runs, gives the game a further frame to act on the
        // pickup before the caller checks the HUD.
        Engine.Frame();
    }

    public static void Face(KeyCode key)
    {
        Press(key);
    }

    /// <summary>The lines the game writes while the action runs.</summary>
    public static string[] Printed(System.Action action)
    {
        // Console.Out is swapped for a StringWriter and put back in finally even if the action
        // throws; empty entries are dropped in the split, so blank printed lines do not appear in
        // the result.
        var output = new System.IO.StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        System.Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            System.Console.SetOut(console);
        }
        return output.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
    }
}

public class ProgramTests
{
    /// <summary>
    /// Bad lines print their error and run no frames: the status printed by the last command is
    /// exactly 12 frames past the count taken before the script. Comment and blank lines print
    /// nothing, so the first five lines are the five errors in script order; the unknown button's
    /// error only has to appear somewhere.
    /// </summary>
    [Fact]
    public void CommandsRunFramesAndBadLinesAreReportedWithoutStopping()
    {
        Dungeon.Load();
        int start = Time.frameCount;
        string[] lines = Dungeon.Printed(() =>
        {
            foreach (string line in new[] { "# comment", "", "jump", "press Q", "hold UpArrow+Nope 3", "wait x", "show Nope", "click Nope", "hold RightArrow 12" })
            {
                Program.Run(line);
            }
        });
        Assert.Equal(new[] { "unknown command jump", "unknown key Q", "unknown key Nope", "no frame count given", "no active object named Nope" },
            lines.Take(5));
        Assert.Contains("no button named Nope", lines);
        Assert.StartsWith($"frame {start + 12} ", lines.Last());
        Assert.Contains("player (40.23, 3.00) Room (2,0) facing right", lines.Last());
    }
}

public class DungeonWalkingTests
{
    /// <summary>
    /// The player starts at (39.5, 3, 0), as the Wallmaster test asserts, so the checks ask for
    /// more than 0.8 units of walking in 15 frames each way; the sprite name's prefix follows the
    /// last direction held.
    /// </summary>
    [Fact]
    public void ArrowKeysWalkAndTheSpriteFollowsTheFacing()
    {
        Dungeon.Load();
        Dungeon.Hold(KeyCode.RightArrow, 15);
        Assert.True(Dungeon.Player.transform.position.x > 40.3f);
        Assert.StartsWith("link_right_", Dungeon.Player.GetComponent<SpriteRenderer>().sprite.name);

        Dungeon.Hold(KeyCode.UpArrow, 15);
        Assert.True(Dungeon.Player.transform.position.y > 3.8f);
        Assert.StartsWith("link_up_", Dungeon.Player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("up", ArrowKeyMovement.current_direction);
    }

    /// <summary>
    /// Holding left from (34, 5) walks into the door to Room (1,0). Thirty frames in, controls are
    /// off and the camera is part way between 39 and 24. After 150 more frames it rests at x 23.5,
    /// the start room's 39.5 less 16, and only that room's enemies move.
    /// </summary>
    [Fact]
    public void WalkingThroughADoorPansTheCameraAndOnlyTheNewRoomsEnemiesMove()
    {
        Dungeon.Load();
        Dungeon.Place(34, 5);
        Dungeon.Hold(KeyCode.LeftArrow, 30);
        Assert.False(ArrowKeyMovement.controlsOn);
        Assert.InRange(Dungeon.Camera.x, 24f, 39f);

        Dungeon.Wait(150);
        Assert.Equal(23.5f, Dungeon.Camera.x, 2);
        Assert.Equal("Room (1,0)", Dungeon.Room(Dungeon.Player));
        Assert.True(ArrowKeyMovement.controlsOn);
        Assert.All(Dungeon.InRoom("Gel", "Room (1,0)"), gel => Assert.True(gel.GetComponent<FlyingMovement>().enabled));
        Assert.All(Dungeon.InRoom("Stalfos", "Room (3,0)"), stalfos => Assert.False(stalfos.GetComponent<HumanoidMovement>().enabled));
    }

    /// <summary>
    /// Single() also requires that room to have exactly one door object. Each Gel loses 3 health,
    /// and two frames later the door's collider is a trigger again, so it no longer blocks.
    /// </summary>
    [Fact]
    public void EnteringARoomWithEnemiesShutsItsDoorsUntilTheyAreDefeated()
    {
        Dungeon.Load();
        Dungeon.Place(34, 5);
        Dungeon.Hold(KeyCode.LeftArrow, 30);
        Dungeon.Wait(150);
        BoxCollider way_back = Dungeon.InRoom("Door", "Room (1,0)").Single().GetComponent<BoxCollider>();
        Assert.False(way_back.isTrigger);

        foreach (GameObject gel in Dungeon.InRoom("Gel", "Room (1,0)"))
        {
            gel.GetComponent<HasHealth>().AlterHealth(-3);
        }
        Dungeon.Wait(2);
        Assert.True(way_back.isTrigger);
    }

    /// <summary>
    /// From (39.5, 8.5) the player walks up into the locked door of Room (2,0); without a key, the
    /// door stays locked and the player stays below y 9.2. With one key, walking up spends it, puts
    /// the door on the Doorway layer and, after the pan, brings the player into Room (2,1). A
    /// second Key then opens the left door of Room (2,2).
    /// </summary>
    [Fact]
    public void LockedDoorsSpendAKeyToOpenAndStayShutWithout()
    {
        Dungeon.Load();
        GameObject up_left = Dungeon.InRoom("Door", "Room (2,0)").First(d => d.GetComponent<UnlockDoor>() != null);
        Dungeon.Place(39.5f, 8.5f);
        Dungeon.Hold(KeyCode.UpArrow, 30);
        Assert.True(up_left.GetComponent<UnlockDoor>().isLocked);
        Assert.True(Dungeon.Player.transform.position.y < 9.2f);

        Dungeon.PickUp("Key");
        Assert.Equal("1", Dungeon.Hud("KeyText"));
        // A locked down door has no unlock, so bumping into it keeps the key.
        TestScene.Box("Door", new Vector3(43, 1.5f, 0), tag: "DoorDown").AddComponent<UnlockDoor>().isLocked = true;
        Dungeon.Hold(KeyCode.DownArrow, 20);
        Assert.Equal("1", Dungeon.Hud("KeyText"));
        Dungeon.Place(39.5f, 8.5f);
        Dungeon.Hold(KeyCode.UpArrow, 40);
        Assert.Equal("0", Dungeon.Hud("KeyText"));
        Assert.Equal("Doorway", LayerMask.LayerToName(up_left.layer));
        Dungeon.Wait(150);
        Assert.Equal("Room (2,1)", Dungeon.Room(Dungeon.Player));

        GameObject left_door = Dungeon.InRoom("Door", "Room (2,2)").First(d => d.GetComponent<UnlockDoor>() != null);
        Dungeon.PickUp("Key");
        Dungeon.Place(34, 27);
        Dungeon.Hold(KeyCode.LeftArrow, 30);
        Assert.False(left_door.GetComponent<UnlockDoor>().isLocked);
        Assert.Equal("door_left_open", left_door.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("0", Dungeon.Hud("KeyText"));
    }

    /// <summary>
    /// Health starts at 3, so losing 1.5 and picking up a Heart gives the 2.5 shown. Two rupees
    /// give 2, and one BombPickup leaves a count of 4. Afterwards Find sees no active PickupBow.
    /// </summary>
    [Fact]
    public void PickupsFillTheInventoryAndTheHudShowsThem()
    {
        Dungeon.Load();
        Dungeon.PickUp("rupee");
        Dungeon.PickUp("rupee");
        Dungeon.PickUp("Key");
        Dungeon.PickUp("BombPickup");
        Dungeon.Health.AlterHealth(-1.5f);
        Dungeon.PickUp("Heart");
        Dungeon.PickUp("PickupBoomerang");
        Dungeon.PickUp("PickupBow");

        Assert.Equal(new[] { "2", "1", "4", "2.5" }, new[] { "RupeeText", "KeyText", "BombText", "HeartText" }.Select(Dungeon.Hud));
        Assert.True(Dungeon.Inventory.HasBoomerang && Dungeon.Inventory.HasBow);
        Assert.Null(GameObject.Find("PickupBow"));
    }
}

public class DungeonWeaponTests
{
    /// <summary>
    /// The leftmost Stalfos of Room (3,0) is hit from (50.6, 3) at 2.5 health, below full, so no
    /// beam flies. The Stalfos goes from 3 to 2, its sprite is off for the flash, and 30 frames
    /// later it has been pushed beyond x 53.5. At full health 3 the swing sends a beam, which
    /// bursts into four shards within 12 frames.
    /// </summary>
    [Fact]
    public void SwordHurtsFlashesAndPushesBackAndTheBeamBurstsAtFullHealth()
    {
        Dungeon.Load();
        GameObject stalfos = Dungeon.InRoom("Stalfos", "Room (3,0)").OrderBy(s => s.transform.position.x).First();
        Dungeon.Health.SetHealth(2.5f);
        Dungeon.Place(50.6f, 3);
        Dungeon.Face(KeyCode.RightArrow);
        Dungeon.Press(KeyCode.X);
        Assert.Equal(2f, stalfos.GetComponent<HasHealth>().getHealth());
        Assert.False(stalfos.GetComponent<SpriteRenderer>().enabled);
        Assert.Null(GameObject.Find("SwordBeam(Clone)"));
        Dungeon.Wait(30);
        Assert.True(stalfos.transform.position.x > 53.5f);

        Dungeon.Health.SetHealth(3);
        Dungeon.Place(55.5f, 7);
        Dungeon.Face(KeyCode.UpArrow);
        Dungeon.Press(KeyCode.X);
        Assert.NotNull(GameObject.Find("SwordBeam(Clone)"));
        Dungeon.Wait(12);
        Assert.Null(GameObject.Find("SwordBeam(Clone)"));
        Assert.Equal(4, new[] { "UL", "UR", "BL", "BR" }.Count(s => GameObject.Find("BeamShard" + s + "(Clone)") != null));

        // Against the locked up door the beam touches both halves and the door trigger at once, and
        // still bursts only once.
        Dungeon.Wait(30);
        // The count of exactly four below needs the earlier shards to be gone after the 30 frames
        // just waited, so all four come from this swing; the player still faces up from the
        // previous press.
        Dungeon.Place(39.5f, 9.05f);
        Dungeon.Press(KeyCode.X);
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name.StartsWith("BeamShard")));
    }

    /// <summary>
    /// Starting from the blank image, two Shift presses show the bow and then the boomerang, and
    /// only the chosen weapon's component is enabled.
    /// </summary>
    [Fact]
    public void ShiftPicksAmongHeldWeaponsAndTheDisplayerShowsIt()
    {
        Dungeon.Load();
        Dungeon.PickUp("PickupBow");
        Dungeon.PickUp("PickupBoomerang");
        Image image = GameObject.Find("AltWeaponImage").GetComponent<Image>();
        Assert.Equal("alt_blank", image.sprite.name);

        Dungeon.Press(KeyCode.LeftShift);
        Assert.Equal("alt_bow", image.sprite.name);
        Dungeon.Press(KeyCode.LeftShift);
        Assert.Equal("alt_boomerang", image.sprite.name);
        Assert.True(Dungeon.Player.GetComponent<Boomerang>().enabled);
        Assert.False(Dungeon.Player.GetComponent<Bow>().enabled);
    }

    /// <summary>
    /// One rupee pays for one arrow: the HUD drops to 0, and the arrow hits the leftmost Stalfos of
    /// Room (3,0) within 20 frames, taking it from 3 to 2. With no rupees a press makes no arrow.
    /// Of two later rupees only one is spent, leaving 1.
    /// </summary>
    [Fact]
    public void BowShootsAnArrowForARupeeThatHurtsAnEnemy()
    {
        Dungeon.Load();
        Dungeon.PickUp("rupee");
        Dungeon.PickUp("PickupBow");
        Dungeon.Press(KeyCode.LeftShift);
        GameObject stalfos = Dungeon.InRoom("Stalfos", "Room (3,0)").OrderBy(s => s.transform.position.x).First();
        Dungeon.Place(49.5f, 3);
        Dungeon.Face(KeyCode.RightArrow);

        Dungeon.Press(KeyCode.Z);
        Assert.Equal("0", Dungeon.Hud("RupeeText"));
        Assert.NotNull(GameObject.Find("Arrow(Clone)"));
        Dungeon.Wait(20);
        Assert.Null(GameObject.Find("Arrow(Clone)"));
        Assert.Equal(2f, stalfos.GetComponent<HasHealth>().getHealth());

        Dungeon.Wait(20);
        Dungeon.Press(KeyCode.Z);
        Assert.Null(GameObject.Find("Arrow(Clone)"));

        // A press while the arrow still flies shoots nothing and costs nothing.
        Dungeon.PickUp("rupee");
        Dungeon.PickUp("rupee");
        Dungeon.Press(KeyCode.Z);
        Dungeon.Wait(20);
        Dungeon.Press(KeyCode.Z);
        Assert.Equal("1", Dungeon.Hud("RupeeText"));
    }

    /// <summary>
    /// From x 40 the boomerang reaches between 44.8 and 45.6 and is gone within 120 frames. Against
    /// a Stalfos it stuns without damage: movement is off, health stays 3 and the position holds,
    /// and movement is back 200 frames after the throw. A Gel two units away loses health, down to
    /// 2.
    /// </summary>
    [Fact]
    public void BoomerangFliesOutAndBackStunsAStalfosAndHurtsAGel()
    {
        Dungeon.Load();
        // God mode, so that a Stalfos walking into the player brings no hit stun to spoil the aim.
        Dungeon.Press(KeyCode.Alpha1);
        Dungeon.PickUp("PickupBoomerang");
        Dungeon.Press(KeyCode.LeftShift);
        Dungeon.Place(40, 5);
        Dungeon.Face(KeyCode.RightArrow);
        Dungeon.Press(KeyCode.Z);
        float farthest = 0;
        for (int i = 0; i < 120 && GameObject.Find("Boomerang(Clone)") != null; i++)
        {
            farthest = System.Math.Max(farthest, GameObject.Find("Boomerang(Clone)").transform.position.x);
            Engine.Frame();
        }
        Assert.InRange(farthest, 44.8f, 45.6f);
        Assert.Null(GameObject.Find("Boomerang(Clone)"));
        // Its sound ends with it.
        Assert.DoesNotContain("sound unlock_sound", Dungeon.Printed(() => Dungeon.Wait(30)));

        GameObject stalfos = Dungeon.InRoom("Stalfos", "Room (3,0)").OrderBy(s => s.transform.position.x).First();
        Dungeon.Place(50, 3);
        // Place bypasses the door transitions, so the enemy movement for the room the player now
        // stands in is started by hand.
        Dungeon.Player.GetComponent<Player>().UpdateEnemyMovement();
        Dungeon.Face(KeyCode.RightArrow);
        Dungeon.Press(KeyCode.Z);
        Dungeon.Wait(20);
        Assert.False(stalfos.GetComponent<HumanoidMovement>().enabled);
        Assert.Equal(3f, stalfos.GetComponent<HasHealth>().getHealth());
        Vector3 stunned_at = stalfos.transform.position;
        Dungeon.Wait(60);
        Assert.Equal(stunned_at, stalfos.transform.position);
        Dungeon.Wait(120);
        Assert.True(stalfos.GetComponent<HumanoidMovement>().enabled);

        GameObject gel = Dungeon.InRoom("Gel", "Room (1,0)").OrderBy(g => g.transform.position.x).First();
        Dungeon.Place(gel.transform.position.x + 2, gel.transform.position.y);
        Dungeon.Face(KeyCode.LeftArrow);
        Dungeon.Press(KeyCode.Z);
        Dungeon.Wait(10);
        Assert.Equal(2f, gel.GetComponent<HasHealth>().getHealth());
    }

    /// <summary>
    /// The bomb count goes from 4 to 3. After 116 frames the nearest Stalfos still exists, and
    /// after 120 it is destroyed, which the overloaded == shows as equal to null. The next Stalfos
    /// keeps all 3 health.
    /// </summary>
    [Fact]
    public void BombSpendsOneAndBlowsUpNearbyEnemiesAfterTwoSeconds()
    {
        Dungeon.Load();
        Dungeon.PickUp("BombPickup");
        Dungeon.Press(KeyCode.LeftShift);
        GameObject[] stalfos = Dungeon.InRoom("Stalfos", "Room (3,0)").OrderBy(s => s.transform.position.x).ToArray();
        Dungeon.Place(53.2f, 3);

        Dungeon.Press(KeyCode.Z);
        Assert.Equal("3", Dungeon.Hud("BombText"));
        Assert.NotNull(GameObject.Find("Bomb(Clone)"));
        Dungeon.Wait(116);
        Assert.NotNull(stalfos[0]);
        Dungeon.Wait(4);
        Assert.NotNull(GameObject.Find("BombDust(Clone)"));
        Assert.True(stalfos[0] == null);
        Assert.Equal(3f, stalfos[1].GetComponent<HasHealth>().getHealth());
    }
}

public class DungeonEnemyTests
{
    /// <summary>
    /// A started Gel must move over half a unit in 60 frames. After 245 frames the Goriya's
    /// boomerang is out, and standing on it takes 0.5 from 3 and starts the flash. One frame at
    /// (52, 27) gives three Fireball-tagged objects. The blade trap lunges left below x 42.5 while
    /// the player is in its row and returns near x 46 after the player leaves.
    /// </summary>
    [Fact]
    public void EnemiesMoveThrowShootAndLunge()
    {
        Dungeon.Load();
        // Gels fly once the player is in their room.
        GameObject gel = Dungeon.InRoom("Gel", "Room (1,0)").First();
        Vector3 gel_start = gel.transform.position;
        Dungeon.Place(23.5f, 5);
        Dungeon.Player.GetComponent<Player>().UpdateEnemyMovement();
        Dungeon.Wait(60);
        Assert.True(Vector3.Distance(gel_start, gel.transform.position) > 0.5f);

        // The Goriya throws its boomerang, which takes half a heart and flashes the player.
        Dungeon.Place(34, 14);
        Dungeon.Player.GetComponent<Player>().UpdateEnemyMovement();
        Dungeon.Wait(245);
        GameObject thrown = GameObject.Find("GoriyaBoomerang(Clone)");
        Assert.NotNull(thrown);
        Dungeon.Place(thrown.transform.position.x, thrown.transform.position.y);
        Assert.Equal(2.5f, Dungeon.Health.getHealth());
        Assert.False(Dungeon.Player.GetComponent<SpriteRenderer>().enabled);

        // The Dragon shoots three fireballs.
        Dungeon.Place(52, 27);
        Dungeon.Player.GetComponent<Player>().UpdateEnemyMovement();
        Dungeon.Wait(1);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Fireball").Length);

        // The blade trap lunges along the row the player stands in, then goes back.
        GameObject blade = GameObject.Find("BladeTrap");
        Dungeon.Place(41, 31);
        Dungeon.Wait(20);
        Assert.True(blade.transform.position.x < 42.5f);
        Dungeon.Place(39.5f, 25);
        Dungeon.Wait(70);
        Assert.InRange(blade.transform.position.x, 45.5f, 46.5f);
    }

    /// <summary>
    /// God mode keeps the trap's hits harmless while the player stays in its row for 1080 frames,
    /// twelve times 90; 120 frames after leaving, the blade must be back at 46 to two decimals.
    /// </summary>
    [Fact]
    public void TheBladeTrapComesBackToItsRestAfterEveryLunge()
    {
        Dungeon.Load();
        Dungeon.Press(KeyCode.Alpha1);
        GameObject blade = GameObject.Find("BladeTrap");
        Dungeon.Place(41, 31);
        Dungeon.Wait(12 * 90);
        Dungeon.Place(39.5f, 25);
        Dungeon.Wait(120);
        Assert.Equal(46f, blade.transform.position.x, 2);
    }

    /// <summary>
    /// The loop stops as soon as the player leaves Room (1,2) or after 1800 frames. The Wallmaster
    /// must have appeared, the player must be back at (39.5, 3) and the camera at (39.5, 6.5, -10).
    /// </summary>
    [Fact]
    public void AWallmasterThatReachesThePlayerSendsThemBackToTheStart()
    {
        Dungeon.Load();
        Dungeon.Place(27, 27);
        for (int i = 0; i < 1800 && Dungeon.Room(Dungeon.Player) == "Room (1,2)"; i++) Engine.Frame();
        Assert.NotNull(GameObject.Find("Wallmaster(Clone)"));
        Assert.Equal(new Vector3(39.5f, 3, 0), Dungeon.Player.transform.position);
        Assert.Equal(new Vector3(39.5f, 6.5f, -10), Dungeon.Camera);
    }

    /// <summary>
    /// Each of twenty rounds steps from (33, 27) to (30.8, 27) and expects exactly one new
    /// Enemy-tagged object. That object must still exist 10 frames later, and it is destroyed
    /// before the next round.
    /// </summary>
    [Fact]
    public void WallmastersSpawnedAsThePlayerComesInByTheRightDoorStayAndStandStillOnceThePlayerLeaves()
    {
        Dungeon.Load();
        for (int i = 0; i < 20; i++)
        {
            Dungeon.Place(33, 27);
            GameObject[] before = GameObject.FindGameObjectsWithTag("Enemy");
            Dungeon.Place(30.8f, 27);
            GameObject spawned = GameObject.FindGameObjectsWithTag("Enemy").Except(before).Single();
            Dungeon.Wait(10);
            Assert.True(spawned != null);
            Object.Destroy(spawned);
        }

        // Once the player leaves, a hand that was homing on them stands still.
        Dungeon.Place(33, 27);
        Dungeon.Place(30.8f, 27);
        GameObject hand = GameObject.Find("Wallmaster(Clone)");
        Dungeon.Wait(30);
        Dungeon.Place(33, 27);
        // The position is taken after the player is back at x 33, so the 30 frames that follow
        // must leave the hand where it is.
        Vector3 left_at = hand.transform.position;
        Dungeon.Wait(30);
        Assert.True(hand != null);
        Assert.Equal(left_at, hand.transform.position);
    }

    /// <summary>
    /// A heart text of 2.5 shows one contact hit of half a heart, with the player invincible and
    /// pushed back below x 49.5. Sixty frames later, at 0.5 health, the same contact destroys this
    /// player object. The restarted scene's new player stands near the start x 39.5, and its hearts
    /// read 3 one frame later.
    /// </summary>
    [Fact]
    public void ContactHurtsWithHitStunAndDeathRestartsTheScene()
    {
        Dungeon.Load();
        GameObject first_player = Dungeon.Player;
        Dungeon.Place(50.5f, 3);
        Dungeon.Hold(KeyCode.RightArrow, 15);
        Assert.Equal("2.5", Dungeon.Hud("HeartText"));
        Assert.True(first_player.GetComponent<HitStun>().isInvincible);
        Dungeon.Wait(15);
        Assert.True(first_player.transform.position.x < 49.5f);

        Dungeon.Wait(60);
        Dungeon.Health.SetHealth(0.5f);
        Dungeon.Place(50.5f, 3);
        Dungeon.Hold(KeyCode.RightArrow, 15);
        Assert.True(first_player == null);
        Assert.InRange(Dungeon.Player.transform.position.x, 39.5f, 40.5f);
        Dungeon.Wait(1);
        Assert.Equal("3", Dungeon.Hud("HeartText"));
    }

    /// <summary>
    /// Health drops to 0 while X is held, and the restarted game must still make a Sword on the
    /// next press. The second death comes mid door transition with controls off, and walking right
    /// must work again one frame after it.
    /// </summary>
    [Fact]
    public void DyingMidSwingOrMidSwitchLeavesTheRestartedGamePlayable()
    {
        Dungeon.Load();
        Engine.Hold(KeyCode.X);
        Engine.Frame();
        Dungeon.Health.SetHealth(0);
        Engine.Hold();
        Engine.Frame();
        Dungeon.Press(KeyCode.X);
        Assert.NotNull(GameObject.Find("Sword(Clone)"));

        Dungeon.Wait(20);
        Dungeon.Place(34, 5);
        Dungeon.Hold(KeyCode.LeftArrow, 30);
        Assert.False(ArrowKeyMovement.controlsOn);
        Dungeon.Health.SetHealth(0);
        Engine.Frame();
        Dungeon.Hold(KeyCode.RightArrow, 15);
        Assert.True(Dungeon.Player.transform.position.x > 40.3f);
    }
}

public class DungeonRoomTests
{
    /// <summary>
    /// From (23.5, 35.5), holding up leaves the block at 37 while the Gels of Room (1,3) live. Once
    /// each has lost 3 health, the push brings it to 38, and Room13_Door moves to the Doorway layer
    /// with its open sprite.
    /// </summary>
    [Fact]
    public void PushingTheBlockInAClearedRoomOpensTheDoor()
    {
        Dungeon.Load();
        GameObject block = GameObject.Find("MoveableBlock");
        GameObject door = GameObject.Find("Room13_Door");
        Dungeon.Place(23.5f, 35.5f);
        Dungeon.Hold(KeyCode.UpArrow, 60);
        Assert.Equal(37f, block.transform.position.y);

        foreach (GameObject gel in Dungeon.InRoom("Gel", "Room (1,3)"))
        {
            gel.GetComponent<HasHealth>().AlterHealth(-3);
        }
        Dungeon.Place(23.5f, 35.5f);
        Dungeon.Hold(KeyCode.UpArrow, 50);
        Dungeon.Wait(40);
        Assert.Equal(38f, block.transform.position.y, 2);
        Assert.Equal("Doorway", LayerMask.LayerToName(door.layer));
        Assert.Equal("door_left_open", door.GetComponent<SpriteRenderer>().sprite.name);
    }

    /// <summary>
    /// Alpha1 toggles god mode: hearts and bombs read 99, Shift selects the bomb, and dropping one
    /// leaves 99. The contact that hurts in the hit test takes nothing from 3, and a second Alpha1
    /// brings the heart text back to 3.
    /// </summary>
    [Fact]
    public void GodModeShows99TakesNoDamageAndNeverRunsOut()
    {
        Dungeon.Load();
        Dungeon.Press(KeyCode.Alpha1);
        Assert.Equal("99", Dungeon.Hud("HeartText"));
        Assert.Equal("99", Dungeon.Hud("BombText"));

        Dungeon.Press(KeyCode.LeftShift);
        Assert.Equal("Bomb", AltWeaponPicker.cur_alt_weapon);
        Dungeon.Press(KeyCode.Z);
        Assert.Equal(99, Dungeon.Inventory.GetBombs());

        Dungeon.Place(50.5f, 3);
        Dungeon.Hold(KeyCode.RightArrow, 15);
        Assert.Equal(3f, Dungeon.Health.getHealth());

        Dungeon.Press(KeyCode.Alpha1);
        Assert.Equal("3", Dungeon.Hud("HeartText"));
    }

    [Fact]
    public void TheMenuButtonFillsTheResourceIcons()
    {
        Dungeon.Load();
        // The button is found by name and clicked through Program.Run; the rupee area then holds
        // 999 children and the key area 99.
        Program.Run("click MaxResourcesButton");
        Assert.Equal(999, GameObject.Find("RupeeSpawnArea").transform.childCount);
        Assert.Equal(99, GameObject.Find("KeySpawnArea").transform.childCount);
    }

    [Fact]
    public void TheOldMansHintShowsWhileThePlayerStandsNearHim()
    {
        Dungeon.Load();
        GameObject hint = GameObject.Find("OldManTrigger").GetComponent<OldManRoom>().uiCanvas.gameObject;
        Assert.False(hint.activeSelf);
        // Each Place runs a frame, so the hint's canvas is shown at (7.5, 38) and hidden again at
        // (7.5, 35) without further waiting.
        Dungeon.Place(7.5f, 38);
        Assert.True(hint.activeSelf);
        Dungeon.Place(7.5f, 35);
        Assert.False(hint.activeSelf);
    }

    [Fact]
    public void TheSecretTilesMoveCameraAndPlayerToTheSecretRoomAndBack()
    {
        Dungeon.Load();
        // Place's frame is enough for the teleport. Stepping on (44, 36) sends the player to
        // (39.5, 51) with the camera at (39.5, 50.5, -10), and the tile at (39.5, 52) sends the
        // player back to (43, 36) with the camera at (39.5, 39.5).
        Dungeon.Place(44, 36);
        Assert.Equal(new Vector3(39.5f, 51, 0), Dungeon.Player.transform.position);
        Assert.Equal(new Vector3(39.5f, 50.5f, -10), Dungeon.Camera);

        Dungeon.Place(39.5f, 52);
        Assert.Equal(new Vector3(43, 36, 0), Dungeon.Player.transform.position);
        Assert.Equal(new Vector3(39.5f, 39.5f, -10), Dungeon.Camera);
    }

    [Fact]
    public void SpaceSlidesTheHudPanelAwayAndBack()
    {
        Dungeon.Load();
        RectTransform panel = GameObject.Find("HUDPanel").GetComponent<RectTransform>();
        Dungeon.Press(KeyCode.Space);
        Dungeon.Wait(90);
        // Precision 0 compares after rounding to whole numbers: 90 frames after each Space, the
        // panel's anchored x is about -272, then about 0.
        Assert.Equal(-272f, panel.anchoredPosition.x, 0);
        Dungeon.Press(KeyCode.Space);
        Dungeon.Wait(90);
        Assert.Equal(0f, panel.anchoredPosition.x, 0);
    }
}
