using UnityEngine;

/// <summary>
/// LeftShift moves to the next alt weapon the player holds, in AltWeaponDisplayer's order (Bow,
/// Boomerang, Bomb), and enables only that weapon's component, so Z uses the chosen one.
/// </summary>
public class AltWeaponPicker : MonoBehaviour
{
    public static string cur_alt_weapon = "";
    private static readonly string[] weapon_order = { "Bow", "Boomerang", "Bomb" };

    private HasInventory inventory;
    private Bow bow;
    private Boomerang boomerang;
    private Bomb bomb;

    void Start()
    {
        inventory = GetComponent<HasInventory>();
        bow = GetComponent<Bow>();
        boomerang = GetComponent<Boomerang>();
        bomb = GetComponent<Bomb>();
        // The name is static and outlives a restart, the inventory does not.
        if (!IsHeld(cur_alt_weapon))
        {
            cur_alt_weapon = "";
        }
        EnableCurrentWeapon();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            PickNextWeapon();
        }
    }

    private void PickNextWeapon()
    {
        int current = System.Array.IndexOf(weapon_order, cur_alt_weapon);
        cur_alt_weapon = "";
        for (int step = 1; step <= weapon_order.Length; step++)
        {
            string weapon = weapon_order[(current + step + weapon_order.Length) % weapon_order.Length];
            if (IsHeld(weapon))
            {
                cur_alt_weapon = weapon;
                break;
            }
        }
        EnableCurrentWeapon();
    }

    private bool IsHeld(string weapon)
    {
        if (weapon == "Bow") return inventory.HasBow;
        if (weapon == "Boomerang") return inventory.HasBoomerang;
        if (weapon == "Bomb") return inventory.GetBombs() > 0;
        return false;
    }

    private void EnableCurrentWeapon()
    {
        bow.enabled = cur_alt_weapon == "Bow";
        boomerang.enabled = cur_alt_weapon == "Boomerang";
        bomb.enabled = cur_alt_weapon == "Bomb";
    }
}
