/*
 * A flier that alternates between moving in a random one of eight directions and resting. Two
 * coroutines started in Start drive this. ChangeDirectionEveryFewSeconds flips isMoving and picks
 * new headings. ContinuouslyCheckRaycast re-picks the heading each frame when a wall or door is
 * within 0.6 units ahead. Update turns isMoving into a Rigidbody velocity and a two-sprite flap
 * animation. Only colliders named exactly Tile_WALL or Door count as blocking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyingMovement : MovementBase
{
    public float speed = 2.0f;

    private Vector3 movementDirection;
    private Rigidbody rb;
    private SpriteRenderer spriteRenderer;

    public Sprite sprite1;
    public Sprite sprite2;

    /// <summary>
    /// Written only by ChangeDirectionEveryFewSeconds; Update reads it each frame.
    /// </summary>
    private bool isMoving;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.freezeRotation = true;
        spriteRenderer = GetComponent<SpriteRenderer>();
        SetRandomDirection();
        StartCoroutine(ChangeDirectionEveryFewSeconds());
        StartCoroutine(ContinuouslyCheckRaycast());
    }

    void Update()
    {
        if (isMoving)
        {
            Move();
            // Flips between the two sprites every tenth frame, so the flap rate depends on frame
            // rate: about 6 flips a second at 60 fps.
            if (Time.frameCount % 10 == 0) // Toggle sprite every 10 frames
            {
                spriteRenderer.sprite = (spriteRenderer.sprite == sprite1) ? sprite2 : sprite1;
            }

        }
        else
        {
            rb.linearVelocity = Vector3.zero;
            spriteRenderer.sprite = sprite1;
        }
    }

    void Move()
    {
        // Looks one unit ahead. If that is blocked, it draws a new heading before setting
        // velocity, so it never pushes into a wall or door that close.
        if (CanMoveInDirection(movementDirection))
        {
            rb.linearVelocity = movementDirection * speed;
        }
        else
        {
            SetRandomDirection();
            rb.linearVelocity = movementDirection * speed;
        }
    }

    /// <summary>
    /// Uses only the first collider the ray hits. Any hit other than the two named blockers, or no
    /// hit, counts as clear.
    /// </summary>
    bool CanMoveInDirection(Vector3 direction)
    {
        RaycastHit hit;
        float checkDistance = 1f; // Adjust as needed

        // Perform a raycast in the specified direction
        if (Physics.Raycast(transform.position, direction, out hit, checkDistance))
        {
            if (hit.collider.name == "Tile_WALL" || hit.collider.name == "Door")
            {
                // There's something in this direction, can't move
                return false;
            }
        }

        // Nothing in this direction, can move
        return true;
    }

    void SetRandomDirection()
    {
        // Diagonal entries have length √2. The heading is normalized below, so diagonal speed
        // equals straight speed.
        Vector3[] possibleDirections = new Vector3[]
        {
            Vector3.right,
            Vector3.left,
            Vector3.up,
            Vector3.down,
            Vector3.right + Vector3.up,
            Vector3.right + Vector3.down,
            Vector3.left + Vector3.up,
            Vector3.left + Vector3.down
        };

        // With all eight blocked within one unit it stands still until the next draw.
        if (!System.Array.Exists(possibleDirections, CanMoveInDirection))
        {
            movementDirection = Vector3.zero;
            return;
        }

        Vector3 nextDirection;
        // Keeps drawing until a direction is clear.
        do
        {
            // Choose a random direction
            nextDirection = possibleDirections[Random.Range(0, possibleDirections.Length)];

        } while (!CanMoveInDirection(nextDirection));

        // For example, right+up (1,1,0) becomes about (0.707,0.707,0).
        movementDirection = nextDirection.normalized;
    }

    IEnumerator ChangeDirectionEveryFewSeconds()
    {
        while (true)
        {
            // With integer arguments the upper bound is excluded, so the move lasts 2, 3 or 4
            // seconds. The rest below lasts 2 or 3 seconds.
            float duration = Random.Range(2, 5);

            SetRandomDirection();
            isMoving = true;

            yield return new WaitForSeconds(duration);

            isMoving = false;

            duration = Random.Range(2, 4);
            // Wait for a few seconds
            yield return new WaitForSeconds(duration);

        }
    }

    /// <summary>
    /// Casts along the heading turned into world space and keeps re-drawing headings until the
    /// first hit within dist is not a blocker. It relies on SetRandomDirection to find an open
    /// heading.
    /// </summary>
    void CheckRaycast(float dist)
    {
        RaycastHit hit;
        Vector3 fwd = transform.TransformDirection(movementDirection);
        Debug.DrawRay(transform.position, transform.TransformDirection(movementDirection) * 1f, Color.yellow);

        bool isCurrentMovementDirectionValid = false;
        while (!isCurrentMovementDirectionValid)
        {
            if (Physics.Raycast(transform.position, fwd, out hit, dist))
            {
                if (hit.collider.name == "Tile_WALL" || hit.collider.name == "Door")
                {
                    SetRandomDirection();
                    fwd = transform.TransformDirection(movementDirection);
                }
                else
                {
                    isCurrentMovementDirectionValid = true;
                }

            }
            else
            {
                isCurrentMovementDirectionValid = true;
            }
        }

    }

    /// <summary>
    /// Runs every frame, even while resting, using 0.6 units. That is shorter than the one-unit
    /// look-ahead in Move.
    /// </summary>
    IEnumerator ContinuouslyCheckRaycast()
    {
        while (true)
        {
            CheckRaycast(0.6f);
            yield return null; // Wait for the next frame
        }
    }
}
