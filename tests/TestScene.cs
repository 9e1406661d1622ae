using System;
using UnityEngine;
using Xunit;

// The stand-in's scene is one global state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a small test scene with the game's statics as a fresh run has them.</summary>
static class TestScene
{
    public static void Load(Action build)
    {
        ResetStatics();
        Engine.RegisterScene("Test", build);
        Engine.LoadScene("Test");
    }

    public static void ResetStatics()
    {
        ArrowKeyMovement.controlsOn = true;
        ArrowKeyMovement.current_direction = "down";
        ArrowKeyMovement.direction_vector = Vector3.down;
        GodModeManager.god_mode = false;
        AltWeaponPicker.cur_alt_weapon = "";
        WeaponUtils.isUsingWeapon = false;
        MountHorse.isMounted = false;
        CustomLevel.is_custom_level = false;
        HorseControl.canMount = true;
        Engine.Hold();
    }

    public static GameObject Box(string name, Vector3 position, bool trigger = false, string tag = "Untagged")
    {
        GameObject obj = new GameObject(name);
        obj.tag = tag;
        obj.transform.position = position;
        obj.AddComponent<BoxCollider>().isTrigger = trigger;
        return obj;
    }
}
