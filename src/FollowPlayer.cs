/*
 * Makes the horse trail the player during the custom level while it is not ridden and the player
 * holds at least one carrot. Each frame it recomputes the shared is_following flag. It places the
 * horse at a fixed offset behind the player, based on the player's last movement direction. It
 * animates the horse with walk sprites from its own ArrowKeyMovement component.
 */
using System;
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public GameObject player;
    /// <summary>
    /// Static and rewritten every Update, so it reflects only the latest frame's check.
    /// </summary>
    public static bool is_following = false;
    public float distance = 0.75f;
    public float offset = 0.25f;

    private HasInventory inventory;
    private SpriteRenderer horseSpriteRenderer;
    private ArrowKeyMovement movement;
    private Rigidbody rb;

    void Start()
    {
        inventory = player.GetComponent<HasInventory>();
        horseSpriteRenderer = GetComponent<SpriteRenderer>();
        movement = GetComponent<ArrowKeyMovement>();
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Following stops on the frame the carrot count reaches zero, the level ends or the horse
        // is mounted.
        if (inventory.GetCarrots() > 0 && CustomLevel.is_custom_level == true && MountHorse.isMounted == false)
        {
            is_following = true;
        }
        else
        {
            is_following = false;
        }

        if (is_following)
        {
            // The horse sits behind the player. With distance 0.75 and offset 0.25, moving right
            // puts it at the player's position plus (-0.75, -0.25). A direction matching none of
            // the four vectors leaves the horse where it was that frame.
            if (ArrowKeyMovement.direction_vector == Vector3.right)
            {
                transform.position = player.transform.position + new Vector3(-1 * distance, -1 * offset, 0);
            }
            else if (ArrowKeyMovement.direction_vector == Vector3.left)
            {
                transform.position = player.transform.position + new Vector3(distance, offset, 0);
            }
            else if (ArrowKeyMovement.direction_vector == Vector3.up)
            {
                transform.position = player.transform.position + new Vector3(-1 * offset, -1 * distance, 0);
            }
            else if (ArrowKeyMovement.direction_vector == Vector3.down)
            {
                transform.position = player.transform.position + new Vector3(offset, distance, 0);
            }
            GetHorseSprite();
        }
          
    }

    private void GetHorseSprite()
    {
        // The frame index cycles 0, 1, 2 every 0.2 seconds. At 0.5 seconds, 0.5 / 0.2 = 2.5
        // truncates to 2, and 2 mod 3 is 2. The walk arrays need at least three sprites.
        int i = (int)((Time.time / .2f) % 3);
        Vector2 input_dir = GetInput();
        

        // With no arrow input the sprite is left as it is, so the animation holds its current
        // frame.
        if (input_dir != Vector2.zero)
        {
            if (ArrowKeyMovement.direction_vector.x > 0)
            {
                horseSpriteRenderer.sprite = movement.walkRightSprites[i];
            }
            else if (ArrowKeyMovement.direction_vector.x < 0)
            {
                horseSpriteRenderer.sprite = movement.walkLeftSprites[i];
            }
            else if (ArrowKeyMovement.direction_vector.y > 0)
            {
                horseSpriteRenderer.sprite = movement.walkUpSprites[i];
            }
            else if (ArrowKeyMovement.direction_vector.y < 0)
            {
            
                horseSpriteRenderer.sprite = movement.walkDownSprites[i];
            }
        }
        
    }
    private Vector2 GetInput()
    {
        float horizontal = Input.GetAxisRaw("Horizontal");
        float vertical = Input.GetAxisRaw("Vertical");

        // Disable diagonal input (prioritize horizontal)
        if (Math.Abs(horizontal) > 0)
        {
            vertical = 0;
        }

        // Only the zero test on this vector is used; the sprite direction comes from
        // ArrowKeyMovement.direction_vector instead.
        return new Vector2(horizontal, vertical);
    }
}
