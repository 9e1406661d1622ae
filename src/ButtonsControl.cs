using System.Collections;
using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;

/// <summary>
/// Locks the door once player and horse are both in "Room Custom 2", and opens it for good when
/// both switches are held.
/// </summary>
public class ButtonsControl : MonoBehaviour
{
    public GameObject Player;
    public GameObject Horse;
    public GameObject Door;
    public Sprite open_sprite;
    public Sprite locked_sprite;


    bool both_buttons_pressed = false;
    public Button button1;
    public Button button2;


    bool door_locked = false;

    bool is_completed;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!is_completed){
            // Unlocking needs door_locked, so switches pressed before the lock began are ignored
            // until the lock is set.
            if (button1.is_pressed == true && button2.is_pressed == true && door_locked == true){
                both_buttons_pressed = true;
                door_locked = false;
                UnlockDoor();
            }

            // Corotuine call to lock door if player enter within the room and door wasn't locked
            if (Utils.GetCurrentRoom(Player) == "Room Custom 2" && Utils.GetCurrentRoom(Horse) == "Room Custom 2" && door_locked == false){    
                // Setting door_locked before starting the coroutine stops Update starting it again
                // next frame.
                door_locked = true;
                StartCoroutine(LockDoor("Room Custom 2"));
            }
        }
    }

    // Coroutine to lock door if player enter within the room and door wasn't locked
    public IEnumerator LockDoor(string room){

        // Wait until player is in the room
        if (room == "Room Custom 2")
        {   
            // Waits until the player is left of x = -3.5 before closing the door; a destroyed
            // player ends the wait at once.
            while (Player != null && Player.transform.position.x > (-3.5f))
            {
                yield return null;
            }

            // Re-checked after the wait, since the switches may have opened the door meanwhile.
            if (both_buttons_pressed == false && door_locked == true){
                Door.GetComponent<SpriteRenderer>().sprite = locked_sprite;
                
                Door.layer = LayerMask.NameToLayer("Default");
                BoxCollider col = Door.GetComponent<BoxCollider>();
                // The locked collider is centred and 1 x 0.5 so it blocks the doorway.
                col.center = new Vector3(0,0,0);
                col.size = new Vector3(1f, .5f, .1f);
                AudioSource.PlayClipAtPoint(GameController.Instance.lock_sound, Camera.main.transform.position);
                
            }

            
         
        }
    }

    void UnlockDoor(){
        Door.GetComponent<SpriteRenderer>().sprite = open_sprite;
        
        Door.layer = LayerMask.NameToLayer("Doorway");
        BoxCollider col = Door.GetComponent<BoxCollider>();
        // The open collider is half width, shifted 0.25, leaving the rest of the doorway passable.
        col.center = new Vector3(.25f,0,0);
        col.size = new Vector3(.5f, 1f, .1f);
        AudioSource.PlayClipAtPoint(GameController.Instance.push_block_sound, Camera.main.transform.position);

        // is_completed stops Update from ever locking the door again.
        is_completed = true;
    }
}
