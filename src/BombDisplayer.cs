/*
 * Shows the bomb count from the linked inventory in a UI Text each frame. It shows a fixed 99
 * while god mode is on, and writes nothing if the inventory or Text is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BombDisplayer : MonoBehaviour
{
    public HasInventory inventory;
    private Text text_component;
    void Start()
    {
        text_component = GetComponent<Text>();
    }

    void Update()
    {
        if (GodModeManager.god_mode) {
            text_component.text = 99.ToString();
            return;
        }
        if (inventory != null && text_component != null) {
            text_component.text = inventory.GetBombs().ToString();
        }
    }

}
