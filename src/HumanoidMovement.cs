using UnityEngine;

/// <summary>
/// The walking enemies (Stalfos, Goriya): walk along one of the four directions, pick a new one
/// every few seconds and whenever a wall or door is right ahead. A Goriya also throws its boomerang
/// every few seconds while this is enabled.
/// </summary>
public class HumanoidMovement : MovementBase
{
    public float speed = 1.5f;
    public float turnInterval = 3f;
    public float throwInterval = 4f;

    private Vector3 movementDirection = Vector3.down;
    private float nextTurnTime;
    private float nextThrowTime;
    private Rigidbody rb;
    private GoriyaBoomerang goriyaBoomerang;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.freezeRotation = true;
        goriyaBoomerang = GetComponent<GoriyaBoomerang>();
        nextThrowTime = Time.time + throwInterval;
    }

    // Timers run in Update, so a disabled enemy neither turns nor throws.
    void Update()
    {
        if (Time.time >= nextTurnTime || !CanMoveInDirection(movementDirection))
        {
            SetRandomDirection();
            nextTurnTime = Time.time + turnInterval;
        }
        rb.linearVelocity = movementDirection * speed;

        if (goriyaBoomerang != null && Time.time >= nextThrowTime)
        {
            nextThrowTime = Time.time + throwInterval;
            goriyaBoomerang.RenderWeapon();
        }
    }

    public Vector3 GetMovementDirection()
    {
        return movementDirection;
    }

    // The same check FlyingMovement makes: only walls and doors one unit ahead block.
    bool CanMoveInDirection(Vector3 direction)
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, direction, out hit, 1f))
        {
            if (hit.collider.name == "Tile_WALL" || hit.collider.name == "Door")
            {
                return false;
            }
        }
        return true;
    }

    // Picks at random among the clear directions; with none clear it keeps the current one.
    void SetRandomDirection()
    {
        Vector3[] possibleDirections = { Vector3.right, Vector3.left, Vector3.up, Vector3.down };
        Vector3[] clear = new Vector3[possibleDirections.Length];
        int count = 0;
        foreach (Vector3 direction in possibleDirections)
        {
            if (CanMoveInDirection(direction))
            {
                clear[count++] = direction;
            }
        }
        if (count > 0)
        {
            movementDirection = clear[Random.Range(0, count)];
        }
    }
}
