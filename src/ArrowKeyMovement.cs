using UnityEngine;

/// <summary>
/// Drives the body with the arrow keys, horizontal winning over vertical, and keeps the facing
/// statics and the walk sprite in step; on the player and on the ridden horse.
/// </summary>
public class ArrowKeyMovement : MonoBehaviour
{
    public static string current_direction = "down";
    public static Vector3 direction_vector = Vector3.down;
    public static bool controlsOn = true;

    public float movementSpeed = 4f;
    public float animationSpeed = 0.25f;
    public Sprite[] walkUpSprites;
    public Sprite[] walkDownSprites;
    public Sprite[] walkLeftSprites;
    public Sprite[] walkRightSprites;
    public Rigidbody rb;

    private SpriteRenderer spriteRenderer;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // With controls off the room switches move the body by script, so it is held still here.
        if (!controlsOn)
        {
            rb.linearVelocity = Vector3.zero;
            return;
        }

        Vector2 input = GetInput();
        rb.linearVelocity = (Vector3)input * movementSpeed;

        if (input != Vector2.zero)
        {
            direction_vector = input;
            if (input.x > 0) current_direction = "right";
            else if (input.x < 0) current_direction = "left";
            else if (input.y > 0) current_direction = "up";
            else current_direction = "down";
            UpdateSprite();
        }
    }

    private Vector2 GetInput()
    {
        float horizontal = Input.GetAxisRaw("Horizontal");
        float vertical = Input.GetAxisRaw("Vertical");

        // Disable diagonal input (prioritize horizontal)
        if (Mathf.Abs(horizontal) > 0)
        {
            vertical = 0;
        }

        return new Vector2(horizontal, vertical);
    }

    // Frames 0 and 1 of the facing's walk list alternate every animationSpeed seconds.
    private void UpdateSprite()
    {
        int current_sprite_index = (int)(Time.time / animationSpeed) % 2;

        if (current_direction == "right") spriteRenderer.sprite = walkRightSprites[current_sprite_index];
        else if (current_direction == "left") spriteRenderer.sprite = walkLeftSprites[current_sprite_index];
        else if (current_direction == "up") spriteRenderer.sprite = walkUpSprites[current_sprite_index];
        else spriteRenderer.sprite = walkDownSprites[current_sprite_index];
    }
}
