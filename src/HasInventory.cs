using UnityEngine;

/// <summary>
/// The player's rupees, keys, bombs and carrots, and the alt weapons picked up. Add takes a signed
/// amount, so spending passes a negative one.
/// </summary>
public class HasInventory : MonoBehaviour
{
    private int rupee_count = 0;
    private int key_count = 0;
    private int bomb_count = 0;
    private int carrot_count = 0;

    public bool HasBoomerang = false;
    public bool HasBow = false;

    public int GetRupees() { return rupee_count; }
    public void AddRupees(int num_rupees) { rupee_count += num_rupees; }

    public int GetKeys() { return key_count; }
    public void AddKeys(int num_keys) { key_count += num_keys; }

    public int GetBombs() { return bomb_count; }
    public void AddBombs(int num_bombs) { bomb_count += num_bombs; }

    public int GetCarrots() { return carrot_count; }
    public void AddCarrots(int num_carrots) { carrot_count += num_carrots; }

    /// <summary>
    /// Called every frame while god mode is on: fills every count to the 99 the displayers show,
    /// so nothing runs out.
    /// </summary>
    public void godMode()
    {
        rupee_count = 99;
        key_count = 99;
        bomb_count = 99;
        carrot_count = 99;
    }
}
