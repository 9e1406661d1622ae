using UnityEngine;
using UnityEngine.UI;

public class CarrotDisplayer : MonoBehaviour
{
    public HasInventory inventory; // The inventory object to pull the carrot information from

    private Text text_component;

    // Start is called before the first frame update
    void Start()
    {
        text_component = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // God mode always shows 99, whatever the real count.
        if (GodModeManager.god_mode) {
            text_component.text = 99.ToString();
        }
        else if (inventory != null && text_component != null) {
            text_component.text = inventory.GetCarrots().ToString();
        }
    }
}
