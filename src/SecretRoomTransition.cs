/*
 * Moves the camera and the player between two rooms when the player enters this trigger, and the
 * object's own tag, Room1 or Room2, picks the direction. The camera copies the target room's
 * position and rotation, and the player is placed one unit off the target entry tile.
 */
using UnityEngine;

public class SecretRoomTransition : MonoBehaviour
{
    public Camera playerCamera;
    public Transform room1Exit;
    public Transform room2Entry;

    public Transform room1EnterTile;
    public Transform room2EnterTile;

    private GameObject playerobj;

    void Start()
    {
        // The player is looked up once, by the object name "Player".
        playerobj = GameObject.Find("Player");
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (CompareTag("Room1"))
            {
                playerCamera.transform.position = room2Entry.position;
                playerCamera.transform.rotation = room2Entry.rotation;

                // The player lands one unit below the room 2 entry tile; the way back puts it one
                // unit left of the room 1 tile.
                Vector3 enter = room2EnterTile.position - new Vector3(0f, 1f, 0f);

                playerobj.transform.position = enter;
            }
            else if (CompareTag("Room2"))
            {
                playerCamera.transform.position = room1Exit.position;
                playerCamera.transform.rotation = room1Exit.rotation;

                Vector3 enter = room1EnterTile.position - new Vector3(1f, 0f, 0f);

                playerobj.transform.position = enter;
            }
        }
    }
}
