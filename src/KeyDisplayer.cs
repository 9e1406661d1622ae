/*
 * Shows the key count from the linked inventory in a UI Text each frame, or a fixed 99 while god
 * mode is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyDisplayer : MonoBehaviour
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
            text_component.text = inventory.GetKeys().ToString();
        }
    }

}
