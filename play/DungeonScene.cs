/*
 * Builds the whole Dungeon scene in code and sets up the physics layers it needs. SetUpProject
 * must run first, because every Layer lookup in the builders reads the table it fills. Build also
 * creates objects before later steps find them by name: the camera before the secret tiles,
 * AltWeaponImage before MountHorse. Build makes the camera, the game controller, the player with
 * its weapons, the HUD panel and the menu. It then hands the player, camera, panel and menu to the
 * room builders, which wire them into enemies, doors, switches and the horse. Small helpers lay
 * out walls, doors, pickups and enemies on the room grid through At.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as the engine would load it from the scene file: objects, their
/// scripts and the fields the inspector sets. Rooms follow Utils.GetCurrentRoom: room (i,j) spans
/// x 16i to 16i+15 and y 11j to 11j+10, with tiles on whole numbers. Sprites and clips are named
/// placeholders.
/// </summary>
public static class DungeonScene
{
    /// <summary>
    /// Key under which Program registers Build with the engine and then loads the scene.
    /// </summary>
    public const string Name = "Dungeon";

    /// <summary>The layer table and the layer pairs that must not touch, as the project settings hold them.</summary>
    public static void SetUpProject()
    {
        // The order here fixes the numbers: Player gets layer 6, PlayerWeapon 7, Doorway 8, Enemy
        // 9, Obstacle 10, CanJumpHorizontal 11, CanJumpVertical 12 and Horse 13.
        string[] layers = { "Player", "PlayerWeapon", "Doorway", "Enemy", "Obstacle", "CanJumpHorizontal", "CanJumpVertical", "Horse" };
        for (int i = 0; i < layers.Length; i++)
        {
            Engine.SetLayer(6 + i, layers[i]);
        }
        // These calls look layers up by name, so they must follow the loop above. The pairs cover
        // the player and its own weapons, weapons among themselves, the player and the horse
        // against Doorway objects, and the player against the horse.
        Physics.IgnoreLayerCollision(Layer("Player"), Layer("PlayerWeapon"), true);
        Physics.IgnoreLayerCollision(Layer("PlayerWeapon"), Layer("PlayerWeapon"), true);
        Physics.IgnoreLayerCollision(Layer("Player"), Layer("Doorway"), true);
        Physics.IgnoreLayerCollision(Layer("Horse"), Layer("Doorway"), true);
        Physics.IgnoreLayerCollision(Layer("Player"), Layer("Horse"), true);
    }

    public static void Build()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        // The camera starts over room (2,0) at the in-room point (7.5, 6.5): 16·2 + 7.5 = 39.5 and
        // 0 + 6.5. The secret room views use the same point, and z -10 puts the camera in front of
        // the sprites at z 0.
        cam.transform.position = new Vector3(39.5f, 6.5f, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraController>();

        GameObject controller = new GameObject("GameController");
        GameController game = controller.AddComponent<GameController>();
        // Every public field of GameController whose type is AudioClip gets a clip named after the
        // field, so a new clip field needs no change here; fields of other types are left alone.
        foreach (var field in typeof(GameController).GetFields())
        {
            if (field.FieldType == typeof(AudioClip)) field.SetValue(game, new AudioClip(field.Name));
        }
        // Both are built through Engine.Prefab (Pickup with prefab true) at the origin rather than
        // placed in a room.
        game.item_prefabs = new[] { Pickup("rupee", Vector3.zero, true), Pickup("Heart", Vector3.zero, true) };
        controller.AddComponent<EnemyDefeatedProgress>();
        controller.AddComponent<GodModeManager>();
        controller.AddComponent<EECS494Helper>();

        // The order matters: BuildHud reads the player's HasInventory and HasHealth, and
        // BuildHorseLevel needs the panel and menu returned here and finds AltWeaponImage, which
        // BuildHud creates.
        GameObject player = BuildPlayer(cam);
        GameObject panel = BuildHud(player);
        GameObject menu = BuildMenu();
        BuildRooms();
        BuildHorseLevel(player, cam, panel, menu);
    }

    static GameObject BuildPlayer(GameObject cam)
    {
        GameObject player = new GameObject("Player");
        player.tag = "Player";
        player.layer = Layer("Player");
        // (39.5, 3) is At(2, 0, 7.5, 3): the middle column of the start room, three tiles up.
        player.transform.position = new Vector3(39.5f, 3, 0);
        player.AddComponent<SpriteRenderer>().sprite = new Sprite("link_down_0");
        // At 0.8 by 0.8 the box is narrower than a tile, so it fits through the one-tile side door
        // gaps that Room leaves.
        player.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 1);
        player.AddComponent<Rigidbody>().freezeRotation = true;
        ArrowKeyMovement movement = player.AddComponent<ArrowKeyMovement>();
        // Two frames per direction, e.g. link_up_0 and link_up_1.
        movement.walkUpSprites = Sprites("link_up_", 2);
        movement.walkDownSprites = Sprites("link_down_", 2);
        movement.walkLeftSprites = Sprites("link_left_", 2);
        movement.walkRightSprites = Sprites("link_right_", 2);
        player.AddComponent<HasInventory>();
        player.AddComponent<HasHealth>();
        // Player gets the camera object itself, so the camera must exist before BuildPlayer runs.
        player.AddComponent<Player>().cam = cam;
        player.AddComponent<Collector>().rupee_collection_sound = new AudioClip("rupee_collection");
        player.AddComponent<HitStun>();
        player.AddComponent<ReceiveDamage>();

        // Weapon's flags are collider then body: the sword gets a trigger but no Rigidbody, the
        // beam gets both, and the four beam shards get neither.
        Sword sword = player.AddComponent<Sword>();
        sword.sword_prefab = Weapon("Sword", true, false);
        sword.sword_prefab.AddComponent<SwordControl>();
        sword.bullet_prefab = Weapon("SwordBeam", true, true);
        // The beam holds one shard prefab per diagonal, each with its own controller type.
        BulletControl beam = sword.bullet_prefab.AddComponent<BulletControl>();
        beam.projUL = Weapon("BeamShardUL", false, false);
        beam.projUL.AddComponent<ProjectileControllerUL>();
        beam.projUR = Weapon("BeamShardUR", false, false);
        beam.projUR.AddComponent<ProjectileControllerUR>();
        beam.projBL = Weapon("BeamShardBL", false, false);
        beam.projBL.AddComponent<ProjectileControllerBL>();
        beam.projBR = Weapon("BeamShardBR", false, false);
        beam.projBR.AddComponent<ProjectileControllerBR>();
        // Built with Facings, so index 0 is right, 1 left, 2 up and 3 down in both the sword and
        // the beam lists.
        sword.swordSprites = new List<Sprite>(Facings("sword_"));
        sword.bulletSprites = new List<Sprite>(Facings("beam_"));

        // The alt weapons start off; AltWeaponPicker turns on the chosen one.
        Bow bow = player.AddComponent<Bow>();
        bow.enabled = false;
        // The bow itself has neither collider nor body; only the arrow prefab has a trigger and a
        // Rigidbody.
        bow.bow_prefab = Weapon("Bow", false, false);
        bow.arrow_prefab = Weapon("Arrow", true, true);
        bow.arrow_prefab.AddComponent<ArrowControl>();
        bow.bowSprites = new List<Sprite>(Facings("bow_"));
        bow.arrowSprites = new List<Sprite>(Facings("arrow_"));

        Boomerang boomerang = player.AddComponent<Boomerang>();
        boomerang.enabled = false;
        // Trigger and Rigidbody, like the arrow and the sword beam.
        boomerang.boomerang_prefab = Weapon("Boomerang", true, true);
        boomerang.boomerang_prefab.AddComponent<BoomerangControl>();

        Bomb bomb = player.AddComponent<Bomb>();
        bomb.enabled = false;
        bomb.bomb_prefab = Weapon("Bomb", false, false);
        // The bomb and its dust are both plain sprites with no collider or body; the dust prefab
        // is reached only through BombControl.
        bomb.bomb_prefab.AddComponent<BombControl>().bombDustPrefab = Weapon("BombDust", false, false);

        player.AddComponent<AltWeaponPicker>();
        return player;
    }

    static GameObject BuildHud(GameObject player)
    {
        // One HasInventory instance is shared by the scoreboard and every counter text below, so
        // they all read the same counts.
        HasInventory inventory = player.GetComponent<HasInventory>();
        GameObject hud = new GameObject("HUD");
        hud.AddComponent<Canvas>();
        hud.AddComponent<ScoreBoardDisplay>().inventory = inventory;

        // The panel, not the canvas, is returned; BuildHorseLevel adds its prompts, carrot icon
        // and slider under it.
        GameObject panel = new GameObject("HUDPanel");
        panel.transform.parent = hud.transform;
        panel.AddComponent<RectTransform>();
        panel.AddComponent<LerpToDesiredUIPosition>();

        // Program.Status reads these texts back by name (RupeeText, KeyText, BombText, HeartText,
        // CarrotText), so a renamed one shows "-" in the status line.
        HudText("RupeeText", panel).AddComponent<RupeeDisplayer>().inventory = inventory;
        HudText("KeyText", panel).AddComponent<KeyDisplayer>().inventory = inventory;
        HudText("BombText", panel).AddComponent<BombDisplayer>().inventory = inventory;
        // Hearts come from the player's HasHealth, not from the inventory.
        HudText("HeartText", panel).AddComponent<HeartDisplayer>().hasHealth = player.GetComponent<HasHealth>();
        HudText("CarrotText", panel).AddComponent<CarrotDisplayer>().inventory = inventory;

        GameObject alt = new GameObject("AltWeaponImage");
        alt.transform.parent = panel.transform;
        alt.AddComponent<Image>();
        AltWeaponDisplayer displayer = alt.AddComponent<AltWeaponDisplayer>();
        // The three sprites go bow, boomerang, bomb, the same order in which Bow, Boomerang and
        // Bomb were added to the player.
        displayer.alt_weapons = new[] { new Sprite("alt_bow"), new Sprite("alt_boomerang"), new Sprite("alt_bomb") };
        displayer.blank_sprite = new Sprite("alt_blank");
        return panel;
    }

    // The menu the scene had: its button fills the menu's rupee and key icons.
    static GameObject BuildMenu()
    {
        GameObject menu = new GameObject("MenuCanvas");
        menu.AddComponent<Canvas>();
        PlayerResources resources = menu.AddComponent<PlayerResources>();
        resources.rupeePrefab = Engine.Prefab("RupeeIcon");
        resources.rupeePrefab.AddComponent<SpriteRenderer>().sprite = new Sprite("rupee_icon");
        resources.keyPrefab = Engine.Prefab("KeyIcon");
        resources.keyPrefab.AddComponent<SpriteRenderer>().sprite = new Sprite("key_icon");
        // Both spawn areas are bare markers at x -100, 60 apart in y, and are not parented to the
        // menu canvas.
        resources.rupeeSpawnArea = Marker("RupeeSpawnArea", new Vector3(-100, 0, 0)).transform;
        resources.keySpawnArea = Marker("KeySpawnArea", new Vector3(-100, -60, 0)).transform;

        // Program's click command finds this object by the name MaxResourcesButton and invokes
        // onClick, which calls SetMaxResources on the PlayerResources above.
        GameObject button = new GameObject("MaxResourcesButton");
        button.transform.parent = menu.transform;
        button.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(resources.SetMaxResources);
        return menu;
    }

    static void BuildRooms()
    {
        // Room (2,0), the start: pickups and a locked up door.
        Room(2, 0, "LRU");
        // Three rupees side by side at tiles 3, 4 and 5 of row 3, which is (35, 3), (36, 3) and
        // (37, 3).
        Pickup("rupee", At(2, 0, 3, 3));
        Pickup("rupee", At(2, 0, 4, 3));
        Pickup("rupee", At(2, 0, 5, 3));
        Pickup("Key", At(2, 0, 11, 3));
        Pickup("BombPickup", At(2, 0, 3, 7));
        Pickup("Heart", At(2, 0, 12, 7));
        // The up gap that Room leaves is exactly tiles 7 and 8: the seven-wide walls centred on 3
        // and 12 end at 6.5 and start at 8.5. These two solid halves fill it, both tagged DoorUp
        // like the trigger behind them.
        GameObject up_left = LockedDoor(At(2, 0, 7, 10), "DoorUp", "door_up_locked_left");
        GameObject up_right = LockedDoor(At(2, 0, 8, 10), "DoorUp", "door_up_locked_right");
        // Only the left half carries UnlockDoor. It is given both halves and both open sprites,
        // left then right, so one component opens the pair.
        UnlockDoor up_door = up_left.AddComponent<UnlockDoor>();
        up_door.isLocked = true;
        up_door.UpDoorLeft = up_left;
        up_door.UpDoorRight = up_right;
        up_door.UpDoorSprites = new List<Sprite> { new Sprite("door_up_open_left"), new Sprite("door_up_open_right") };

        // Room (1,0): Gels and the boomerang.
        Room(1, 0, "R");
        // Gels at tiles (4,3) and (11,7), that is (20, 3) and (27, 7); the boomerang pickup sits
        // between them in the middle column 7.5.
        Gel(At(1, 0, 4, 3));
        Gel(At(1, 0, 11, 7));
        Pickup("PickupBoomerang", At(1, 0, 7.5f, 5));

        // Room (3,0): Stalfos, the bow and a key.
        Room(3, 0, "L");
        // Same layout as room (1,0): enemies at (4,3) and (11,7), the bow in the middle, and a key
        // three rows above it.
        Stalfos(At(3, 0, 4, 3));
        Stalfos(At(3, 0, 11, 7));
        Pickup("PickupBow", At(3, 0, 7.5f, 5));
        Pickup("Key", At(3, 0, 7.5f, 8));

        // Room (2,1): a Goriya.
        Room(2, 1, "DU");
        GameObject goriya = Enemy("Goriya", At(2, 1, 7.5f, 6));
        goriya.AddComponent<HumanoidMovement>().enabled = false;
        GoriyaBoomerang goriya_boomerang = goriya.AddComponent<GoriyaBoomerang>();
        // The Goriya's boomerang prefab gets a trigger and a Rigidbody but no layer and no
        // DamageAmount.
        goriya_boomerang.boomerang_prefab = Engine.Prefab("GoriyaBoomerang");
        goriya_boomerang.boomerang_prefab.AddComponent<SpriteRenderer>().sprite = new Sprite("goriya_boomerang");
        goriya_boomerang.boomerang_prefab.AddComponent<BoxCollider>().isTrigger = true;
        goriya_boomerang.boomerang_prefab.AddComponent<Rigidbody>();
        goriya_boomerang.boomerang_prefab.AddComponent<GoriyaBoomerangControl>();

        // Room (2,2): a blade trap in the top right corner and a locked left door.
        Room(2, 2, "DLRU");
        // Start tile (14,9) is the inner top right corner, since the walls sit on columns 0 and 15
        // and rows 0 and 10. Measured from there, 6 left reaches column 8 and 4 down reaches row
        // 5, both inside the room.
        Blade(At(2, 2, 14, 9), Vector3.left, 6, Vector3.down, 4);
        // Tile (0,5) is exactly the one-tile left gap: the five-tall side walls centred on rows 2
        // and 8 end at 4.5 and start at 5.5.
        UnlockDoor left_door = LockedDoor(At(2, 2, 0, 5), "DoorLeft", "door_left_locked").AddComponent<UnlockDoor>();
        left_door.isLocked = true;
        // LeftDoor points at the component's own object, so the same door is both the lock and the
        // thing opened.
        left_door.LeftDoor = left_door.gameObject;
        left_door.LeftDoorSprite = new Sprite("door_left_open");

        // Room (1,2): the Wallmasters come out of its walls while the player is inside.
        Room(1, 2, "R", "CreeperWall");
        GameObject wallmaster_room = new GameObject("WallmasterRoom");
        wallmaster_room.transform.position = At(1, 2, 7.5f, 5);
        // A 14 by 9 box centred on (7.5, 5) spans x 0.5 to 14.5 and y 0.5 to 9.5, exactly the
        // tiles inside the walls.
        BoxCollider over_room = wallmaster_room.AddComponent<BoxCollider>();
        over_room.isTrigger = true;
        over_room.size = new Vector3(14, 9, 1);
        WallmasterControl wallmasters = wallmaster_room.AddComponent<WallmasterControl>();
        // LevelCenter is a bare marker at the same centre point as the trigger.
        wallmasters.levelCenter = Marker("LevelCenter", At(1, 2, 7.5f, 5)).transform;
        wallmasters.creeperPrefab = Engine.Prefab("Wallmaster");
        // The Wallmaster prefab gets the full enemy kit from EnemyParts and starts with the open
        // hand sprite.
        EnemyParts(wallmasters.creeperPrefab, "wallmaster_open");
        WallmasterMovement hand = wallmasters.creeperPrefab.AddComponent<WallmasterMovement>();
        hand.openHand = new Sprite("wallmaster_open");
        hand.closedHand = new Sprite("wallmaster_closed");

        // Room (3,2): the Dragon.
        Room(3, 2, "L");
        // Tile (12,5) is right of centre, away from the room's only door on the left.
        GameObject dragon = Enemy("Dragon", At(3, 2, 12, 5));
        Dragon dragon_movement = dragon.AddComponent<Dragon>();
        dragon_movement.enabled = false;
        dragon_movement.fireballPrefab = Engine.Prefab("Fireball");
        dragon_movement.fireballPrefab.tag = "Fireball";
        dragon_movement.fireballPrefab.AddComponent<SpriteRenderer>().sprite = new Sprite("fireball");
        // The fireball gets a half-tile trigger, a Rigidbody and a DamageAmount, and is tagged
        // Fireball.
        BoxCollider fireball_box = dragon_movement.fireballPrefab.AddComponent<BoxCollider>();
        fireball_box.isTrigger = true;
        fireball_box.size = new Vector3(0.5f, 0.5f, 1);
        dragon_movement.fireballPrefab.AddComponent<Rigidbody>();
        dragon_movement.fireballPrefab.AddComponent<DamageAmount>();

        // Room (2,3): a Stalfos and the tile down to the secret room.
        Room(2, 3, "DL");
        Stalfos(At(2, 3, 7.5f, 7));
        // Tile (12,3) of room (2,3) is three columns from the east wall at column 15, the spot the
        // old man's hint describes. Its tag Room1 and the return tile's Room2 tell the two tiles
        // apart.
        GameObject to_secret = Pickup("SecretTile", At(2, 3, 12, 3));
        to_secret.tag = "Room1";

        // Room (2,4), the secret room: reached only through the tile.
        Room(2, 4, "");
        // The return tile sits at (7.5, 8) of the sealed room (2,4), whose bottom row is at y 11·4
        // = 44.
        GameObject from_secret = Pickup("SecretTileBack", At(2, 4, 7.5f, 8));
        from_secret.tag = "Room2";
        // Both views use the starting camera's in-room point (7.5, 6.5) with z -10, so a camera
        // moved to one keeps its depth: the exit view is (39.5, 39.5, -10) and the secret view
        // (39.5, 50.5, -10).
        Transform exit_view = Marker("SecretRoomExitView", At(2, 3, 7.5f, 6.5f) + new Vector3(0, 0, -10)).transform;
        Transform secret_view = Marker("SecretRoomView", At(2, 4, 7.5f, 6.5f) + new Vector3(0, 0, -10)).transform;
        // Both tiles get the same four references, so each transition knows both ends and the two
        // differ only in their tag. Find succeeds only because Build created the camera before
        // BuildRooms runs.
        foreach (GameObject tile in new[] { to_secret, from_secret })
        {
            SecretRoomTransition transition = tile.AddComponent<SecretRoomTransition>();
            transition.playerCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
            transition.room1Exit = exit_view;
            transition.room2Entry = secret_view;
            transition.room1EnterTile = to_secret.transform;
            transition.room2EnterTile = from_secret.transform;
        }

        // Room (1,3): Gels, the moveable block and the door it opens.
        Room(1, 3, "LR");
        Gel(At(1, 3, 4, 7));
        Gel(At(1, 3, 11, 7));
        GameObject block = new GameObject("MoveableBlock");
        // The block has a solid box and sits in the middle column at row 4, below the two Gels on
        // row 7.
        block.transform.position = At(1, 3, 7.5f, 4);
        block.AddComponent<SpriteRenderer>().sprite = new Sprite("block");
        block.AddComponent<BoxCollider>();
        MoveableBlock moveable = block.AddComponent<MoveableBlock>();
        // The block's door is a LockedDoor filling the left one-tile gap at (0,5), tagged Untagged
        // rather than DoorLeft. It starts with the shut sprite, which locked_sprite13 repeats.
        moveable.Room13_Door = LockedDoor(At(1, 3, 0, 5), "Untagged", "door_left_shut");
        moveable.Room13_Door.name = "Room13_Door";
        moveable.open_sprite13 = new Sprite("door_left_open");
        moveable.locked_sprite13 = new Sprite("door_left_shut");

        // Room (0,3): the old man and his hint.
        Room(0, 3, "R");
        // The old man is a bare marker with a sprite at (7.5, 7) and no collider.
        Marker("OldMan", At(0, 3, 7.5f, 7)).AddComponent<SpriteRenderer>().sprite = new Sprite("old_man");
        GameObject hint = new GameObject("OldManCanvas");
        hint.AddComponent<Canvas>();
        GameObject hint_text = new GameObject("OldManText");
        hint_text.transform.parent = hint.transform;
        hint_text.AddComponent<Text>().text = "IN THE ROOM ABOVE THE BLADE TRAP, A TILE NEAR THE EAST WALL LEADS TO A SECRET.";
        GameObject old_man_room = new GameObject("OldManTrigger");
        old_man_room.transform.position = At(0, 3, 7.5f, 5);
        // The 6 by 3 box around (7.5, 5) spans x 4.5 to 10.5 and y 3.5 to 6.5, the band just below
        // the old man at row 7.
        BoxCollider near_old_man = old_man_room.AddComponent<BoxCollider>();
        near_old_man.isTrigger = true;
        near_old_man.size = new Vector3(6, 3, 1);
        old_man_room.AddComponent<OldManRoom>().uiCanvas = hint.GetComponent<Canvas>();
    }

    /// <summary>
    /// The second level, on the custom rooms: Custom 1 (the start, with carrots and the horse) above
    /// Custom 3; Custom 2 (the switches) left of it, Custom 4 (the jumps) and Custom 5 (a Stalfos and a
    /// blade trap) right of it, and Custom 6 (the end switch) below it, behind the gate.
    /// </summary>
    static void BuildHorseLevel(GameObject player, GameObject cam, GameObject panel, GameObject menu)
    {
        // The three prompts, the carrot icon and the slider all go under the HUD panel from
        // BuildHud. Only the dismount prompt starts inactive, so GameObject.Find, and with it
        // Program's show command, misses it until it is turned on.
        GameObject feed_carrot = HudText("FeedCarrotUI", panel);
        feed_carrot.GetComponent<Text>().text = "Z: feed a carrot";
        GameObject mount_ui = HudText("MountHorseCanvas", panel);
        mount_ui.GetComponent<Text>().text = "C: mount";
        GameObject dismount_ui = HudText("DismountHorseCanvas", panel);
        dismount_ui.GetComponent<Text>().text = "C: dismount";
        dismount_ui.SetActive(false);
        GameObject carrot_canvas = new GameObject("CarrotCanvas");
        carrot_canvas.transform.parent = panel.transform;
        carrot_canvas.AddComponent<Canvas>();
        carrot_canvas.AddComponent<Image>().sprite = new Sprite("carrot_icon");
        GameObject slider = new GameObject("HorseTimeSlider");
        slider.transform.parent = panel.transform;
        slider.AddComponent<Slider>();

        GameObject horse = new GameObject("Horse");
        // On the Horse layer, so the horse and the player never push each other, and the horse
        // passes Doorway objects such as ButtonDoor.
        horse.layer = Layer("Horse");
        // (4, 82) is At(0, 7, 4, 5): column 4, row 5 of Custom 1, room (0,7).
        horse.transform.position = new Vector3(4, 82, 0);
        horse.AddComponent<SpriteRenderer>().sprite = new Sprite("horse_down_0");
        horse.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 1);
        horse.AddComponent<Rigidbody>().freezeRotation = true;
        // A second ArrowKeyMovement, separate from the player's, stays off at the start. It has
        // movementSpeed 6 and three frames per direction, horse_up_0 to horse_up_2.
        ArrowKeyMovement riding = horse.AddComponent<ArrowKeyMovement>();
        riding.enabled = false;
        riding.movementSpeed = 6;
        riding.walkUpSprites = Sprites("horse_up_", 3);
        riding.walkDownSprites = Sprites("horse_down_", 3);
        riding.walkLeftSprites = Sprites("horse_left_", 3);
        riding.walkRightSprites = Sprites("horse_right_", 3);
        horse.AddComponent<FollowPlayer>().player = player;
        HorseControl control = horse.AddComponent<HorseControl>();
        control.HorseTimeSlider = slider.GetComponent<Slider>();
        control.mad_sprite1 = new Sprite("horse_mad_1");
        control.mad_sprite2 = new Sprite("horse_mad_2");
        control.mad_sprite3 = new Sprite("horse_mad_3");
        // normal_sprite is the same horse_down_0 the renderer starts with.
        control.normal_sprite = new Sprite("horse_down_0");
        horse.AddComponent<HorseRoomTransitions>().cam = cam;
        horse.AddComponent<Jump>();
        horse.AddComponent<KillEnemies>();

        // MountHorse goes on the player, not the horse, and finds AltWeaponImage by name, which
        // BuildHud created active under the panel.
        MountHorse mount = player.AddComponent<MountHorse>();
        mount.SecondaryWeaponUI = GameObject.Find("AltWeaponImage");
        mount.FeedCarrotUI = feed_carrot;
        mount.mountUI = mount_ui;
        mount.dismountUI = dismount_ui;

        // CustomLevel holds the player, MountHorse, the horse, the slider and the same prompt
        // objects that MountHorse has.
        CustomLevel level = new GameObject("CustomLevel").AddComponent<CustomLevel>();
        level.player_comp = player.GetComponent<Player>();
        level.mount = mount;
        level.CarrotCanvas = carrot_canvas.GetComponent<Canvas>();
        level.MountHorseCanvas = mount_ui;
        level.DismountHorseCanvas = dismount_ui;
        level.horseobj = horse;
        level.slider = slider;
        // Program's click command reaches this by the name EndCustomLevelButton; onClick calls
        // EndCustomLevel on the CustomLevel above.
        GameObject end_level = new GameObject("EndCustomLevelButton");
        end_level.transform.parent = menu.transform;
        end_level.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(level.EndCustomLevel);

        // Room Custom 1: the start, with carrots.
        Room(0, 7, "D");
        // Carrots at columns 6, 8 and 10 of row 3: (6, 80), (8, 80) and (10, 80), since room row 7
        // starts at y 77.
        foreach (float dx in new[] { 6f, 8f, 10f })
        {
            Pickup("Carrot", At(0, 7, dx, 3)).AddComponent<Carrots>();
        }

        // Room Custom 3: a Gel, a carrot and the gate down to the end switch.
        Room(0, 6, "UDLR");
        // HorseLevelEnemy adds the extra trigger to an ordinary Gel, whose FlyingMovement still
        // starts disabled.
        HorseLevelEnemy(Gel(At(0, 6, 11, 7)));
        Pickup("Carrot", At(0, 6, 3, 7)).AddComponent<Carrots>();
        GameObject gate = new GameObject("Gate");
        // At(0, 6, 7.5, 0) is the middle of the bottom gap. The solid 2 by 1 box fills both gap
        // tiles 7 and 8, blocking the way down to Custom 6.
        gate.transform.position = At(0, 6, 7.5f, 0);
        gate.AddComponent<SpriteRenderer>().sprite = new Sprite("gate_shut");
        gate.AddComponent<BoxCollider>().size = new Vector3(2, 1, 1);

        // Room Custom 2: two switches; the door behind the player locks until both are held.
        Room(-1, 6, "R");
        GameObject door = new GameObject("ButtonDoor");
        door.layer = Layer("Doorway");
        // (-1, 71) is At(-1, 6, 15, 5), the right one-tile gap. As a Doorway object it cannot push
        // the player or horse while it stays on that layer, and it starts with the open sprite.
        door.transform.position = At(-1, 6, 15, 5);
        door.AddComponent<SpriteRenderer>().sprite = new Sprite("door_right_open");
        BoxCollider door_box = door.AddComponent<BoxCollider>();
        // Offset 0.25 and half a tile wide, the box covers x 15 to 15.5 of the room, the outer
        // half of the wall column, and is only 0.1 deep.
        door_box.center = new Vector3(0.25f, 0, 0);
        door_box.size = new Vector3(0.5f, 1, 0.1f);
        // ButtonsControl gets both switches, the player, the horse and the door with its two
        // sprites. Only button1 also gets the gate from Custom 3 and the gate's open sprite.
        ButtonsControl buttons = new GameObject("ButtonsControl").AddComponent<ButtonsControl>();
        buttons.Player = player;
        buttons.Horse = horse;
        buttons.Door = door;
        buttons.open_sprite = new Sprite("door_right_open");
        buttons.locked_sprite = new Sprite("door_right_locked");
        // The two switches are at (5,3) and (5,7), both in column 5.
        buttons.button1 = Switch("Button1", At(-1, 6, 5, 3));
        buttons.button1.gate = gate;
        buttons.button1.open_gate_sprite = new Sprite("gate_open");
        buttons.button2 = Switch("Button2", At(-1, 6, 5, 7));

        // Room Custom 4: a log to jump across and a fence to jump up over.
        Room(1, 6, "LR");
        // Each obstacle's layer names the jump it allows: the log is on CanJumpHorizontal and the
        // fence on CanJumpVertical. Both have solid boxes.
        Obstacle("Log", At(1, 6, 6, 5), "CanJumpHorizontal");
        Obstacle("Fence", At(1, 6, 11, 7), "CanJumpVertical");

        // Room Custom 5: a Stalfos and a blade trap, which throw the rider.
        Room(2, 6, "L");
        HorseLevelEnemy(Stalfos(At(2, 6, 10, 7)));
        // Measured from tile (10,2), 8 left reaches column 2 and 6 up reaches row 8, both inside
        // the walls.
        Blade(At(2, 6, 10, 2), Vector3.left, 8, Vector3.up, 6);

        // Room Custom 6: the end switch.
        Room(0, 5, "U");
        // Built like Switch, but with EndButton in place of the floor switch component, in the
        // middle of Custom 6.
        GameObject end_switch = new GameObject("EndButton");
        end_switch.transform.position = At(0, 5, 7.5f, 5);
        end_switch.AddComponent<SpriteRenderer>().sprite = new Sprite("switch_up");
        end_switch.AddComponent<BoxCollider>().isTrigger = true;
        EndButton end = end_switch.AddComponent<EndButton>();
        // These rupee and heart prefabs are new objects, separate from the pair given to
        // GameController's item_prefabs.
        end.spawnableItems = new[] { Pickup("rupee", Vector3.zero, true), Pickup("Heart", Vector3.zero, true) };
        // The spawn point is a marker at tile (3,2) of Custom 6.
        end.spawnPoint = Marker("EndItemsStart", At(0, 5, 3, 2)).transform;
        end.celebrate1 = new Sprite("link_celebrate_1");
        end.celebrate2 = new Sprite("link_celebrate_2");
        // original is link_down_0, the sprite the player starts with.
        end.original = new Sprite("link_down_0");
        end.button_sprites = new[] { new Sprite("switch_up"), new Sprite("switch_down") };
    }

    /// <summary>
    /// A blade trap: a trigger the player runs into, without HasHealth, since nothing can hurt it and
    /// an uncountable enemy would keep its room shut for good.
    /// </summary>
    static void Blade(Vector3 position, Vector3 direction1, float distance1, Vector3 direction2, float distance2)
    {
        GameObject blade = new GameObject("BladeTrap");
        // Tagged and layered as an Enemy, with a trigger box, a Rigidbody and a DamageAmount.
        blade.tag = "Enemy";
        blade.layer = Layer("Enemy");
        blade.transform.position = position;
        blade.AddComponent<SpriteRenderer>().sprite = new Sprite("blade_trap");
        blade.AddComponent<BoxCollider>().isTrigger = true;
        blade.AddComponent<Rigidbody>();
        blade.AddComponent<DamageAmount>();
        BladeTrap trap = blade.AddComponent<BladeTrap>();
        trap.movementDirection1 = direction1;
        trap.movementDirection2 = direction2;
        trap.move_dist1 = distance1;
        trap.move_dist2 = distance2;
        trap.time1 = 0.5f;
        trap.time2 = 0.5f;
    }

    static Button Switch(string name, Vector3 position)
    {
        GameObject floor_switch = new GameObject(name);
        floor_switch.transform.position = position;
        floor_switch.AddComponent<SpriteRenderer>().sprite = new Sprite("switch_up");
        floor_switch.AddComponent<BoxCollider>().isTrigger = true;
        // Unqualified Button is the game's floor switch component, not the UI button: it has
        // button_sprites and gate. That is why the UI buttons in this file are written as
        // UnityEngine.UI.Button.
        Button button = floor_switch.AddComponent<Button>();
        button.button_sprites = new[] { new Sprite("switch_up"), new Sprite("switch_down") };
        return button;
    }

    static void Obstacle(string name, Vector3 position, string layer)
    {
        GameObject obstacle = new GameObject(name);
        obstacle.layer = Layer(layer);
        obstacle.transform.position = position;
        // The sprite name is the lowercased object name, so Log uses log and Fence uses fence; the
        // solid box keeps its default size.
        obstacle.AddComponent<SpriteRenderer>().sprite = new Sprite(name.ToLower());
        obstacle.AddComponent<BoxCollider>();
    }

    /// <summary>
    /// Walls named "Tile_WALL" around room (i,j), with a gap and a door trigger on each side named
    /// in doors (L, R, U, D): one tile for a side door, two for an up or down door. The triggers are
    /// half a tile thick, so that the 2.75 unit slide of a room switch ends clear of the next room's.
    /// The walls beside a side door don't get wall_tag: a Wallmaster spawned from one would start
    /// against it and vanish.
    /// </summary>
    static void Room(int i, int j, string doors, string wall_tag = "Untagged")
    {
        // Bottom (dy 0) and top (dy 10) rows. With a door, seven-wide walls centred on columns 3
        // and 12 cover -0.5 to 6.5 and 8.5 to 15.5, leaving tiles 7 and 8 open for the two-wide
        // trigger. Without one, a single 16-wide wall covers -0.5 to 15.5.
        foreach (var (side, dy) in new[] { ("D", 0f), ("U", 10f) })
        {
            // Contains tests single letters, so the order in doors does not matter, and an empty
            // string gives a fully closed room, as in (2,4).
            if (doors.Contains(side))
            {
                Wall(At(i, j, 3, dy), 7, 1, wall_tag);
                Wall(At(i, j, 12, dy), 7, 1, wall_tag);
                Trigger("Door", At(i, j, 7.5f, dy), new Vector3(2, 0.5f, 1), side == "U" ? "DoorUp" : "DoorDown");
            }
            else Wall(At(i, j, 7.5f, dy), 16, 1, wall_tag);
        }
        // Left (dx 0) and right (dx 15) columns. With a door, five-tall walls centred on rows 2
        // and 8 cover -0.5 to 4.5 and 5.5 to 10.5, leaving row 5 open. Without one, an 11-tall
        // wall covers the whole column, overlapping the corner tiles that the rows also cover.
        foreach (var (side, dx) in new[] { ("L", 0f), ("R", 15f) })
        {
            if (doors.Contains(side))
            {
                Wall(At(i, j, dx, 2), 1, 5, "Untagged");
                Wall(At(i, j, dx, 8), 1, 5, "Untagged");
                Trigger("Door", At(i, j, dx, 5), new Vector3(0.5f, 1, 1), side == "L" ? "DoorLeft" : "DoorRight");
            }
            else Wall(At(i, j, dx, 5), 1, 11, wall_tag);
        }
    }

    // A point in room (i,j), dx and dy tiles from its bottom left tile.
    static Vector3 At(int i, int j, float dx, float dy)
    {
        // For example, At(2, 0, 7.5, 3) is (32 + 7.5, 0 + 3) = (39.5, 3), the player's start; z is
        // always 0.
        return new Vector3(16 * i + dx, 11 * j + dy, 0);
    }

    static GameObject Wall(Vector3 position, float width, float height, string tag)
    {
        // Every wall has the same name and no sprite; only its tag and box size differ.
        GameObject wall = new GameObject("Tile_WALL");
        wall.tag = tag;
        wall.transform.position = position;
        wall.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
        return wall;
    }

    static GameObject Trigger(string name, Vector3 position, Vector3 size, string tag)
    {
        // Door triggers get no sprite and no layer; the tag alone carries the side.
        GameObject trigger = new GameObject(name);
        trigger.tag = tag;
        trigger.transform.position = position;
        BoxCollider box = trigger.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = true;
        return trigger;
    }

    // A solid door over a doorway; an opened one goes to the Doorway layer, which the player passes.
    static GameObject LockedDoor(Vector3 position, string tag, string sprite)
    {
        GameObject door = new GameObject("Door");
        // The tag is the caller's, so the up door halves keep DoorUp while the moveable block's
        // door is Untagged.
        door.tag = tag;
        door.transform.position = position;
        door.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
        door.AddComponent<BoxCollider>();
        return door;
    }

    static GameObject Pickup(string name, Vector3 position, bool prefab = false)
    {
        // With prefab true the object comes from Engine.Prefab, as for the spawnable items;
        // otherwise it is a scene object. Either way it is tagged Pickup, has a trigger box, and
        // uses a sprite named by the lowercased name, e.g. BombPickup uses bombpickup.
        GameObject pickup = prefab ? Engine.Prefab(name) : new GameObject(name);
        pickup.tag = "Pickup";
        pickup.transform.position = position;
        pickup.AddComponent<SpriteRenderer>().sprite = new Sprite(name.ToLower());
        pickup.AddComponent<BoxCollider>().isTrigger = true;
        return pickup;
    }

    static GameObject Marker(string name, Vector3 position)
    {
        // A bare transform with no components, used for camera views, spawn points, the level
        // centre and the old man.
        GameObject marker = new GameObject(name);
        marker.transform.position = position;
        return marker;
    }

    // A prefab of the player's: on the PlayerWeapon layer, so it never touches the player.
    static GameObject Weapon(string name, bool collider, bool body)
    {
        GameObject weapon = Engine.Prefab(name);
        weapon.layer = Layer("PlayerWeapon");
        weapon.AddComponent<SpriteRenderer>().sprite = new Sprite(name.ToLower());
        if (collider)
        {
            BoxCollider box = weapon.AddComponent<BoxCollider>();
            box.isTrigger = true;
            // A 0.6 trigger, smaller than the 0.8 boxes of the player and the enemies.
            box.size = new Vector3(0.6f, 0.6f, 1);
        }
        if (body)
        {
            weapon.AddComponent<Rigidbody>();
        }
        return weapon;
    }

    static GameObject Enemy(string name, Vector3 position)
    {
        GameObject enemy = new GameObject(name);
        enemy.transform.position = position;
        // Enemy names double as sprite names, lowercased: Gel uses gel and Dragon uses dragon.
        EnemyParts(enemy, name.ToLower());
        return enemy;
    }

    // The horse level's enemies keep their solid box, which walls hold, and get a trigger a little
    // larger around it, which the ridden horse runs into (KillEnemies).
    static GameObject HorseLevelEnemy(GameObject enemy)
    {
        enemy.AddComponent<BoxCollider>().isTrigger = true;
        return enemy;
    }

    static void EnemyParts(GameObject enemy, string sprite)
    {
        // Shared by Enemy and the Wallmaster prefab: each gets the Enemy tag and layer, a solid
        // 0.8 box, a non-rotating body, HasHealth and DamageAmount.
        enemy.tag = "Enemy";
        enemy.layer = Layer("Enemy");
        enemy.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
        enemy.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 1);
        enemy.AddComponent<Rigidbody>().freezeRotation = true;
        enemy.AddComponent<HasHealth>();
        enemy.AddComponent<DamageAmount>();
    }

    // Enemies outside the start room begin still; Player.UpdateEnemyMovement starts them.
    static GameObject Gel(Vector3 position)
    {
        GameObject gel = Enemy("Gel", position);
        FlyingMovement flying = gel.AddComponent<FlyingMovement>();
        flying.enabled = false;
        // FlyingMovement gets gel_0 and gel_1, apart from the gel sprite Enemy already set on the
        // renderer.
        flying.sprite1 = new Sprite("gel_0");
        flying.sprite2 = new Sprite("gel_1");
        return gel;
    }

    static GameObject Stalfos(Vector3 position)
    {
        GameObject stalfos = Enemy("Stalfos", position);
        stalfos.AddComponent<Stalfos>();
        stalfos.AddComponent<HumanoidMovement>().enabled = false;
        return stalfos;
    }

    static GameObject HudText(string name, GameObject panel)
    {
        GameObject text = new GameObject(name);
        text.transform.parent = panel.transform;
        // Each HUD text is a child of the panel, filled later by a displayer component or by the
        // caller.
        text.AddComponent<Text>();
        return text;
    }

    static Sprite[] Sprites(string prefix, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            // Frames are named prefix plus index from 0, so Sprites("horse_up_", 3) gives
            // horse_up_0, horse_up_1 and horse_up_2; a count of 0 gives an empty array.
            sprites[i] = new Sprite(prefix + i);
        }
        return sprites;
    }

    // Right, left, up, down: the order the weapons index their sprite lists in.
    static Sprite[] Facings(string prefix)
    {
        return new[] { new Sprite(prefix + "right"), new Sprite(prefix + "left"), new Sprite(prefix + "up"), new Sprite(prefix + "down") };
    }

    static int Layer(string name)
    {
        // Gives the number SetUpProject assigned to the name, e.g. Horse is 13, so it is only
        // meaningful after that table is filled.
        return LayerMask.NameToLayer(name);
    }
}
