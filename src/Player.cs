/*
 * Handles the player's side of moving between rooms. Touching a door spends a key to unlock it,
 * and entering a door trigger while facing through it runs a scripted room change; game over
 * reloads the scene. A room change turns off input and, over 2.5 s, slides the camera a full room
 * (16 units across, or 11 up or down) while the player walks a few units through the doorway with
 * a walking animation. It then enables only the enemies in the new room and starts that room's
 * lock coroutine before giving input back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Player : MonoBehaviour
{

    public GameObject cam;
    private HasInventory inventory;

    private CameraController cameraControl;
    private ArrowKeyMovement arrowKeyMovement;

    void Start()
    {

        // cam must carry a CameraController, because every switch coroutine uses it.
        cameraControl = cam.GetComponent<CameraController>();
        arrowKeyMovement = GetComponent<ArrowKeyMovement>();
        inventory = GetComponent<HasInventory>();
    }

    /// <summary>
    /// A solid contact with a door only tries to unlock it; walking through is handled by
    /// OnTriggerEnter.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "DoorRight")
        {
            CheckLocks(collision.gameObject, "right");
        }
        else if (collision.gameObject.tag == "DoorLeft")
        {
            CheckLocks(collision.gameObject, "left");
        }
        else if (collision.gameObject.tag == "DoorUp")
        {
            Debug.Log("Collider with up door");
            CheckLocks(collision.gameObject, "up");
        }
        else if (collision.gameObject.tag == "DoorDown")
        {
            CheckLocks(collision.gameObject, "down");
        }
    }

    public void EndGame()
    {
        Debug.Log("Game Over! Restarting the game...");
        // number_enemies, isUsingWeapon and controlsOn are static, so they survive the scene reload
        // and have to be reset first; the swing or switch that would set them back ends with the
        // old scene.
        EnemyDefeatedProgress.Instance.init_dictionary();
        WeaponUtils.isUsingWeapon = false;
        ArrowKeyMovement.controlsOn = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void OnTriggerEnter(Collider other)
    {

        // A switch starts only when the facing direction matches the door, so touching a door
        // trigger while facing another way does nothing.
        string direction = ArrowKeyMovement.current_direction;
        if (other.gameObject.tag == "DoorRight" && direction == "right")
        {
            StartCoroutine(SwitchRight());
            return;
        }
        else if (other.gameObject.tag == "DoorLeft" && direction == "left")
        {

            StartCoroutine(SwitchLeft());
            return;
        }
        else if (other.gameObject.tag == "DoorUp" && direction == "up")
        {

            StartCoroutine(SwitchUp());
            return;
        }
        else if (other.gameObject.tag == "DoorDown" && direction == "down")
        {

            StartCoroutine(SwitchDown());
            return;
        }
    }

    public void UpdateEnemyMovement()
    {
        // Every enemy's MovementBase is switched off, then switched back on only if the enemy is
        // in the player's current room, so enemies elsewhere stay frozen.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        foreach (var enemy in enemies)
        {
            MovementBase script = enemy.GetComponent<MovementBase>();

            if (script != null)
            {
                script.enabled = false;

                string currentRoom = Utils.GetCurrentRoom(this.gameObject);
                string enemyRoom = Utils.GetCurrentRoom(enemy);

                if (currentRoom == enemyRoom)
                {
                    script.enabled = true;
                }
            }
        }
    }

    private IEnumerator UpdateSprite()
    {
        // Runs until the caller stops it with StopCoroutine, and each pass picks one of two
        // walking frames.
        while (true)
        {
            var move_script = GetComponent<ArrowKeyMovement>();
            var sprite_renderer = GetComponent<SpriteRenderer>();

            // The index flips between 0 and 1 every animationSpeed seconds: with 0.25, a Time.time
            // of 1.3 gives 5.2, truncated to 5, so frame 1. Each walk sprite array needs at least
            // two entries.
            int current_sprite_index = (int)(Time.time / move_script.animationSpeed) % 2;

            Vector3 direction = ArrowKeyMovement.direction_vector;


            // Horizontal direction takes priority over vertical, and with a zero direction the
            // sprite is left as it is.
            if (direction.x > 0f)
            {
                sprite_renderer.sprite = move_script.walkRightSprites[current_sprite_index];
            }
            else if (direction.x < 0f)
            {

                sprite_renderer.sprite = move_script.walkLeftSprites[current_sprite_index];
            }
            else if (direction.y > 0f)
            {
                sprite_renderer.sprite = move_script.walkUpSprites[current_sprite_index];
            }
            else if (direction.y < 0f)
            {
                sprite_renderer.sprite = move_script.walkDownSprites[current_sprite_index];
            }

            yield return null;

        }
    }

    public IEnumerator SwitchRight()
    {

        // Input stays off for the whole move, so it cannot fight the scripted walk.
        ArrowKeyMovement.controlsOn = false;
        Vector3 position_before = transform.position;
        // The camera move, the player move and the wait below all last 2.5 s and run side by side,
        // so they end together.
        StartCoroutine(cameraControl.TransitionOnPlayerTrigger(new Vector3(16f, 0f, 0f), 2.5f));
        Coroutine sprite_co = StartCoroutine(UpdateSprite());
        StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, position_before, position_before + new Vector3(2.75f, 0, 0), 2.5f));

        yield return new WaitForSeconds(2.5f);

        StopCoroutine(sprite_co);

        // This is read after the move, so the room reported is the one just entered.
        Debug.Log(Utils.GetCurrentRoom(this.gameObject));

        UpdateEnemyMovement();

        StartCoroutine(EnemyDefeatedProgress.LockUntilEnemiesDefeated(Utils.GetCurrentRoom(this.gameObject)));

        // Input comes back last, after the enemies and the room lock are set up.
        ArrowKeyMovement.controlsOn = true;
    }

    public IEnumerator SwitchLeft()
    {
        ArrowKeyMovement.controlsOn = false;
        Vector3 position_before = transform.position;
        // Same sequence as SwitchRight, mirrored to the left.
        StartCoroutine(cameraControl.TransitionOnPlayerTrigger(new Vector3(-16f, 0f, 0f), 2.5f));
        Coroutine sprite_co = StartCoroutine(UpdateSprite());
        StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, position_before, position_before + new Vector3(-2.75f, 0, 0), 2.5f));

        yield return new WaitForSeconds(2.5f);

        StopCoroutine(sprite_co);

        Debug.Log(Utils.GetCurrentRoom(this.gameObject));

        UpdateEnemyMovement();

        StartCoroutine(EnemyDefeatedProgress.LockUntilEnemiesDefeated(Utils.GetCurrentRoom(this.gameObject)));

        ArrowKeyMovement.controlsOn = true;

        
    }

    public IEnumerator SwitchUp()
    {
        ArrowKeyMovement.controlsOn = false;
        Vector3 position_before = transform.position;
        // Vertically, rooms are 11 units apart for the camera, and the player walks 3 units
        // instead of 2.75.
        StartCoroutine(cameraControl.TransitionOnPlayerTrigger(new Vector3(0f, 11f, 0f), 2.5f));
        Coroutine sprite_co = StartCoroutine(UpdateSprite());
        StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, position_before, position_before + new Vector3(0, 3f, 0), 2.5f));

        yield return new WaitForSeconds(2.5f);

        StopCoroutine(sprite_co);

        Debug.Log(Utils.GetCurrentRoom(this.gameObject));

        UpdateEnemyMovement();

        StartCoroutine(EnemyDefeatedProgress.LockUntilEnemiesDefeated(Utils.GetCurrentRoom(this.gameObject)));

        ArrowKeyMovement.controlsOn = true;
        
    }

    public IEnumerator SwitchDown()
    {
        ArrowKeyMovement.controlsOn = false;
        Vector3 position_before = transform.position;
        StartCoroutine(cameraControl.TransitionOnPlayerTrigger(new Vector3(0, -11f, 0), 2.5f));
        Coroutine sprite_co = StartCoroutine(UpdateSprite());
        StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, position_before, position_before + new Vector3(0, -3f, 0), 2.5f));

        yield return new WaitForSeconds(2.5f);

        StopCoroutine(sprite_co);

        Debug.Log(Utils.GetCurrentRoom(this.gameObject));

        UpdateEnemyMovement();

        StartCoroutine(EnemyDefeatedProgress.LockUntilEnemiesDefeated(Utils.GetCurrentRoom(this.gameObject)));

        ArrowKeyMovement.controlsOn = true;
    }

    /// <summary>
    /// Spends one key only when the door is locked and a key is held, and takes the key before the
    /// door opens. Only up, right and left unlock a door here, so a locked down door takes no key.
    /// </summary>
    public void CheckLocks(GameObject other, string direction)
    {

        // A door without UnlockDoor gets only a log message and costs no key.
        UnlockDoor script = other.GetComponent<UnlockDoor>();

        if (script != null)
        {
            if (inventory.GetKeys() > 0 && script.isLocked && direction != "down")
            {
                inventory.AddKeys(-1);

                if (direction == "up")
                {
                    script.UnlockDoorUp();
                }
                else if (direction == "right")
                {
                    script.UnlockDoorRight();
                }
                else if (direction == "left")
                {
                    script.UnlockDoorLeft();
                }
            }
        }
        else
        {
            Debug.Log("Collider component doesn't exist for the door.");
        }
    }
}
