/*
 * Lets the player push a block one unit up. The player must press against it while facing up for
 * half a second, in a room whose enemy count has reached zero. After the push, a sound plays, and
 * in room "Room (1,3)" an assigned door is opened. Contact time builds up in OnCollisionStay and
 * is reset when the player leaves.
 */
using UnityEngine;
using System.Collections;

public class MoveableBlock : MonoBehaviour
{
    float contact_time = 0f;
    bool is_contacting = false;

    Vector3 initial_pos;
    Vector3 final_pos;

    public GameObject Room13_Door;
    public Sprite open_sprite13;
    public Sprite locked_sprite13;

    void Start()
    {
        initial_pos = transform.position;
        final_pos = transform.position + Vector3.up;
    }

    void OnCollisionStay(Collision other)
    {
        // Once the block has left its start position, no further push is started.
        if (other.gameObject.CompareTag("Player") && transform.position == initial_pos)
        {
            string cur_room = Utils.GetCurrentRoom(gameObject);
            Debug.Log(cur_room);
            if (
                ArrowKeyMovement.current_direction == "up"
                && EnemyDefeatedProgress.number_enemies[cur_room] <= 0
            )
            {
                if (
                    !is_contacting
                    && ArrowKeyMovement.current_direction == "up"
                )
                {
                    // The timer starts fresh on the first qualifying frame of each contact.
                    is_contacting = true;
                    contact_time = 0f;
                }

                contact_time += Time.deltaTime;

                // Example: at 60 frames per second, the push starts after about 30 frames of
                // contact.
                if (contact_time >= 0.5f)
                {
                    StartCoroutine(HandleBlockPush());
                }
            }
        }
    }

    void OnCollisionExit(Collision other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            is_contacting = false;
            contact_time = 0f;
        }
    }

    public IEnumerator HandleBlockPush()
    {
        StartCoroutine(
                    CoroutineUtilities.MoveObjectOverTime(
                        transform,
                        transform.position,
                        final_pos,
                        0.5f
                    )
        );
        // The sound and the unlock wait until the 0.5 s move has ended.
        yield return new WaitForSeconds(0.5f);

        AudioSource.PlayClipAtPoint(GameController.Instance.push_block_sound, Camera.main.transform.position);

        UnlockWhenBlockPushed();
    }

    public void UnlockWhenBlockPushed()
    {
        if(Utils.GetCurrentRoom(gameObject) == "Room (1,3)")
        {
            Room13_Door.GetComponent<SpriteRenderer>().sprite = open_sprite13;
            Room13_Door.layer = LayerMask.NameToLayer("Doorway");

            BoxCollider collider = Room13_Door.GetComponent<BoxCollider>();

            // The collider is cut to 0.5 wide and its centre is shifted 0.25 to the right.
            collider.center = new Vector3(0.25f, 0f, 0f);
            collider.size = new Vector3(0.5f, 1f, 0.1f);


        }
    }
}
