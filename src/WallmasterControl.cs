using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Spawns Wallmasters from "CreeperWall" tagged walls every 10 seconds while the player is inside
/// this trigger, and freezes them when the player leaves.
/// </summary>
public class WallmasterControl : MonoBehaviour
{
    public GameObject creeperPrefab; //Wallmaster prefab
    public Transform levelCenter;    //Center of the level (set in inspector)
    public float spawnOffset = 1f;   //How far in from the wall the creeper spawns

    private GameObject[] creeperWalls; //List of walls the creeper can spawn from
    private Coroutine spawnCoroutine;  //Store the coroutine reference
    /// <summary>
    /// A counter rather than a bool because the player can overlap this trigger with several
    /// colliders; only the first enter and the last exit act.
    /// </summary>
    private int playerInRoomCount = 0; //Track how many colliders the player is touching
    /// <summary>
    /// Destroyed creepers stay in the list as Unity nulls, so loops below skip them.
    /// </summary>
    private List<GameObject> spawnedCreepers = new List<GameObject>();   //stores the creepers

    /// <summary>
    /// Bails out with no walls found; SpawnWallmaster would then fail on an empty array, so the
    /// scene must have tagged walls.
    /// </summary>
    void Start()
    {
        if (levelCenter == null)
        {
            Debug.LogError("Level center not assigned in WallmasterControl!");
            return;
        }

        //Find all objects in the room with the tag "CreeperWall"
        creeperWalls = GameObject.FindGameObjectsWithTag("CreeperWall");

        // Ensure there are walls assigned
        if (creeperWalls.Length == 0)
        {
            Debug.LogError("No walls found with tag 'CreeperWall'.");
            return;
        }
    }
    /// <summary>
    /// Runs until stopped from OnTriggerExit; spawns one creeper right away, then one every 10
    /// seconds.
    /// </summary>
    public IEnumerator SpawnWallmaster()
    {
        while (true)
        {
            //Pick a random wall from the assigned walls
            GameObject wall = creeperWalls[Random.Range(0, creeperWalls.Length)];

            // Calculate the spawn position just inside the wall (spawnOffset units toward the level center)
            Vector3 wallPosition = wall.transform.position;
            Vector3 directionTowardCenter = (levelCenter.position - wallPosition).normalized;
            Vector3 spawnPosition = wallPosition + directionTowardCenter * spawnOffset;

            // Spawn the Wallmaster 
            GameObject enemy = Instantiate(creeperPrefab, spawnPosition, Quaternion.identity);

            //adds each enemy to a list so we can enable or disable their movement
            spawnedCreepers.Add(enemy);

            //assigns Wallmaster movement so that the Wallmaster follows player
            WallmasterMovement enemyMovement = enemy.GetComponent<WallmasterMovement>();
            // The prefab must carry WallmasterMovement; it is enabled explicitly in case the
            // prefab has it off.
            enemyMovement.enabled = true;

            yield return new WaitForSeconds(10f); // Wait 10 seconds before spawn
        }
    }

    // Detects the player entering the room
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerInRoomCount++;

            // Only the first player collider restarts spawning and wakes earlier creepers.
            if (playerInRoomCount == 1) // First collider = Player enters the room
            {
                
                // The null check keeps a second spawn loop from starting if one is already
                // running.
                if (spawnCoroutine == null)
                {
                    //only if there isnt one already
                    spawnCoroutine = StartCoroutine(SpawnWallmaster());
                }


                // Look for objects from creeper spawn and checks if they exist
                foreach (GameObject enemy in spawnedCreepers) {
                    if (enemy == null) {
                        continue;
                    }
                    
                    enemy.GetComponent<WallmasterMovement>().enabled = true;
                }

            }
        }
    }

    //Trigger when the player leaves a room
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerInRoomCount--;

            // Only when the last player collider leaves does spawning stop and creepers freeze.
            if (playerInRoomCount == 0)
            {   
                
                //Stop making more creepers
                if (spawnCoroutine != null)
                {
                    //only if there is one to stop
                    StopCoroutine(spawnCoroutine);
                    // Cleared so the next entry can start a fresh loop.
                    spawnCoroutine = null;
                }

                //Stop movement of any remaining creepers
                foreach (GameObject enemy in spawnedCreepers) {
                    if (enemy == null) {
                        continue;
                    }
                    enemy.GetComponent<WallmasterMovement>().enabled = false;
                    // Its velocity outlives the script, so it is cleared for the creeper to stay put.
                    enemy.GetComponent<Rigidbody>().linearVelocity = Vector3.zero;
                }
            }
        }
    }
}
