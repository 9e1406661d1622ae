/*
 * Shows the currently picked alternate weapon in a UI Image each frame. It compares the shared
 * AltWeaponPicker.cur_alt_weapon string against three names and uses blank_sprite for anything
 * else.
 */
using UnityEngine;
using UnityEngine.UI;

public class AltWeaponDisplayer : MonoBehaviour
{
    /// <summary>
    /// Read by position: 0 for Bow, 1 for Boomerang and 2 for Bomb, so it needs at least three
    /// entries.
    /// </summary>
    public Sprite[] alt_weapons;
    public Sprite blank_sprite;
    Image img_component;
    void Start()
    {
        img_component = GetComponent<Image>();
    }

    void Update()
    {
        if (AltWeaponPicker.cur_alt_weapon == "Bow")
        {
            img_component.sprite = alt_weapons[0];
        } else if (AltWeaponPicker.cur_alt_weapon == "Boomerang")
        {
            img_component.sprite = alt_weapons[1];
        } else if (AltWeaponPicker.cur_alt_weapon == "Bomb")
        {
            img_component.sprite = alt_weapons[2];
        } else {
            img_component.sprite = blank_sprite;
        }
    }
}
