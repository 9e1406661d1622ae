using UnityEngine;
using System.Collections;

/// <summary>
/// Hand enemy that flies straight at the player, alternating open and closed sprites, and is
/// destroyed on touching walls or doors.
/// </summary>
public class WallmasterMovement : MovementBase
{
    
    //Change with prefab values.
    public float movementSpeed = 3f; //Beeline speed
    
    
    // Hand sprites
    private Transform player;
    public Sprite openHand;   
    public Sprite closedHand; 


    private SpriteRenderer spriteRenderer;
    private Rigidbody rb;

    /// <summary>
    /// Requires a "Player" tagged object at start; FindGameObjectWithTag returning null would throw
    /// here.
    /// </summary>
    void Start()
    {
        //Find the Player object by tag
        player = GameObject.FindGameObjectWithTag("Player").transform;
        
        //assigns SpriteRenderer
        spriteRenderer = GetComponent<SpriteRenderer>();

        //Assign Rigidbody
        rb = GetComponent<Rigidbody>();

        // Start changing sprite between open and closed hand
        StartCoroutine(ChangeSprite());

        // Ignore collisions with "Obstacle" layer
        int wallmasterLayer = gameObject.layer;
        int obstacleLayer = LayerMask.NameToLayer("Obstacle");

        if (obstacleLayer != -1) // Layer exists
        {
            // This is a global, layer-wide setting, so every object on the Wallmaster's layer
            // passes through the Obstacle layer from then on.
            Physics.IgnoreLayerCollision(wallmasterLayer, obstacleLayer, true);
        }
        else
        {
            Debug.LogError("Obstacle layer not found!");
        }
    }

    void Update()
    {
        if (player != null)
        {
            //If both components have been assigned, we want to see if its time to move (meaning if components are enabled)
            if (enabled) {
                //seeks player location, sets direction, and then moves using rb
                Vector3 direction = (player.position - transform.position).normalized;
                // Velocity is reset every frame, so it always homes on the player at
                // movementSpeed.
                rb.linearVelocity = direction * movementSpeed;
            }
        }
    }
    
    /// <summary>
    /// One open/closed cycle per second, running for the object's lifetime.
    /// </summary>
    private IEnumerator ChangeSprite()
    {
        while (true) 
        {
            // Set to open hand
            spriteRenderer.sprite = openHand;
            yield return new WaitForSeconds(0.5f); // Wait for 1/2 second

            // Set to closed hand
            spriteRenderer.sprite = closedHand;
            yield return new WaitForSeconds(0.5f); // Wait for 1/2 second
        }
    }
    void OnCollisionEnter(Collision collision) {
        // Matches exact object names, so renamed wall or door objects will not destroy the hand.
        if (collision.gameObject.name == "Tile_WALL" || collision.gameObject.name == "Door" || collision.gameObject.name == "DoorTriggerLeft") {
            Destroy(gameObject);
        }
    }
}
