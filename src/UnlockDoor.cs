/*
 * Opens a locked door in one of three directions. Each method clears isLocked, shows the open
 * sprite, narrows the blocking collider, moves the door to the "Doorway" layer and plays the
 * unlock sound at the camera. Player.CheckLocks calls these after taking a key.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnlockDoor : MonoBehaviour
{
    private ArrowKeyMovement arrowKeyMovement;
    public List<Sprite> UpDoorSprites;
    public Sprite LeftDoorSprite;
    public Sprite RightDoorSprite;
    public GameObject UpDoorLeft;
    public GameObject UpDoorRight;
    public GameObject RightDoor;
    public GameObject LeftDoor;
    public bool isLocked;

    void Start()
    {
        arrowKeyMovement = GetComponent<ArrowKeyMovement>();
    }

    public void UnlockDoorUp()
    {
        Debug.Log("Unlcok door up called!");
        isLocked = false;
        // UpDoorSprites needs at least two sprites: index 0 for the left half and 1 for the right.
        UpDoorLeft.GetComponent<SpriteRenderer>().sprite = UpDoorSprites[0];
        UpDoorRight.GetComponent<SpriteRenderer>().sprite = UpDoorSprites[1];

        // The left half's collider becomes half height and is centred at (0.5, 0.25), while the
        // right half's collider is switched off.
        UpDoorLeft.GetComponent<BoxCollider>().size = new Vector3(1f, 0.5f, 1f);

        UpDoorLeft.GetComponent<BoxCollider>().center = new Vector3(0.5f, 0.25f, 0f);

        UpDoorLeft.layer = LayerMask.NameToLayer("Doorway");
        UpDoorRight.GetComponent<BoxCollider>().enabled = false;
        AudioSource.PlayClipAtPoint(GameController.Instance.unlock_sound, Camera.main.transform.position);




    }

    public void UnlockDoorRight()
    {
        Debug.Log("Unlcok door right called!");
        isLocked = false;
        RightDoor.GetComponent<SpriteRenderer>().sprite = RightDoorSprite;

        // The collider is cut to 0.5 wide and centred 0.25 to the right; the left door mirrors
        // this with a centre 0.25 to the left.
        RightDoor.GetComponent<BoxCollider>().size = new Vector3(0.5f, 1f, 1f);

        RightDoor.GetComponent<BoxCollider>().center = new Vector3(0.25f, 0f, 0f);

        RightDoor.layer = LayerMask.NameToLayer("Doorway");

    
        AudioSource.PlayClipAtPoint(GameController.Instance.unlock_sound, Camera.main.transform.position);




    }

    public void UnlockDoorLeft()
    {
        Debug.Log("Unlcok door left called!");

        isLocked = false;
        LeftDoor.GetComponent<SpriteRenderer>().sprite = LeftDoorSprite;

        LeftDoor.GetComponent<BoxCollider>().size = new Vector3(0.5f, 1f, 1f);

        LeftDoor.GetComponent<BoxCollider>().center = new Vector3(-0.25f, 0f, 0f);

        LeftDoor.layer = LayerMask.NameToLayer("Doorway");
        AudioSource.PlayClipAtPoint(GameController.Instance.unlock_sound, Camera.main.transform.position);





    }
}
