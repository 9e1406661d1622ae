using UnityEngine;
using System.Collections;

/// <summary>
/// Static helpers shared by the weapons and enemies: damage with knockback, flash, stun, and
/// mapping a world position to a room name.
/// </summary>
public class Utils{
    /// <summary>
    /// Applies a health change and, if the target survives, a flash plus knockback run on the
    /// target's own HasHealth so the coroutine dies with it.
    /// </summary>
    public static void DealHealth(GameObject other, float amount, Vector3 knockbackDirection){
        //checks if an object is a blade trap. if so, we don't want to deal damage.
        if(other.name.Contains("BladeTrap")){return;}

        //decrement enemy health. debug enemy if needed
        HasHealth healthComp = other.GetComponent<HasHealth>();
        // Objects without HasHealth are skipped rather than throwing, so a weapon can hit any
        // "Enemy" tagged object.
        if (healthComp == null){
            Debug.Log("Need to add HasHealth to " + other.name);
            return;
        }

        // Amount is signed; weapons pass negatives, e.g. -1 for an arrow, -3 for a bomb.
        healthComp.AlterHealth(amount);
        Debug.Log("Gel health");
        Debug.Log(healthComp);
        //enemy knockback (if enemy is not trap and not dead)
        if(healthComp.getHealth() >= 1){
            // Knockback is skipped once health drops below 1, so a killed enemy is not moved or
            // flashed.
            healthComp.StartCoroutine(enemy_knockback(other, knockbackDirection));
        }
    }

    /// <summary>
    /// Flashes the enemy and, except for an object named exactly "Dragon", pushes it 2 units along
    /// knockbackDirection over 0.2 seconds with its movement script turned off.
    /// </summary>
    public static IEnumerator enemy_knockback(GameObject enemy, Vector3 knockbackDirection){
        //gets script of enemy 
        MovementBase attached_script = enemy.GetComponent<MovementBase>();
        //starts the action of the flash
        attached_script.StartCoroutine(flash_enemy(enemy));

        //do not do knockback action on dragon, its overly complicated
        if(enemy.name != "Dragon"){

            // Movement is off during the push so the enemy's own steering does not fight the
            // tween; it is turned back on below even when the path is blocked.
            attached_script.enabled = false; //disables enemy's movement script while player is hitting

            // Multiplying by zero clears any current velocity before the tween moves the transform
            // directly.
            enemy.GetComponent<Rigidbody>().linearVelocity = knockbackDirection.normalized * 0f;

            //I want to push the enemy back 2 tiles. Let's do a raycast to check if there if the path is obstructed by something.
            Vector3 localDirection = enemy.transform.TransformDirection(knockbackDirection);
            // The ray checks 2.5 units, a little beyond the 2 unit push, so the enemy stops short
            // of anything in the way.
            RaycastHit hit;

            // Only move if the path is clear
            if (!Physics.Raycast(enemy.transform.position, localDirection, out hit, 2.5f)){
                // A zero knockback vector (bomb, boomerang) gives a zero move, so those hits only
                // flash.
                attached_script.StartCoroutine(CoroutineUtilities.MoveObjectOverTime(enemy.transform, enemy.transform.position, enemy.transform.position + knockbackDirection*2f, 0.2f));
                // Waits out the 0.2 second tween before movement is re-enabled.
                yield return new WaitForSeconds(0.2f);
            }
            attached_script.enabled = true; //enable script after knockback
        }
    }

    /// <summary>
    /// Toggles the sprite four times at 0.1 seconds each, 0.4 seconds in all; an even count leaves
    /// it as it started.
    /// </summary>
    public static IEnumerator flash_enemy (GameObject enemy) {
        Debug.Log("enemy knockback called");
        SpriteRenderer spriteRenderer = enemy.GetComponent<SpriteRenderer>();
        if (spriteRenderer == null){
            yield break;
        }
        else{
            for (float i = 0; i < 4; i++){ //4 toggles make up the "flash"
                if (spriteRenderer != null)
                {
                    spriteRenderer.enabled = !spriteRenderer.enabled; //this flickering "flash" signifies knockback action
                    yield return new WaitForSeconds(0.1f);
                }
            }
            // Forces the sprite visible at the end in case it began hidden.
            spriteRenderer.enabled = true; //need to make sure object is enabled when we are finished flashing
        }
    }

    /// <summary>
    /// Disables the enemy's movement and stops its body for 2 seconds, then re-enables the
    /// movement; the enemy needs a MovementBase and a Rigidbody.
    /// </summary>
    public static IEnumerator stun_enemy (GameObject enemy) {
        MovementBase enemyMovementScript = enemy.GetComponent<MovementBase>();
        enemyMovementScript.enabled = false;
        enemy.GetComponent<Rigidbody>().linearVelocity = Vector3.zero;
        yield return new WaitForSeconds(2f);
        enemyMovementScript.enabled = true;
    }

