/*
 * Tests for health, room-clear door locking, alternate-weapon cycling and the two enemy movement
 * scripts. Each test builds a small scene with a builder lambda passed to TestScene.Load, steps
 * frames through Engine, then asserts on components and on static state such as the per-room enemy
 * count and the current alternate weapon.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HasHealthTests
{
    [Fact]
    public void EnemyKilledCountsItsRoomDownAndGoes()
    {
        // The loop overwrites gel, so it ends up holding the second gel, the one at x 41.
        GameObject gel = null;
        TestScene.Load(() =>
        {
            new GameObject("GameController").AddComponent<EnemyDefeatedProgress>();
            foreach (float x in new[] { 39f, 41f })
            {
                gel = TestScene.Box("Gel", new Vector3(x, 5, 0), tag: "Enemy");
                gel.AddComponent<HasHealth>();
            }
        });
        Engine.Frame();
        // Both gels, at x 39 and 41 with y 5, are counted under the one key "Room (2,0)" in the
        // static number_enemies dictionary.
        Assert.Equal(2, EnemyDefeatedProgress.number_enemies["Room (2,0)"]);

        // After the 3-point hit and one frame, the count drops from 2 to 1 and the gel is
        // destroyed, which Unity's overloaded == reports as equal to null.
        gel.GetComponent<HasHealth>().AlterHealth(-3);
        Engine.Frame();

        Assert.Equal(1, EnemyDefeatedProgress.number_enemies["Room (2,0)"]);
        Assert.True(gel == null);
    }

    [Fact]
    public void PlayerAtZeroHealthRestartsTheScene()
    {
        // Counts how often the builder runs; the test expects a second run once the player dies.
        int builds = 0;
        TestScene.Load(() =>
        {
            builds++;
            new GameObject("GameController").AddComponent<EnemyDefeatedProgress>();
            GameObject cam = new GameObject("Main Camera");
            cam.AddComponent<CameraController>();
            GameObject player = TestScene.Box("Player", new Vector3(39.5f, 3, 0), tag: "Player");
            player.AddComponent<Rigidbody>();
            player.AddComponent<HasInventory>();
            player.AddComponent<HasHealth>();
            player.AddComponent<Player>().cam = cam;
        });
        Engine.Frame();
        GameObject first = GameObject.Find("Player");

        // One frame after the hit, the builder has run again and the old player is destroyed. The
        // new player, found by name, reports 3 health, the same amount the hit removed.
        first.GetComponent<HasHealth>().AlterHealth(-3);
        Engine.Frame();

        Assert.Equal(2, builds);
        Assert.True(first == null);
        Assert.Equal(3f, GameObject.Find("Player").GetComponent<HasHealth>().getHealth());
    }
}

public class EnemyDefeatedProgressTests
{
    [Fact]
    public void DoorTriggersTurnSolidUntilTheRoomIsClearAndLockedDoorsStaySolid()
    {
        GameObject gel = null, right = null, up = null, locked = null, other_room = null;
        TestScene.Load(() =>
        {
            new GameObject("GameController").AddComponent<EnemyDefeatedProgress>();
            gel = TestScene.Box("Gel", new Vector3(40, 5, 0), tag: "Enemy");
            gel.AddComponent<HasHealth>();
            // The third Box argument sets the collider's starting trigger state: right, up and
            // other_room start as triggers, and the Door named locked starts solid.
            right = TestScene.Box("DoorTriggerRight", new Vector3(47, 5, 0), true, "DoorRight");
            up = TestScene.Box("DoorTriggerUp", new Vector3(39.5f, 10, 0), true, "DoorUp");
            locked = TestScene.Box("Door", new Vector3(32, 5, 0), false, "DoorLeft");
            other_room = TestScene.Box("DoorTriggerLeft", new Vector3(48, 5, 0), true, "DoorLeft");
        });
        Engine.Frame();
        GameObject holder = GameObject.Find("GameController");
        // Unity runs a coroutine up to its first yield inside StartCoroutine, so the doors can be
        // checked without stepping a frame.
        holder.GetComponent<EnemyDefeatedProgress>().StartCoroutine(EnemyDefeatedProgress.LockUntilEnemiesDefeated("Room (2,0)"));

        // The triggers at x 47 and y 10 turn solid, while the one at x 48 is left alone, so it
        // lies outside Room (2,0).
        Assert.False(right.GetComponent<BoxCollider>().isTrigger);
        Assert.False(up.GetComponent<BoxCollider>().isTrigger);
        Assert.True(other_room.GetComponent<BoxCollider>().isTrigger);

        gel.GetComponent<HasHealth>().AlterHealth(-3);
        Engine.Frames(2);

        Assert.True(right.GetComponent<BoxCollider>().isTrigger);
        Assert.True(up.GetComponent<BoxCollider>().isTrigger);
        // The door that started solid stays solid after the room is cleared.
        Assert.False(locked.GetComponent<BoxCollider>().isTrigger);
    }
}

public class AltWeaponPickerTests
{
    [Fact]
    public void ShiftCyclesThroughHeldWeaponsAndEnablesOnlyTheChosenOne()
    {
        GameObject player = null;
        TestScene.Load(() =>
        {
            player = new GameObject("Player");
            player.AddComponent<HasInventory>();
            player.AddComponent<Bow>();
            player.AddComponent<Boomerang>();
            player.AddComponent<Bomb>();
            player.AddComponent<AltWeaponPicker>();
        });
        HasInventory inventory = player.GetComponent<HasInventory>();
        Engine.Frame();
        Assert.False(player.GetComponent<Bow>().enabled || player.GetComponent<Boomerang>().enabled || player.GetComponent<Bomb>().enabled);

        var seen = new List<string>();
        Press(seen);
        // The first press comes before anything is held and records an empty name. The bow and
        // four bombs are then given but no boomerang, so the cycle goes Bow, Bomb and back to Bow.
        inventory.HasBow = true;
        inventory.AddBombs(4);
        Press(seen);
        Press(seen);
        Press(seen);

        Assert.Equal(new[] { "", "Bow", "Bomb", "Bow" }, seen);
        Assert.True(player.GetComponent<Bow>().enabled);
        Assert.False(player.GetComponent<Boomerang>().enabled);
        Assert.False(player.GetComponent<Bomb>().enabled);
    }

    /// <summary>
    /// Holds LeftShift for one frame, then releases it for one frame so the next call makes a new
    /// press, and records the static cur_alt_weapon.
    /// </summary>
    static void Press(List<string> seen)
    {
        Engine.Hold(KeyCode.LeftShift);
        Engine.Frame();
        Engine.Hold();
        Engine.Frame();
        seen.Add(AltWeaponPicker.cur_alt_weapon);
    }
}

public class HumanoidMovementTests
{
    [Fact]
    public void TurnsBeforeAWall()
    {
        GameObject stalfos = null;
        TestScene.Load(() =>
        {
            // A corridor one tile high, closed at both ends, so the only turn is back.
            foreach (float y in new[] { 4f, 6f })
            {
                TestScene.Box("Tile_WALL", new Vector3(40, y, 0)).GetComponent<BoxCollider>().size = new Vector3(12, 1, 1);
            }
            TestScene.Box("Tile_WALL", new Vector3(35, 5, 0));
            TestScene.Box("Tile_WALL", new Vector3(45, 5, 0));
            stalfos = TestScene.Box("Stalfos", new Vector3(40, 5, 0), tag: "Enemy");
            stalfos.GetComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 1);
            stalfos.AddComponent<Rigidbody>();
            // The walls above and below leave only left or right as a first direction, and the
            // large turnInterval leaves the wall as the cause of the reversal.
            stalfos.AddComponent<HumanoidMovement>().turnInterval = 1000f;
        });
        HumanoidMovement movement = stalfos.GetComponent<HumanoidMovement>();
        Engine.Frame();
        Vector3 first = movement.GetMovementDirection();
        Assert.True(first == Vector3.left || first == Vector3.right);

        int frames = 0;
        while (movement.GetMovementDirection() == first && frames++ < 600) Engine.Frame();

        Assert.True(movement.GetMovementDirection() == -first);
        // wall_x is the centre of the end wall ahead. With a unit-wide wall, the lower bound 0.9
        // is that wall's half-width of 0.5 plus the stalfos's half-width of 0.4.
        float wall_x = first.x > 0 ? 45f : 35f;
        // Turned within the one-unit look-ahead, before touching the wall's face.
        Assert.InRange(System.Math.Abs(stalfos.transform.position.x - wall_x), 0.9f, 2.05f);
    }
}

public class FlyingMovementTests
{
    [Fact]
    public void StandsStillWhenWalledInOnEverySide()
    {
        GameObject gel = null;
        TestScene.Load(() =>
        {
            // Walls 0.6 units off on each side, those above and below wide enough to block the
            // diagonals too.
            foreach (float y in new[] { 3.9f, 6.1f })
            {
                TestScene.Box("Tile_WALL", new Vector3(40, y, 0)).GetComponent<BoxCollider>().size = new Vector3(3, 1, 1);
            }
            TestScene.Box("Tile_WALL", new Vector3(38.9f, 5, 0));
            TestScene.Box("Tile_WALL", new Vector3(41.1f, 5, 0));
            gel = TestScene.Box("Gel", new Vector3(40, 5, 0), tag: "Enemy");
            gel.GetComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 1);
            gel.AddComponent<Rigidbody>();
            gel.AddComponent<SpriteRenderer>();
            gel.AddComponent<FlyingMovement>();
        });
        // With no clear direction the draw for one used to spin for ever inside the frame.
        Assert.True(System.Threading.Tasks.Task.Run(() => Engine.Frames(300)).Wait(10000));
        Assert.Equal(new Vector3(40, 5, 0), gel.transform.position);
    }
}
