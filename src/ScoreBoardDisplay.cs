/*
 * Calls the inventory's godMode method on every frame while god mode is on, and does nothing
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreBoardDisplay : MonoBehaviour
{
    public HasInventory inventory;

    void Start()
    {
    }

    void Update()
    {
        if (GodModeManager.god_mode) {
            inventory.godMode();
        }
    }
}
