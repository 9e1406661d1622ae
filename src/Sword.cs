/*
 * Swings a sword on the X key and, when health is 3 or more, also fires a bullet the same way.
 * Update starts RenderWeapon only when the shared isUsingWeapon flag is clear, controls are on and
 * no live SwordControl.Instance exists. RenderWeapon sets the flag, spawns the sword, freezes the
 * player in a thrust sprite and lets AnimateSword place the sword and bullet. After 0.3 seconds it
 * destroys the sword, restores sprite and movement, and clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sword : WeaponUtils
{
    //sword prefab
    public GameObject sword_prefab;

    //circle prefab
    public GameObject bullet_prefab;

    //sprites
    public List<Sprite> swordSprites;
    public List<Sprite> bulletSprites;

    public bool debug_bulletOn = true;

    //update
    private void Update()
    {
        //check for sword stuff
        if (Input.GetKeyDown(KeyCode.X) && WeaponUtils.isUsingWeapon is false && ArrowKeyMovement.controlsOn && !SwordControl.Instance)
        {
            // The coroutine sets isUsingWeapon before its first yield, so presses in later frames
            // are refused until it finishes.
            StartCoroutine(RenderWeapon());
            Debug.Log("Rendered weapon");
        }
    }

    //render weapon and animation
    public IEnumerator RenderWeapon()
    {
        //freeze movement and get sword sprite
        WeaponUtils.isUsingWeapon = true;

        //play and instantiate
        AudioSource.PlayClipAtPoint(GameController.Instance.sword_sound, Camera.main.transform.position);
        GameObject weapon=Instantiate(sword_prefab, transform.position, Quaternion.identity);
        // Disabling the movement component stops its Update calls for the length of the swing.
        MovementComponent.enabled = false;

        //play link animation
        GetLinkSpriteThrust(LinkSpriteRenderer, MovementComponent);

        AnimateSword(weapon);
        // Zeroing velocity keeps the player from sliding on leftover speed while frozen.
        rb.linearVelocity = Vector3.zero;

        
        //wait
        yield return new WaitForSeconds(0.3f);

        //unfreeze movement and destroy sword
        Destroy(weapon);
        // The standing frame is picked from the same current_direction before movement resumes.
        GetLinkSpriteStopThrust(LinkSpriteRenderer, MovementComponent);
        MovementComponent.enabled = true;

        // Clearing the shared flag last is what lets the next X press start a new swing.
        WeaponUtils.isUsingWeapon = false;
    }
    /// <summary>
    /// Moves the sword one unit from the player toward current_direction and picks its sprite by
    /// index: 0 right, 1 left, 2 up, 3 down. For a player at (2, 5, 0) facing left, the sword goes
    /// to (1, 5, 0) with swordSprites[1]. Any other direction string leaves the sword at the
    /// player's position with the prefab sprite and spawns no bullet.
    /// </summary>
    public void AnimateSword(GameObject weapon)
    {
        SpriteRenderer sr = weapon.GetComponent<SpriteRenderer>();
        Transform tr = weapon.GetComponent<Transform>();
        //set the sprite depending on player's direction
        if (ArrowKeyMovement.current_direction == "right")
        {
            Vector3 new_pos = transform.position + new Vector3(1, 0, 0);
            tr.position = new_pos;
            sr.sprite = swordSprites[0];
            // The bullet starts at the sword's position and is spawned only at health 3 or more.
            if (health.getHealth() >= 3)
            {
                //spawn bullet
                GameObject bullet = Instantiate(bullet_prefab, new_pos, Quaternion.identity);
                //set direction
                AnimateBullet(bullet);
            }
        }
        else if (ArrowKeyMovement.current_direction == "left")
        {
            Vector3 new_pos = transform.position + new Vector3(-1, 0, 0);
            tr.position = new_pos;
            sr.sprite = swordSprites[1];
            if (health.getHealth() >= 3)
            {
                //spawn bullet
                GameObject bullet = Instantiate(bullet_prefab, new_pos, Quaternion.identity);
                //set direction
                AnimateBullet(bullet);
            }  
        }
        else if (ArrowKeyMovement.current_direction == "up")
        {

            Vector3 new_pos = transform.position + new Vector3(0, 1, 0);
            tr.position = new_pos;
            sr.sprite = swordSprites[2];
            if (health.getHealth() >= 3)
            {
                //spawn bullet
                GameObject bullet = Instantiate(bullet_prefab, new_pos, Quaternion.identity);
                //set direction
                AnimateBullet(bullet);
            }
        }
        else if (ArrowKeyMovement.current_direction == "down")
        {

            Vector3 new_pos = transform.position + new Vector3(0, -1, 0);
            tr.position = new_pos;
            sr.sprite = swordSprites[3];
            if (health.getHealth() >= 3)
            {
                //spawn bullet
                GameObject bullet = Instantiate(bullet_prefab, new_pos, Quaternion.identity);
                //set direction
                AnimateBullet(bullet);
            }
        }
    }
    /// <summary>
    /// Gives the bullet a sprite in the same index order as the sword and a velocity of 10 units
    /// per second along current_direction; each Vector2 becomes a Vector3 with z of 0. Without a
    /// SpriteRenderer, the bullet is left as spawned.
    /// </summary>
    private void AnimateBullet(GameObject bullet)
    {
        Rigidbody bullet_rb = bullet.GetComponent<Rigidbody>();
        SpriteRenderer sr=bullet.GetComponent<SpriteRenderer>();
        if (sr != null)
        {
            if (ArrowKeyMovement.current_direction == "right")
            {
                sr.sprite = bulletSprites[0];
                bullet_rb.linearVelocity = new Vector2(10, 0);

            }
            else if (ArrowKeyMovement.current_direction == "left")
            {
                sr.sprite = bulletSprites[1];
                bullet_rb.linearVelocity = new Vector2(-10, 0);
            }
            else if (ArrowKeyMovement.current_direction == "up")
            {
                sr.sprite = bulletSprites[2];
                bullet_rb.linearVelocity = new Vector2(0, 10);
            }
            else if (ArrowKeyMovement.current_direction == "down")
            {
                sr.sprite = bulletSprites[3];
                bullet_rb.linearVelocity = new Vector2(0, -10);
            }
        }
    }

}
