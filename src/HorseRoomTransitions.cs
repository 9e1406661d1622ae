/*
 * Moves the rider between rooms when it walks into a door trigger while facing that door's side.
 * Each Switch coroutine runs the same timed sequence. It locks player input and horse control,
 * pans the camera, walks the object 2.75 units with a walking animation, and then after 1.5 s
 * re-enables movement only for enemies in the new room before giving control back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HorseRoomTransitions : MonoBehaviour
{

    public GameObject cam;
    private CameraController cameraControl;
    private ArrowKeyMovement arrowKeyMovement;
    private HorseControl horseControl;
    // Start is called before the first frame update
    void Start()
    {
        cameraControl = cam.GetComponent<CameraController>();
        arrowKeyMovement = GetComponent<ArrowKeyMovement>();
        horseControl = GetComponent<HorseControl>();
    }

    private void OnTriggerEnter(Collider other)
    {
        // The door acts only when the shared facing matches the door side. Touching a DoorRight
        // trigger while facing up does nothing.
        string direction = ArrowKeyMovement.current_direction;
        if (other.gameObject.tag == "DoorRight" && direction == "right") {
            StartCoroutine(SwitchRight());
        } else if (other.gameObject.tag == "DoorLeft" && direction == "left") {
            StartCoroutine(SwitchLeft());
        } else if (other.gameObject.tag == "DoorUp" && direction == "up") {
            StartCoroutine(SwitchUp());
        } else if (other.gameObject.tag == "DoorDown" && direction == "down") {
            StartCoroutine(SwitchDown());
        }
        
    }

    /// <summary>
    /// Alternates between two walk frames picked from ArrowKeyMovement's sprite arrays. For
    /// example, with animationSpeed 0.25 at Time.time 1.3, (int)5.2 % 2 gives frame 1. Horizontal
    /// direction takes priority over vertical. A zero direction_vector leaves the sprite unchanged.
    /// It loops until the Switch coroutine stops it.
    /// </summary>
    IEnumerator UpdateSprite() {
        while (true) {
            ArrowKeyMovement arrowKeyMovement = GetComponent<ArrowKeyMovement>();
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            int currentFrame = (int)(Time.time / arrowKeyMovement.animationSpeed) % 2;

            Vector3 direction = ArrowKeyMovement.direction_vector;
            if (direction.x > 0) sr.sprite = arrowKeyMovement.walkRightSprites[currentFrame];
            else if (direction.x < 0) sr.sprite = arrowKeyMovement.walkLeftSprites[currentFrame];
            else if (direction.y > 0) sr.sprite = arrowKeyMovement.walkUpSprites[currentFrame];
            else if (direction.y < 0) sr.sprite = arrowKeyMovement.walkDownSprites[currentFrame];
            yield return null;
        }
    }

    // update Enemy Movement components: enemies not in the same room as the player are deactivated
    // from performing basic movement
    public void UpdateEnemyMovement()
    {
        // Every Enemy-tagged object with a MovementBase is disabled first and re-enabled only if
        // it shares the player's current room. Enemies left behind in other rooms therefore stop
        // moving.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        
        foreach (GameObject e in enemies)
        {
            MovementBase mb = e.GetComponent<MovementBase>();
            if (mb != null) {
                mb.enabled = false;
                if (Utils.GetCurrentRoom(gameObject) == Utils.GetCurrentRoom(e)) {
                    mb.enabled = true;
                }
            }
           
            
        }
    }


    /// <summary>
    /// The camera pan, the walk and the wait all use 1.5 s. Controls come back only after both the
    /// pan and the walk have finished.
    /// </summary>
    public IEnumerator SwitchRight()
    {
        ArrowKeyMovement.controlsOn = false;
        horseControl.enabled = false;
        Vector3 start = transform.position;
        // The camera shifts 16 units horizontally. The vertical switches below use 11.
        StartCoroutine(cameraControl.TransitionOnPlayerTrigger(new Vector3(16f, 0, 0), 1.5f));
        Coroutine sprite_co = StartCoroutine(UpdateSprite());
        StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, start, start +new Vector3(2.75f, 0, 0), 1.5f));
        yield return new WaitForSeconds(1.5f);
        // Stopping the animation loop here leaves the last walk frame showing.
        StopCoroutine(sprite_co);
        Debug.Log(Utils.GetCurrentRoom(gameObject));
        // Runs after the walk so GetCurrentRoom sees the new position.
        UpdateEnemyMovement();
        horseControl.enabled = true;
        ArrowKeyMovement.controlsOn = true;
    }

    /// <summary>
    /// Mirror of SwitchRight toward negative x.
    /// </summary>
    public IEnumerator SwitchLeft()
    {
        ArrowKeyMovement.controlsOn = false;
        horseControl.enabled = false;
        Vector3 start = transform.position;
        StartCoroutine(cameraControl.TransitionOnPlayerTrigger(new Vector3(-16f, 0, 0), 1.5f));
        Coroutine sprite_co = StartCoroutine(UpdateSprite());
        StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, start, start + new Vector3(-2.75f, 0, 0), 1.5f));
        yield return new WaitForSeconds(1.5f);
        StopCoroutine(sprite_co);
        Debug.Log(Utils.GetCurrentRoom(gameObject));
        UpdateEnemyMovement();
        horseControl.enabled = true;
        ArrowKeyMovement.controlsOn = true;
    }

    /// <summary>
    /// Same sequence as SwitchRight, but vertical: the camera moves 11 units up.
    /// </summary>
    public IEnumerator SwitchUp()
    {
        ArrowKeyMovement.controlsOn = false;
        horseControl.enabled = false;
        Vector3 start = transform.position;
        StartCoroutine(cameraControl.TransitionOnPlayerTrigger(new Vector3(0, 11f, 0), 1.5f));
        Coroutine sprite_co = StartCoroutine(UpdateSprite());
        StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, start, start + new Vector3(0, 2.75f, 0), 1.5f));
        yield return new WaitForSeconds(1.5f);
        StopCoroutine(sprite_co);
        Debug.Log(Utils.GetCurrentRoom(gameObject));
        UpdateEnemyMovement();
        horseControl.enabled = true;
        ArrowKeyMovement.controlsOn = true;

    }

    /// <summary>
    /// Same sequence as SwitchUp toward negative y.
    /// </summary>
    public IEnumerator SwitchDown()
    {
        ArrowKeyMovement.controlsOn = false;
        horseControl.enabled = false;
        Vector3 start = transform.position;
        StartCoroutine(cameraControl.TransitionOnPlayerTrigger(new Vector3(0, -11f, 0), 1.5f));
        Coroutine sprite_co = StartCoroutine(UpdateSprite());
        StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, start, start + new Vector3(0, -2.75f, 0), 1.5f));
        yield return new WaitForSeconds(1.5f);
        StopCoroutine(sprite_co);
        Debug.Log(Utils.GetCurrentRoom(gameObject));
        UpdateEnemyMovement();
        horseControl.enabled = true;
        ArrowKeyMovement.controlsOn = true;
    }
}
