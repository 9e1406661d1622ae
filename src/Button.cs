/*
 * Runs a trigger-based floor button that the horse presses only while ridden and the player
 * presses only on foot. A press swaps to the pressed sprite and plays a sound, and leaving the
 * trigger releases it. The object named Button1 also opens the linked gate the first time the
 * horse presses it. ButtonsControl polls is_pressed each frame.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
    public bool is_pressed = false;
    bool is_gate_open = false;
    /// <summary>
    /// Index 0 is the released sprite and index 1 the pressed one, so the array needs at least two
    /// entries.
    /// </summary>
    public Sprite[] button_sprites;
    SpriteRenderer sr;

    public GameObject gate;
    public Sprite open_gate_sprite;
    

    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    void OnTriggerEnter(Collider other)
    {

        // Horse presses button - button1 opens gate
        if (other.gameObject.name == "Horse" && MountHorse.isMounted == true && is_pressed == false){
            AudioSource.PlayClipAtPoint(GameController.Instance.push_button_sound, Camera.main.transform.position);
            PressButton();

            // is_gate_open keeps the gate from reopening and replaying its sound on later presses.
            if (gameObject.name == "Button1"  && is_gate_open == false){
                OpenGate();
            }
        }
        // Link presses button
        else if (other.gameObject.name == "Player" && MountHorse.isMounted == false && is_pressed == false){
            AudioSource.PlayClipAtPoint(GameController.Instance.push_button_sound, Camera.main.transform.position);
            PressButton();
        }
        
    }

    void OnTriggerStay(Collider other)
    {
        // To allow Horse to stay it for the door to be open
        if (other.gameObject.name == "Horse"){
            // This branch has no mount check, and it re-presses every frame the horse overlaps, so
            // the button stays down while the horse stands on it.
            PressButton();
        }
    }

    void OnTriggerExit(Collider other)
    {

        // not pressed if horse leaves
        if (other.gameObject.name == "Horse"){
            UnPressButton();
        }

        // While the player is mounted, their exit is ignored, so only the horse leaving releases
        // the button.
        if (other.gameObject.name == "Player" && MountHorse.isMounted == false){
            UnPressButton();
        }
        
    }

    void PressButton()
    {
        is_pressed = true;
        sr.sprite = button_sprites[1];
    }

    void UnPressButton()
    {
        is_pressed = false;
        sr.sprite = button_sprites[0];
    }

    void OpenGate(){
        is_gate_open = true;
        gate.GetComponent<SpriteRenderer>().sprite = open_gate_sprite;
        

        // Collider stuff
        gate.GetComponent<BoxCollider>().enabled = false;

        AudioSource.PlayClipAtPoint(GameController.Instance.open_gate_sound, Camera.main.transform.position);
        
        gate.layer = LayerMask.NameToLayer("Default");
        
    }


}