    /// <summary>
    /// Maps a position to a room name by fixed rectangles: rooms are 16 units wide (x 16 to 31 is
    /// column 1) and 11 units tall (y 0 to 10 is row 0). Returns "" for null or for any point
    /// outside every listed room, including the gaps between integer bounds such as x 31.5.
    /// </summary>
    public static string GetCurrentRoom(GameObject obj){
        string currentRoom = "";
        if(obj == null){
            return "";
        }

        //top row
        if(16f <= obj.transform.position.x && obj.transform.position.x <= 31f && 0f <= obj.transform.position.y && obj.transform.position.y <= 10f){
            currentRoom = "Room (1,0)";
        }
        else if(32f <= obj.transform.position.x && obj.transform.position.x <= 47f && 0f <= obj.transform.position.y && obj.transform.position.y <= 10f){
            currentRoom = "Room (2,0)";
        }
        else if(48f <= obj.transform.position.x && obj.transform.position.x <= 63f && 0f <= obj.transform.position.y && obj.transform.position.y <= 10f){
            currentRoom = "Room (3,0)";
        }

        //second row
        else if(32f <= obj.transform.position.x && obj.transform.position.x <= 47f && 11f <= obj.transform.position.y && obj.transform.position.y <= 21f){
            currentRoom = "Room (2,1)";
        }

        //third row
        else if(16f <= obj.transform.position.x && obj.transform.position.x <= 31f && 22f <= obj.transform.position.y && obj.transform.position.y <= 32f){
            currentRoom = "Room (1,2)";
        }
        else if(32f <= obj.transform.position.x && obj.transform.position.x <= 47f && 22f <= obj.transform.position.y && obj.transform.position.y <= 32f){
            currentRoom = "Room (2,2)";
        }
        else if(48f <= obj.transform.position.x && obj.transform.position.x <= 63f && 22f <= obj.transform.position.y && obj.transform.position.y <= 32f){
            currentRoom = "Room (3,2)";
        }

        //fourth row
        else if(0f <= obj.transform.position.x && obj.transform.position.x <= 15f && 33f <= obj.transform.position.y && obj.transform.position.y <= 43f){
            currentRoom = "Room (0,3)";
        }
        else if(16f <= obj.transform.position.x && obj.transform.position.x <= 31f && 33f <= obj.transform.position.y && obj.transform.position.y <= 43f){
            currentRoom = "Room (1,3)";
        }
        else if(32f <= obj.transform.position.x && obj.transform.position.x <= 47f && 33f <= obj.transform.position.y && obj.transform.position.y <= 43f){
            currentRoom = "Room (2,3)";
        }
        else if(48f <= obj.transform.position.x && obj.transform.position.x <= 63f && 33f <= obj.transform.position.y && obj.transform.position.y <= 43f){
            currentRoom = "Room (3,3)";
        }
        else if(64f <= obj.transform.position.x && obj.transform.position.x <= 79f && 33f <= obj.transform.position.y && obj.transform.position.y <= 43f){
            currentRoom = "Room (4,3)";
        }

        //fifth row
        else if(32f <= obj.transform.position.x && obj.transform.position.x <= 47f && 44f <= obj.transform.position.y && obj.transform.position.y <= 54f){
            currentRoom = "Room (2,4)";
        }
        else if(64f <= obj.transform.position.x && obj.transform.position.x <= 79f && 44f <= obj.transform.position.y && obj.transform.position.y <= 54f){
            currentRoom = "Room (4,4)";
        }

        //sixth row
        else if(16f <= obj.transform.position.x && obj.transform.position.x <= 31f && 55f <= obj.transform.position.y && obj.transform.position.y <= 65f){
            currentRoom = "Room (1,5)";
        }
        else if(32f <= obj.transform.position.x && obj.transform.position.x <= 47f && 55f <= obj.transform.position.y && obj.transform.position.y <= 65f){
            currentRoom = "Room (2,5)";
        }

        //custom rooms
        else if(0f <= obj.transform.position.x && obj.transform.position.x <= 15f && 77f <= obj.transform.position.y && obj.transform.position.y <= 87f){
            currentRoom = "Room Custom 1";
        }
        else if(-16f <= obj.transform.position.x && obj.transform.position.x <= -1f && 66f <= obj.transform.position.y && obj.transform.position.y <= 76f){
            currentRoom = "Room Custom 2";
        }
        else if(0f <= obj.transform.position.x && obj.transform.position.x <= 15f && 66f <= obj.transform.position.y && obj.transform.position.y <= 76f){
            currentRoom = "Room Custom 3";
        }
        else if(16f <= obj.transform.position.x && obj.transform.position.x <= 31f && 66f <= obj.transform.position.y && obj.transform.position.y <= 76f){
            currentRoom = "Room Custom 4";
        }
        else if(32f <= obj.transform.position.x && obj.transform.position.x <= 47f && 66f <= obj.transform.position.y && obj.transform.position.y <= 76f){
            currentRoom = "Room Custom 5";
        }
        else if(0f <= obj.transform.position.x && obj.transform.position.x <= 15f && 55f <= obj.transform.position.y && obj.transform.position.y <= 65f){
            currentRoom = "Room Custom 6";
        }

        return currentRoom;
    }
}
